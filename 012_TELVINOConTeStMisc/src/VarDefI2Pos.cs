namespace TELVINO.ConTeSt.Misc
{
    //+====================================
    //| This class can be used to show an
    //| integer with format "{0:D2}" and
    //| "{0:D2} ({1})" and parse a string to
    //| an integer with minimum two positions,
    //| where the unit string is ignored.
    //+====================================

    public class VarDefI2Pos : VarDef<int> 
    {
        /// <summary>
        /// D2 pads to at least two digits, e.g. 7 becomes "07"; longer numbers are not cut.
        /// </summary>
        public VarDefI2Pos(string name, string unit, ValidatorDel<int> val, string limiterror) :
            base(name, unit, val, limiterror, 
                 (string s) => { return VariableHandler.ParseInt(s); }, 
                 "{0:D2}", "{0:D2}", "{0:D2} ({1})") { }
    }
}
