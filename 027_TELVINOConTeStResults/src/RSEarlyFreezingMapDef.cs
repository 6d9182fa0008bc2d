/*
 * Keeps a color map of the results' EarlyFreezing field in step with heat results. It is fixed to
 * a Heat source, so Update needs no source switch, and like the other maps it only acts when
 * validity changes.
 */
using TELVINO.ConTeSt.PlotBaseBO;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Results
{
    [CanonicalTarget("1696DB5C-4C3E-4787-AA98-EC30D3AB4190", Scope.Session)]
    public class RSEarlyFreezingMapDef : RSAbsViewDiagDef
    {
        private RSTriBoolColorMapDiag theDiag;
        public RSTriBoolColorMapDiag Diag { get => theDiag; }
        public override RSAbsDiag AbsDiag => theDiag;

        public override RSDiagDefTypeEnum DiagDefType => RSDiagDefTypeEnum.EarlyFreezingMap;

        protected RSEarlyFreezingMapDef(CanonicalTargetAttribute ct) : base(ct)
        {
        }
        /// <summary>
        /// The title comes from Xlator.XI with a fixed key and fallback text.
        /// </summary>
        public RSEarlyFreezingMapDef() : base(Xlator.XI("8ff4e63f-adc2-4ab5-9f71-925ab7992f09", "Tidig frysning i ung betong - färgkarta"), RSResultValueTypeEnum.Other, RSSourceCompTypeEnum.Heat)
        {
            theDiag = new RSTriBoolColorMapDiag(this);
        }

        public override void Update(RSResults res)
        {
            base.Update(res);
            if (!res.IsHeatValid && theDiag.IsValid)
            {
                theDiag.IsValid = false;
                theDiag.Field = null;
                theDiag.HighLite = false;

            }
            else if (res.IsHeatValid && !theDiag.IsValid)
            {
                theDiag.Geo = res.Geo;
                theDiag.Descr = res.Descr;

                theDiag.VisualizeOnlyYoungConcrete = true;
                theDiag.Field = res.EarlyFreezing;
                theDiag.IsValid = true;
                // HighLite is on exactly when the field has any true entry, and it is cleared
                // again on invalidation.
                theDiag.HighLite = res.EarlyFreezing.AnyTrue;
            }
        }
    }
}
