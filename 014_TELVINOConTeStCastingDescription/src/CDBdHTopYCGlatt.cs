using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.CastingDescription
{
    /// <summary>
    /// Top side of young concrete that is smoothed (glättning): covering and infrared heat as for
    /// CDBdHTopYC, and while ReqGlatt says the surface is being smoothed it is taken as bare.
    /// </summary>
    [CanonicalTargetAttribute("1A294A14-CEB6-4033-9FE7-C2A97953C39F", Scope.LocalScope)]
    public class CDBdHTopYCGlatt : CDBdHTopYC
    {
        /// <summary>
        /// Smoothing needs hardening concrete, so only young-concrete blocks can use it.
        /// </summary>
        public override bool CanNonYC { get { return false; } }

        public CDReqBdGlatt ReqGlatt { get; private set; }

        protected CDBdHTopYCGlatt(CanonicalTargetAttribute ct) : base(ct) { }

        public CDBdHTopYCGlatt(String name, Boolean moist = false) : base(name, moist)
        {
            ReqGlatt = new CDReqBdGlatt();
        }

        public override void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
        {
            base.GetRepDescr(listrows, curtab);
            if (ReqGlatt.IsUsed)
                ReqGlatt.GetRepDescr(listrows, curtab);
        }
    }
}
