namespace TELVINO.ConTeSt.Mesh
{
    using TELVINO.ConTeSt.Serialization;
    using TELVINO.ConTeSt.CastingDescription;
    using System.Collections.Generic;
    using TELVINO.ConTeSt.Misc;
    using TELVINO.ConTeSt.FloatGeometry2D;

    /// <summary>
    /// Base for all size rules. Each rule owns one spec, which starts in automatic mode with
    /// default values.
    /// </summary>
    [CanonicalTarget("E9235D69-038D-4835-94AE-31E015B19F7E")]
    public abstract class MHSizeAbs
    {
        protected MHSizeSpec theSpec;

        /// <summary>
        /// Implementations return at most s, so chaining the calls yields the minimum over all
        /// rules.
        /// </summary>
        public abstract void Analyze(CDCastingDescription cd);
        public abstract double GetSize(GAbsPoint p, double s);
        public abstract string ObjectName { get; }

        public MHSizeSpec Spec
        {
            get { return theSpec; }
        }

        protected MHSizeAbs(CanonicalTargetAttribute ct)
        {
        }

        /// <summary>
        /// Optional rules, such as boundaries, start with a spec the analysis can switch off.
        /// </summary>
        public MHSizeAbs(bool isoptional = false)
        {
            theSpec = new MHSizeSpec(isoptional, 0.04, 0.20, 0.5, true);
        }

        public virtual double GetMaxSize(double oldmax = 0.0)
        {
            return theSpec.GetMaxSize(oldmax);
        }

        public virtual void SetMaxSize(double max)
        {
            theSpec.SetMaxSize(max);
        }

        /// <summary>
        /// A rule is manual exactly when its spec is not automatic.
        /// </summary>
        public virtual bool IsManual { get { return !theSpec.IsAuto; } }

        public virtual void GetRepDescr(List<MIReportTextRow> listrows, int curtab, bool onlyifmanual)
        {
            // Unused specs are never reported, even when they are manual.
            if (!theSpec.IsUsed) return;
            if ((!IsManual && onlyifmanual)) return;
            listrows.Add(MIReportTextRow.GetTextParagraph(ObjectName, curtab));
            theSpec.GetRepDescr(listrows, curtab + 1);
        }
    }
}
