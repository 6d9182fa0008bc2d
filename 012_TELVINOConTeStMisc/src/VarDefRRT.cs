/*
 * Defines a VarDef for RRTimeGO values. It parses text with VariableHandler.ParseRRTime and shows
 * values with RRTimeGO.ToString, which prints the real date or the relative span. Both
 * constructors replace the unit text after the base call with a hint covering both input forms.
 */
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Misc
{
    public class VarDefRRT : VarDef<RRTimeGO>
    {
        public VarDefRRT(string name, ValidatorDel<RRTimeGO> val, string limiterror) :
            base(name,
                "", val, limiterror,
                (string s) => { return VariableHandler.ParseRRTime(s); }, FormatRRT, FormatRRT, FormatRRTU)
        {
            // The base constructor receives an empty unit, and this assignment replaces it.
            this.Unit = "yyyy.mm.dd hh.mm.ss | " + VarDefRelT.GetUnitString(VarDefRelT.UnitEnum.Year);
        }

        public VarDefRRT(string name) :
            base(name,
                 "",
                 (RRTimeGO dt) => { return dt.Real >= VariableHandler.ParseDateTime("1900-01-01 00.00") && dt.Real <= VariableHandler.ParseDateTime("2100-12-31 23.59"); },
                 Xlator.X(" 0h <= ___ "),
                 (string s) => { return VariableHandler.ParseRRTime(s); }, 
                 FormatRRT, FormatRRT, FormatRRTU)
        {
            this.Unit = "yyyy.mm.dd hh.mm.ss | " + VarDefRelT.GetUnitString(VarDefRelT.UnitEnum.Year);
        }

        public static string FormatRRT(RRTimeGO dt)
        {
            return dt.ToString();
        }

        /// <summary>
        /// The unit argument is ignored.
        /// </summary>
        public static string FormatRRTU(RRTimeGO dt, string unit)
        {
            return dt.ToString();
        }
    }
}
