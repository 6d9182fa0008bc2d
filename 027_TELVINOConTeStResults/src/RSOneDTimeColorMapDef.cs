/*
 * Defines a colour map of one result field cut along a line through the geometry, with the values
 * laid out against time. The definition keeps the cut type and the line end points. Its Update
 * fills the paired diagram from the heat results or the stress results, chosen by SourceComp, and
 * passes flags describing the kind of field into the cut methods. Update acts only when the
 * validity of the matching results changes: it either clears the diagram or builds it once.
 */
using System;

using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.FloatGeometry2D;

namespace TELVINO.ConTeSt.Results
{
    [CanonicalTarget("557AD690-3406-4B9D-9B1C-891C6AAD6F86", Scope.Product)]
    public class RSOneDTimeColorMapDef : RSAbsViewDiagDef
    {
        public RSOneDTimeColorMapDiag Diag { get; private set; }

        public override RSAbsDiag AbsDiag => Diag;

        public override RSDiagDefTypeEnum DiagDefType => RSDiagDefTypeEnum.OneDTimeColorMap;

        /// <summary>
        /// Selects which of the three cut methods Update calls.
        /// </summary>
        public OneDTCMapTypeEnum MapType { get; set; }

        /// <summary>
        /// End points of the cut, read only when MapType is CutAlongLine.
        /// </summary>
        public GPoint LinePoint1 { get; set; }
        public GPoint LinePoint2 { get; set; }

        [CanonicalTarget("6375CBF1-F373-437A-A176-23C5D774F4C5", Scope.Product)]
        public enum OneDTCMapTypeEnum
        {
            MiddleCutAlongX,
            MiddleCutAlongY,
            CutAlongLine
        }

        protected RSOneDTimeColorMapDef(CanonicalTargetAttribute ct) : base(ct) { }
        
        /// <summary>
        /// When sc is omitted, the source is whatever the base's SourceOf gives for vt. The default
        /// cut runs along Y through the middle.
        /// </summary>
        public RSOneDTimeColorMapDef(string name, RSResultValueTypeEnum vt, RSSourceCompTypeEnum? sc = null, OneDTCMapTypeEnum maptype = OneDTCMapTypeEnum.MiddleCutAlongY, GPoint p1 = null, GPoint p2 = null) : base(name, vt, sc ?? SourceOf(vt)) 
        { 
            Diag = new RSOneDTimeColorMapDiag(this);
            MapType = maptype;
            LinePoint1 = p1;
            LinePoint2 = p2;
        }

        /// <summary>
        /// Returns palette 3 for the four moisture-type values and 0 for all others.
        /// </summary>
        public int DefPaletteIndex
        {
            get
            {
                if (ResultValue == RSResultValueTypeEnum.RelativeHumidity ||
                    ResultValue == RSResultValueTypeEnum.VaporContent ||
                    ResultValue == RSResultValueTypeEnum.VaporPressure ||
                    ResultValue == RSResultValueTypeEnum.WaterEvap)
                    return 3;
                else
                    return 0;
            }
        }

