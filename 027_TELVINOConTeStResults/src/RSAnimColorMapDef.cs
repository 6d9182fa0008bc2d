/*
 * Keeps an animated color-map diagram in step with a results object. The public constructor
 * creates the RSAnimColorMapDiag once. Each Update call first runs the base update, then checks
 * whether the source computation is Heat or Stress. If those results have turned invalid, it
 * clears the diagram; if they have become valid, it fills it. While the diagram stays valid,
 * further Update calls leave it untouched, so new data only reaches it after an invalid pass in
 * between. DefPaletteIndex gives a palette choice from the value type alone.
 */
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.PlotBaseBO;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;
using System;

namespace TELVINO.ConTeSt.Results
{
    [CanonicalTarget("82BFC776-CA5E-4F3F-B391-F9EF1AD2EE1E", Scope.Session)]
    public class RSAnimColorMapDef : RSAbsViewDiagDef
    {
        /// <summary>
        /// Stays null on objects built through the protected constructor, so Diag and AbsDiag then
        /// return null.
        /// </summary>
        private RSAnimColorMapDiag theDiag;
        public RSAnimColorMapDiag Diag { get => theDiag; }
        public override RSAbsDiag AbsDiag => theDiag;
        public override RSDiagDefTypeEnum DiagDefType => RSDiagDefTypeEnum.AnimColorMap;
        protected RSAnimColorMapDef(CanonicalTargetAttribute ct) : base(ct)
        {
        }
        /// <summary>
        /// When sc is omitted, the source computation is taken from SourceOf(vt) instead of being
        /// given by the caller.
        /// </summary>
        public RSAnimColorMapDef(string name, RSResultValueTypeEnum vt = RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum? sc = null) : base(name, vt, sc ?? SourceOf(vt))
        {
            theDiag = new RSAnimColorMapDiag(this);
        }
        public int DefPaletteIndex
        {
            get
            {
                // The four moisture-related value types give 3; every other value type, including
                // Temperature and all stress values, gives 0.
                if (ResultValue == RSResultValueTypeEnum.RelativeHumidity || ResultValue == RSResultValueTypeEnum.VaporContent
                    || ResultValue == RSResultValueTypeEnum.VaporPressure || ResultValue == RSResultValueTypeEnum.WaterEvap)
                    return 3;
                return 0;
            }
        }
        public override void Update(RSResults res)
        {
            base.Update(res);
            // A SourceComp other than Heat or Stress gets no diagram changes beyond base.Update.
            switch (SourceComp)
            {
                case RSSourceCompTypeEnum.Heat:
                    // Only the valid-to-invalid transition clears the diagram; it then drops its
                    // field and time decorations and takes the current clock time as its offset.
                    if (!res.IsHeatValid && theDiag.IsValid)
                    {
                        theDiag.IsValid = false;
                        theDiag.Field = null;
                        theDiag.ListTimeDecorations = null;
                        theDiag.RealtimeOffset = DateTime.Now;
                    }
                    else if (res.IsHeatValid && !theDiag.IsValid)
                    {
                        // On the invalid-to-valid transition, time decorations and the offset come
                        // from the result events and the run start time before the field is
                        // chosen.
                        theDiag.ListTimeDecorations = res.ListEvents;
                        theDiag.RealtimeOffset = res.Time.StartTime;

                        theDiag.Geo = res.Geo;
                        theDiag.Descr = res.Descr;
                        // All three visibility flags are reset first so that at most one is
                        // switched on by the value type below; for example, Maturity ends with
                        // only VisualizeOnlyYoungConcrete true.
                        theDiag.VisualizeOnlyYoungConcrete = false;
                        theDiag.VisualizeOnlyME = false;
                        theDiag.VisualizeOnlyStress = false;

                        // A value type with no case here leaves Field as it was, which is null
                        // after an earlier invalidation, while IsValid is still set to true.
                        switch (ResultValue)
                        {
                            case RSResultValueTypeEnum.Temperature:
                                theDiag.Field = res.Temperature;
                                break; ;
                            case RSResultValueTypeEnum.Maturity:
                                theDiag.VisualizeOnlyYoungConcrete = true;
                                theDiag.Field = res.Maturity;
                                break;
                            case RSResultValueTypeEnum.Strength:
                                theDiag.VisualizeOnlyYoungConcrete = true;
                                theDiag.Field = res.Strength;
                                break;
                            case RSResultValueTypeEnum.RelativeHumidity:
                                theDiag.VisualizeOnlyME = true;
                                theDiag.Field = res.RelativeHumidity;
                                break; ;
                            case RSResultValueTypeEnum.VaporContent:
                                theDiag.VisualizeOnlyME = true;
                                theDiag.Field = res.VaporContent;
                                break; ;
                            case RSResultValueTypeEnum.VaporPressure:
                                theDiag.VisualizeOnlyME = true;
                                theDiag.Field = res.VaporPressure;
                                break;
                            case RSResultValueTypeEnum.WaterEvap:
                                theDiag.VisualizeOnlyME = true;
                                theDiag.Field = res.WaterEvap;
                                break;
                            case RSResultValueTypeEnum.WaterNonEvap:
                                theDiag.VisualizeOnlyYoungConcrete = true;
                                theDiag.Field = res.WaterNonEvap;
                                break;
                        }
                        theDiag.IsValid = true;
                    }
                    break;
                case RSSourceCompTypeEnum.Stress:
                    // Mirrors the Heat branch but is driven by IsPLSValid.
                    if (!res.IsPLSValid && theDiag.IsValid)
                    {
                        theDiag.IsValid = false;
                        theDiag.Field = null;
                        theDiag.ListTimeDecorations = null;
                        theDiag.RealtimeOffset = DateTime.Now;
                    }
                    else if (res.IsPLSValid && !theDiag.IsValid)
                    {
                        theDiag.ListTimeDecorations = res.ListEvents;
                        theDiag.RealtimeOffset = res.Time.StartTime;

                        theDiag.Geo = res.Geo;
                        theDiag.Descr = res.Descr;
                        theDiag.VisualizeOnlyYoungConcrete = false;
                        theDiag.VisualizeOnlyME = false;
                        // Every stress value type shows only the stress part, so this flag is set
                        // once here rather than in each case.
                        theDiag.VisualizeOnlyStress = true;

                        switch (ResultValue)
                        {
                            case RSResultValueTypeEnum.Stress:
                                theDiag.Field = res.Stress;
                                break;
                            case RSResultValueTypeEnum.StressRatio:
                                theDiag.Field = res.StressRatio;
                                break;
                            case RSResultValueTypeEnum.Strain:
                                theDiag.Field = res.Strain;
                                break;
                            case RSResultValueTypeEnum.StrainRatio:
                                theDiag.Field = res.StrainRatio;
                                break;
                            case RSResultValueTypeEnum.EffectiveEmodulus:
                                theDiag.Field = res.EffectiveEmodulus;
                                break;
                            case RSResultValueTypeEnum.TensileStrength:
                                theDiag.Field = res.TensileStrength;
                                break;
                        }
                        theDiag.IsValid = true;
                    }
                    break;
            }
        }
    }
}
