/*
 * Defines an event-list diagram of the RH measurement points; its Update ties the diagram's list
 * to whether the heat results are valid.
 */
using TELVINO.ConTeSt;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.CastingDescription;

namespace TELVINO.ConTeSt.Results
{
    [CanonicalTarget("0C9E1A9D-7178-499D-A94B-0127A2325D1A", Scope.Product)]
    public class RSMeasurementPointRHListDef : RSAbsDiagDef
    {
        public RSMeasurementPointRHListDiag Diag { get; private set; }

        public override RSAbsDiag AbsDiag => Diag;

        public override RSDiagDefTypeEnum DiagDefType => RSDiagDefTypeEnum.EventList;

        protected RSMeasurementPointRHListDef(CanonicalTargetAttribute ct) : base(ct) { }

        public RSMeasurementPointRHListDef() : 
            base(Xlator.X("Mätpunkter - sammanställning"), RSResultValueTypeEnum.RelativeHumidity, RSSourceCompTypeEnum.Heat) 
        { 
            Diag = new RSMeasurementPointRHListDiag(this);
        }

        /// <summary>
        /// Acts only when validity changes. It clears the list when heat results become invalid and
        /// takes the results' own list object when they become valid. While the diagram is already
        /// valid, a newer results list is not picked up until heat validity drops once.
        /// </summary>
        public override void Update(RSResults res)
        {
            base.Update(res);
            if(!res.IsHeatValid && Diag.IsValid)
            {
                Diag.IsValid = false;
                Diag.ListMeasurementPoints = null;
                return;
            }
            if (res.IsHeatValid && !Diag.IsValid)
            {
                Diag.ListMeasurementPoints = res.ListMeasurementPointsRH;
                Diag.IsValid = true;
                return;
            }
        }
    }
}
