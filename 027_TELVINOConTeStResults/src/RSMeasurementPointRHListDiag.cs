/*
 * Holds the RH measurement points for the list definition. RSMeasurementPointRHListDef.Update sets
 * and clears the list, and the list is null after the diagram has been invalidated.
 */
using System.Collections.Generic;

using TELVINO.ConTeSt;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.CastingDescription;

namespace TELVINO.ConTeSt.Results
{
    [CanonicalTarget("B7DAE635-793E-470A-B357-EAABBA198299", Scope.Product)]
    public class RSMeasurementPointRHListDiag : RSAbsDiag
    {
        public IList<RSMeasurementPointRH> ListMeasurementPoints { get; set; }

        protected RSMeasurementPointRHListDiag(CanonicalTargetAttribute ct) : base(ct) { }

        public RSMeasurementPointRHListDiag(RSAbsDiagDef def) : base(def) { }
    }
}
