/*
 * Describes one diagram view: a rectangle, a palette index, an optional view time, per-curve flags
 * for curves, levels and points, log-axis flags and a color-scale setting. Four constructors set
 * every property and differ in which of these they take from arguments. Each view gets its own
 * PBCurvesViewDef objects, new or copied, so changing one view's flags never alters another view
 * or the caller's objects. ToString, which Name returns, builds a display label from the given
 * name, view time or rectangle. Equals compares the settings that shape the view but leaves out
 * the label and time-mode flags.
 */
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.PlotBaseBO.Properties;
using TELVINO.ConTeSt.Serialization;
using System;

namespace TELVINO.ConTeSt.PlotBaseBO
{
    /// <summary>
    /// Only Manual makes Equals compare ColorScaleMin and ColorScaleMax; the constructors default
    /// to AutoGlobal unless a scale type is passed in.
    /// </summary>
    [CanonicalTargetAttribute("572861D1-62CE-4430-A816-FEF366C604E6", Scope.Absolute)]
    public enum PBColorScaleTypeEnum
    {
        AutoGlobal, AutoLocal, Manual
    }

    [CanonicalTargetAttribute("1862E56A-F1A6-43CA-907C-2346554ECD99", Scope.Absolute)]
    public class PBDiagViewDef
    {
        public string GivenName
        { get; set; }

        /// <summary>
        /// A non-empty GivenName wins; otherwise the text is built from the view time or the
        /// rectangle.
        /// </summary>
        public string Name
        { get { return this.ToString(); } }

        public GRect ViewRect
        { get; set; }

        public int PaletteIndex
        { get; set; }

        /// <summary>
        /// Whether this is null decides which branch ToString takes.
        /// </summary>
        public double? ViewTime
        { get; set; }

        /// <summary>
        /// The setter is private, so only constructors replace this object; callers change flags
        /// through it.
        /// </summary>
        public PBCurvesViewDef CurvesView
        { get; private set; }

        public bool ShowLevels
        { get; set; }

        public PBCurvesViewDef LevelsView
        { get; private set; }

        public bool ShowPoints
        {get;set;}

        public PBCurvesViewDef PointsView
        { get; private set; }

        public bool ShowXAsOffsettedTime
        {get;set;}

        public bool IsRealTime
        {get;set;}

        public bool IsXLog
        { get; set; }

        public bool IsYLog
        { get; set; }

        public PBColorScaleTypeEnum ColorScaleType
        { get; set; }

        public double ColorScaleMin
        { get; set; }

        public double ColorScaleMax
        { get; set; }




        protected PBDiagViewDef(CanonicalTargetAttribute ct)
        {
        }

        /// <summary>
        /// Keeps the given view time and log flags, and shows X plainly rather than as offset time.
        /// </summary>
        public PBDiagViewDef(GRect rect, bool isxrt, bool isxlog, bool isylog, int pi = 0, double? vt = null)
        {
            this.GivenName = "";
            this.ViewRect = rect;
            this.PaletteIndex = pi;
            this.ViewTime = vt;
            this.ShowXAsOffsettedTime = false;
            this.CurvesView = new PBCurvesViewDef();
            this.LevelsView = new PBCurvesViewDef();
            this.PointsView = new PBCurvesViewDef();
            this.ShowLevels = false;
            this.ShowPoints = false;
            this.IsRealTime = isxrt;
            this.IsXLog = isxlog;
            this.IsYLog = isylog;
            this.ColorScaleType = PBColorScaleTypeEnum.AutoGlobal;
            this.ColorScaleMin = 0;
            this.ColorScaleMax = 1;
        }

        /// <summary>
        /// The only constructor that sets ShowXAsOffsettedTime to true. Passed views are copied, so
        /// later edits to cv, lv or pv don't reach this view, and null gives a fresh list with one
        /// true flag.
        /// </summary>
        public PBDiagViewDef(GRect rect, bool isrt = false, int pi = 0, PBCurvesViewDef cv = null, PBCurvesViewDef lv = null, PBCurvesViewDef pv = null)
        {
            this.GivenName = "";
            this.ViewRect = rect;
            this.PaletteIndex = pi;
            this.ViewTime = null;
            this.ShowXAsOffsettedTime = true;
            this.CurvesView = cv == null ? new PBCurvesViewDef() : new PBCurvesViewDef(cv);
            this.LevelsView = lv == null ? new PBCurvesViewDef() : new PBCurvesViewDef(lv);
            this.PointsView = pv == null ? new PBCurvesViewDef() : new PBCurvesViewDef(pv);
            this.ShowLevels = false;
            this.ShowPoints = false;
            this.IsRealTime = isrt;
            this.IsXLog = false;
            this.IsYLog = false;
            this.ColorScaleType = PBColorScaleTypeEnum.AutoGlobal;
            this.ColorScaleMin = 0;
            this.ColorScaleMax = 1;
        }