        public override void Update(RSResults res)
        {
            base.Update(res);
            // These flags are passed unchanged into the cut method. For a given value, at most one
            // of the three is set.
            bool ismaturitylike = false;
            bool ismoistlike = false;
            bool stress = false;

            RSField2Dt ft = null;

            // Only Heat and Stress are handled. Any other source returns without touching the
            // diagram.
            switch (SourceComp)
            {
                case RSSourceCompTypeEnum.Heat:
                    // When the results turn invalid, the map and decorations are cleared and the
                    // offset is reset to the current time.
                    if (!res.IsHeatValid && Diag.IsValid)
                    {
                        Diag.IsValid = false;
                        Diag.MapData = null;
                        Diag.ListTimeDecorations = null;
                        Diag.RealtimeOffset = DateTime.Now;
                        return;
                    }
                    // Builds the map only on a change from invalid to valid. While the diagram
                    // stays valid, later calls leave the map as it is.
                    if (res.IsHeatValid && !Diag.IsValid)
                    {
                        Diag.ListTimeDecorations = res.ListEvents;
                        Diag.RealtimeOffset = res.Time.StartTime;
                        // Temperature sets neither flag. Maturity, strength and non-evaporable
                        // water count as maturity-like, and the four moisture values count as
                        // moist-like. A value not listed here leaves ft null.
                        switch (ResultValue)
                        {
                            case RSResultValueTypeEnum.Temperature:
                                ft = res.Temperature;
                                break;
                            case RSResultValueTypeEnum.Maturity:
                                ismaturitylike = true;
                                ft = res.Maturity;
                                break;
                            case RSResultValueTypeEnum.Strength:
                                ismaturitylike = true;
                                ft = res.Strength;
                                break;
                            case RSResultValueTypeEnum.RelativeHumidity:
                                ismoistlike = true;
                                ft = res.RelativeHumidity;
                                break;
                            case RSResultValueTypeEnum.VaporContent:
                                ismoistlike = true;
                                ft = res.VaporContent;
                                break;
                            case RSResultValueTypeEnum.VaporPressure:
                                ismoistlike = true;
                                ft = res.VaporPressure;
                                break;
                            case RSResultValueTypeEnum.WaterEvap:
                                ismoistlike = true;
                                ft = res.WaterEvap;
                                break;
                            case RSResultValueTypeEnum.WaterNonEvap:
                                ismaturitylike = true;
                                ft = res.WaterNonEvap;
                                break;
                        }

                        // When ft is null no map is made, yet the diagram is still marked valid
                        // and MapData keeps its current value.
                        if (ft != null)
                        {
                            switch (MapType)
                            {
                                case OneDTCMapTypeEnum.CutAlongLine: Diag.MapData = ft.Get1DTMapCutLine(LinePoint1, LinePoint2, ismaturitylike, ismoistlike, stress, res); break;
                                case OneDTCMapTypeEnum.MiddleCutAlongX: Diag.MapData = ft.Get1DTMapCutMiddleAlongX(ismaturitylike, ismoistlike, stress, res); break;
                                case OneDTCMapTypeEnum.MiddleCutAlongY: Diag.MapData = ft.Get1DTMapCutMiddleAlongY(ismaturitylike, ismoistlike, stress, res); break;
                            }
                        }
                        Diag.IsValid = true;
                        return;
                    }
                    return;
                case RSSourceCompTypeEnum.Stress:
                    // Follows the same transition rules as the heat branch, but keyed on PLS
                    // validity.
                    if (!res.IsPLSValid && Diag.IsValid)
                    {
                        Diag.IsValid = false;
                        Diag.MapData = null;
                        Diag.ListTimeDecorations = null;
                        Diag.RealtimeOffset = DateTime.Now;
                        return;
                    }
                    if (res.IsPLSValid && !Diag.IsValid)
                    {
                        Diag.ListTimeDecorations = res.ListEvents;
                        Diag.RealtimeOffset = res.Time.StartTime;
                        // Every stress-side field is cut with the stress flag set and the other
                        // two flags false.
                        stress = true;
                        switch (ResultValue)
                        {
                            case RSResultValueTypeEnum.Stress:
                                ft = res.Stress;
                                break;
                            case RSResultValueTypeEnum.StressRatio:
                                ft = res.StressRatio;
                                break;
                            case RSResultValueTypeEnum.Strain:
                                ft = res.Strain;
                                break;
                            case RSResultValueTypeEnum.StrainRatio:
                                ft = res.StrainRatio;
                                break;
                            case RSResultValueTypeEnum.EffectiveEmodulus:
                                ft = res.EffectiveEmodulus;
                                break;
                            case RSResultValueTypeEnum.TensileStrength:
                                ft = res.TensileStrength;
                                break;
                        }

                        if (ft != null)
                        {
                            switch (MapType)
                            {
                                case OneDTCMapTypeEnum.CutAlongLine: Diag.MapData = ft.Get1DTMapCutLine(LinePoint1, LinePoint2, ismaturitylike, ismoistlike, stress, res); break;
                                case OneDTCMapTypeEnum.MiddleCutAlongX: Diag.MapData = ft.Get1DTMapCutMiddleAlongX(ismaturitylike, ismoistlike, stress, res); break;
                                case OneDTCMapTypeEnum.MiddleCutAlongY: Diag.MapData = ft.Get1DTMapCutMiddleAlongY(ismaturitylike, ismoistlike, stress, res); break;
                            }
                        }
                        Diag.IsValid = true;
                        return;
                    }
                    return;
            }
        }
    }
}
