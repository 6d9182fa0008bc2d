/*
 * Describes a vertical side of a block that is not young concrete as a weather boundary with an
 * insulation layer. It adds only the insulation setting and its report row to what the base class
 * does.
 */
using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.MtrlManager;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.CastingDescription
{
    /// <summary>
    /// Vertical side of a block that is not young concrete, exposed to weather through an
    /// insulation that stays on for the whole simulation.
    /// </summary>
    [CanonicalTargetAttribute("304D2C11-0E89-4827-B8C2-41BA6006A2DC", Scope.LocalScope)]
    public class CDBdHVertical : CDAbsBoundHandlingRefWeather
    {
        /// <summary>
        /// Allowed only on boundaries that are not young concrete, and tied to no requirement.
        /// </summary>
        public override bool CanYC { get { return false; } }
        public override bool CanNonYC { get { return true; } }
        public override bool CanMoving { get { return false; } }
        public override bool UsesFinStrength { get { return false; } }
        public override bool UsesBdClass { get { return false; } }

        public MMGenInsLayersDescr Insulation { get; set; }

        protected CDBdHVertical(CanonicalTargetAttribute ct) : base(ct) { }

        public CDBdHVertical(String name, Boolean moist = false) : base(name, moist)
        {
            // Created here because GetRepDescr reads Insulation.EditObj; the protected constructor
            // leaves it null.
            Insulation = new MMGenInsLayersDescr();
        }

        public override void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
        {
            base.GetRepDescr(listrows, curtab);
            // The insulation row follows the base rows at the same indent.
            listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.X("Isolering: {0}"), Insulation.EditObj.ToString()), curtab));
        }
    }
}
