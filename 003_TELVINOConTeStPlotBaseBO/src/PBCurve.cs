/*
 * Pairs a name with a LinearFuncOfDouble curve and an optional line style; the public constructor
 * fixes name and curve, while StyleDescr stays null until a caller assigns it.
 */
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.PlotBaseBO
{
    [CanonicalTargetAttribute("2524C7F8-5E1A-4B68-B090-DB46CC42F1DC", Scope.Absolute)]
    public class PBCurve
    {
        public string Name
        { get { return theName; } }

        public LinearFuncOfDouble Curve
        { get { return theCurve; } }

        public PBLineStyleDescr StyleDescr
        { get; set; }

        /// <summary>
        /// Assigns nothing, so name, curve and style all stay null.
        /// </summary>
        protected PBCurve(CanonicalTargetAttribute ct)
        {
        }

        public PBCurve(string name, LinearFuncOfDouble curve)
        {
            theName = name;
            theCurve = curve;
            this.StyleDescr = null;
        }

        private string theName;
        private LinearFuncOfDouble theCurve;
    }
}