        /// <summary>
        /// The only constructor that takes a color-scale type and its bounds; the view time is
        /// required here and cannot be null.
        /// </summary>
        public PBDiagViewDef(GRect rect, double vt, bool isrt = false, int pi = 0, PBColorScaleTypeEnum ct = PBColorScaleTypeEnum.AutoGlobal, double cmin = 0, double cmax = 1)
        {
            this.GivenName = "";
            this.ViewRect = rect;
            this.PaletteIndex = pi;
            this.ViewTime = vt;
            this.ShowXAsOffsettedTime = false;
            this.CurvesView = new PBCurvesViewDef();
            this.LevelsView = new PBCurvesViewDef();
            this.PointsView = new PBCurvesViewDef();
            this.ShowLevels = false;
            this.ShowPoints = false;
            this.IsRealTime = isrt;
            this.IsXLog = false;
            this.IsYLog = false;
            this.ColorScaleType = ct;
            this.ColorScaleMin = cmin;
            this.ColorScaleMax = cmax;
        }

        /// <summary>
        /// Neither a view time nor real-time mode is set, so ToString falls through to the
        /// rectangle text.
        /// </summary>
        public PBDiagViewDef(GRect rect, bool isxlog, bool isylog,  int pi = 0)
        {
            this.GivenName = "";
            this.ViewRect = rect;
            this.PaletteIndex = pi;
            this.ViewTime = null;
            this.ShowXAsOffsettedTime = false;
            this.CurvesView = new PBCurvesViewDef();
            this.LevelsView = new PBCurvesViewDef();
            this.PointsView = new PBCurvesViewDef();
            this.ShowLevels = false;
            this.ShowPoints = false;
            this.IsRealTime = false;
            this.IsXLog = isxlog;
            this.IsYLog = isylog;
            this.ColorScaleType = PBColorScaleTypeEnum.AutoGlobal;
            this.ColorScaleMin = 0;
            this.ColorScaleMax = 1;
        }

        public override string ToString()
        {
            // A null or empty GivenName falls through to generated text.
            if (this.GivenName != null && this.GivenName.Length > 0)
            {
                return GivenName;
            }
            else
            {
                if (this.ViewTime.HasValue)
                {
                    // In real-time mode the view time is wrapped as the last RRTimeGO argument,
                    // converted by ChangeToReal and then formatted, without the "t=" prefix used
                    // in the other branch.
                    if (this.IsRealTime)
                    {
                        return string.Format(Xlator.X("{0}; {1}"),
                            VariableHandler.EventTimeRRT.FormatWithUnit(new RRTimeGO(0, 0, 0, this.ViewTime.Value).ChangeToReal()),
                            this.ViewRect.ToString());
                    }
                    else
                    {
                        return string.Format(Xlator.XI("8f394b96-b89b-46ad-9daa-48d2587445d5", "t={0}; {1}"),
                            VariableHandler.EventTimeRRT.FormatWithUnit(new RRTimeGO(0, 0, 0, this.ViewTime.Value)),
                            this.ViewRect.ToString());
                    }
                }
                else
                {
                    // With offset time, both corners' X values are shown as RRTimeGO text and Y
                    // values with four decimals, so a Y of 0.5 reads 0.5000.
                    if(this.ShowXAsOffsettedTime)
                        return string.Format("[({0};{1:F4})-({2};{3:F4})]",
                            new RRTimeGO(0, 0, 0, this.ViewRect.P1.X).ToString(), this.ViewRect.P1.Y,
                            new RRTimeGO(0, 0, 0, this.ViewRect.P2.X).ToString(), this.ViewRect.P2.Y);
                    else
                        return this.ViewRect.ToString();
                }
            }
        }

        public override bool Equals(object obj)
        {
            if (obj is PBDiagViewDef)
            {
                PBDiagViewDef cmp = (PBDiagViewDef)obj;

                // GivenName, ShowXAsOffsettedTime and IsRealTime are not compared, so views that
                // differ only in these count as equal.
                if (!this.ViewRect.Equals(cmp.ViewRect))
                    return false;

                // Lifted comparison on nullable values: two nulls match, and null never matches a
                // value.
                if (this.ViewTime != cmp.ViewTime)
                    return false;

                if (this.PaletteIndex != cmp.PaletteIndex)
                    return false;

                if (!this.CurvesView.Equals(cmp.CurvesView))
                    return false;

                if (!this.LevelsView.Equals(cmp.LevelsView))
                    return false;

                if (!this.PointsView.Equals(cmp.PointsView))
                    return false;

                if (this.ShowLevels != cmp.ShowLevels)
                    return false;

                if (this.ShowPoints != cmp.ShowPoints)
                    return false;

                if (this.IsXLog != cmp.IsXLog)
                    return false;

                if (this.IsYLog != cmp.IsYLog)
                    return false;

                if (this.ColorScaleType != cmp.ColorScaleType)
                    return false;

                // The bounds are compared only in Manual mode; two AutoGlobal views with bounds
                // 0–1 and 5–9 are equal.
                if (this.ColorScaleType == PBColorScaleTypeEnum.Manual)
                {
                    if (this.ColorScaleMin != cmp.ColorScaleMin || this.ColorScaleMax != cmp.ColorScaleMax)
                        return false;
                }

                return true;
            }
            else
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
