/*
 * Defines a curve chart over a list of curve definitions and rebuilds its curves from a results
 * object. Definitions are added through ListDefs and removed by block, by channel or by
 * FilterValidContents. CheckCurveViewSize keeps each view's curve-view count equal to the number
 * of definitions. Update runs the base update, then handles Heat or Stress sources. It clears the
 * chart when those results have turned invalid. Whenever they are valid, it recomputes every curve
 * from the chosen field, the channel mapping or the block-boundary mapping.
 */
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.PlotBaseBO;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TELVINO.ConTeSt.Results
{
    [CanonicalTarget("5C58C4B4-E386-4ABD-97BC-E1E23ED2CEFE", Scope.Session)]
    public class RSCurveDiagDef : RSAbsViewDiagDef
    {
        /// <summary>
        /// Order matters: Update walks it front to back, so curves appear in ListCurves in
        /// definition order, minus any definition that yields no curve, so positions in the two
        /// lists need not line up.
        /// </summary>
        private List<RSAbsCurveDef> listDefs;
        private RSCurveDiag theDiag;
        public List<RSAbsCurveDef> ListDefs { get => listDefs; }
        public RSCurveDiag Diag { get => theDiag; }
        public override RSAbsDiag AbsDiag => theDiag;
        public override RSDiagDefTypeEnum DiagDefType => RSDiagDefTypeEnum.CurveChart;
        protected RSCurveDiagDef(CanonicalTargetAttribute ct) : base(ct)
        {
        }
        public RSCurveDiagDef(string name, RSResultValueTypeEnum vt = RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum? sc = null) : base(name, vt, sc ?? SourceOf(vt))
        {
            this.listDefs = new List<RSAbsCurveDef>();
            theDiag = new RSCurveDiag(this);
            theDiag.IsXTime = true;
        }
        public void DelBlock(SGBlock b)
        {
            // Removes only block curve definitions whose Block equals b under ==; other definition
            // kinds and other blocks stay, and a block that is not present removes nothing.
            listDefs.RemoveAll(x => x is RSBlockCurveDef && ((RSBlockCurveDef)x).Block == b);
        }
        public void DelChannel(SGMeasurementChannel ch)
        {
            // Same rule as DelBlock, for channel curve definitions matched by Channel.
            listDefs.RemoveAll(x => x is RSChannelCurveDef && ((RSChannelCurveDef)x).Channel == ch);
        }
        public void CheckCurveViewSize()
        {
            // Sets every view's CurvesView count to the number of definitions; for example, three
            // definitions give each view three entries. After definitions are added or removed,
            // the views only match once this runs.
            Views.ForEach(x => x.CurvesView.Count = listDefs.Count);
        }
        public override void Update(RSResults res)
        {
            base.Update(res);
            // This value remains in effect when the source is neither Heat nor Stress, or when the
            // results are invalid and the chart is already invalid; the branches below otherwise
            // overwrite it.
            theDiag.RealtimeOffset = res.Time.StartTime;
            switch (SourceComp)
            {
                case RSSourceCompTypeEnum.Heat:
                    // Unlike the color maps, the chart is rebuilt on every call while heat results
                    // are valid, not only on the transition to valid.
                    if (!res.IsHeatValid && theDiag.IsValid)
                    {
                        theDiag.ListCurves.Clear();
                        theDiag.IsValid = false;
                        theDiag.ListTimeDecorations = null;
                        theDiag.RealtimeOffset = DateTime.Now;
                        theDiag.ListReqLevels = null;
                        theDiag.ListMPoints = null;
                    }
                    else if (res.IsHeatValid)
                    {
                        theDiag.ListTimeDecorations = res.ListEvents;
                        theDiag.RealtimeOffset = res.Time.StartTime;
                        theDiag.ListReqLevels = res.GetReqLevels(ResultValue);
                        // fld stays null for value types without a case below; then plain field
                        // curve definitions add nothing, while channel and block-boundary curves
                        // are still built.
                        RSField2Dt fld = null;
                        switch (ResultValue)
                        {
                            case RSResultValueTypeEnum.Temperature:
                                fld = res.Temperature;
                                break; ;
                            case RSResultValueTypeEnum.Maturity:
                                fld = res.Maturity;
                                break;
                            case RSResultValueTypeEnum.Strength:
                                fld = res.Strength;
                                break;
                            case RSResultValueTypeEnum.RelativeHumidity:
                                // The RH measurement points are copied into a new list, so later
                                // changes to the results' list do not alter the chart's; other
                                // heat value types leave ListMPoints as an earlier call set it.
                                theDiag.ListMPoints = new List<RSMeasurementPointRH>(res.ListMeasurementPointsRH);
                                fld = res.RelativeHumidity;
                                break; ;
                            case RSResultValueTypeEnum.VaporContent:
                                fld = res.VaporContent;
                                break; ;
                            case RSResultValueTypeEnum.VaporPressure:
                                fld = res.VaporPressure;
                                break;
                            case RSResultValueTypeEnum.WaterEvap:
                                fld = res.WaterEvap;
                                break;
                            case RSResultValueTypeEnum.WaterNonEvap:
                                fld = res.WaterNonEvap;
                                break;
                        }

                        // Cleared before the loop so that each valid call replaces, rather than
                        // appends to, the previous curves.
                        theDiag.ListCurves.Clear();
                        foreach (RSAbsCurveDef def in listDefs)
                        {
                            if (def is RSChannelCurveDef)
                            {
                                // A channel whose mapped entry is null is skipped; a channel curve
                                // is built from the channel together with the value type and the
                                // field, which may be null.
                                RSMeasurementChannel serCh = res.ChannelMapping[((RSChannelCurveDef)def).Channel];
                                if (serCh != null)
                                {
                                    RSCurve c = serCh.GetCurve((RSChannelCurveDef)def, ResultValue, fld);
                                    if (c != null)
                                        theDiag.ListCurves.Add(c);
                                }
                            }
                            else if (def is RSBlockBoundEnvCurveDef)
                            {
                                // Block-boundary environment curves use only the value type, not
                                // the field.
                                RSBlocklBoundEnv bb = res.BlockBoundMapping[((RSBlockBoundEnvCurveDef)def).BlockBound];
                                if (bb != null)
                                {
                                    RSCurve c = bb.GetCurve((RSBlockBoundEnvCurveDef)def, ResultValue);
                                    if (c != null)
                                        theDiag.ListCurves.Add(c);
                                }
                            }
                            else
                                if (fld != null)
                            {
                                // Any other definition kind is read straight from the field.
                                // MinTime and MaxTime are set to the field's time range each time,
                                // so with several such definitions they repeat the same values.
                                theDiag.ListCurves.Add(fld.GetCurve(def));
                                theDiag.MinTime = fld.Time.Min;
                                theDiag.MaxTime = fld.Time.Max;
                            }
                        }

                        theDiag.IsValid = true;
                    }
                    break;
                case RSSourceCompTypeEnum.Stress:
                    // Same steps as the Heat branch, driven by IsPLSValid and the stress-related
                    // fields.
                    if (!res.IsPLSValid && theDiag.IsValid)
                    {
                        theDiag.ListCurves.Clear();
                        theDiag.IsValid = false;
                        theDiag.ListTimeDecorations = null;
                        theDiag.RealtimeOffset = DateTime.Now;
                        theDiag.ListReqLevels = null;
                        theDiag.ListMPoints = null;
                    }
                    else if (res.IsPLSValid)
                    {
                        theDiag.ListTimeDecorations = res.ListEvents;
                        theDiag.RealtimeOffset = res.Time.StartTime;
                        theDiag.ListReqLevels = res.GetReqLevels(ResultValue);
                        RSField2Dt fld = null;
                        switch (ResultValue)
                        {
                            case RSResultValueTypeEnum.Stress:
                                fld = res.Stress;
                                break;
                            case RSResultValueTypeEnum.StressRatio:
                                fld = res.StressRatio;
                                break;
                            case RSResultValueTypeEnum.Strain:
                                fld = res.Strain;
                                break;
                            case RSResultValueTypeEnum.StrainRatio:
                                fld = res.StrainRatio;
                                break;
                            case RSResultValueTypeEnum.EffectiveEmodulus:
                                fld = res.EffectiveEmodulus;
                                break;
                            case RSResultValueTypeEnum.TensileStrength:
                                fld = res.TensileStrength;
                                break;
                        }


                        theDiag.ListCurves.Clear();
                        foreach (RSAbsCurveDef def in listDefs)
                        {
                            if (def is RSChannelCurveDef)
                            {
                                RSMeasurementChannel serCh = res.ChannelMapping[((RSChannelCurveDef)def).Channel];
                                if (serCh != null)
                                {
                                    RSCurve c = serCh.GetCurve((RSChannelCurveDef)def, ResultValue, fld);
                                    if (c != null)
                                        theDiag.ListCurves.Add(c);
                                }
                            }
                            else if (def is RSBlockBoundEnvCurveDef)
                            {
                                RSBlocklBoundEnv bb = res.BlockBoundMapping[((RSBlockBoundEnvCurveDef)def).BlockBound];
                                if (bb != null)
                                {
                                    RSCurve c = bb.GetCurve((RSBlockBoundEnvCurveDef)def, ResultValue);
                                    if (c != null)
                                        theDiag.ListCurves.Add(c);
                                }
                            }
                            else
                            if (fld != null)
                            {
                                theDiag.ListCurves.Add(fld.GetCurve(def));
                                theDiag.MinTime = fld.Time.Min;
                                theDiag.MaxTime = fld.Time.Max;
                            }
                        }

                        theDiag.IsValid = true;
                    }
                    break;
            }


        }

        /// <summary>
        /// Drops every definition whose IsValid check fails for these results with this chart's
        /// value type and source. The chart itself is not rebuilt here; a later Update and
        /// CheckCurveViewSize bring the curves and views in line.
        /// </summary>
        public override void FilterValidContents(RSResults res)
        {
            // Validate
            listDefs.RemoveAll(x => !x.IsValid(res, ResultValue, SourceComp));
        }
    }
}
