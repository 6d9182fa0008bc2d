/*
 * Holds a block's requirements: fixed members for exposure class, strength class and TMax, an
 * optional RH member, an optional crack safety member, and an open list of further requirements.
 * The constructor's flags decide which optional members exist, and the others stay null.
 * UseOnlyMoist and UseAll switch IsUsed across everything except RH requirements. Checks and
 * report rows visit only requirements in use, first the fixed members in a set order and then the
 * list in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;

namespace TELVINO.ConTeSt.CastingDescription
{
    [CanonicalTargetAttribute("00C845C0-CE49-4150-B65A-E8D9C36E42E8", Scope.LocalScope)]
    public class CDBlockReqs
    {
        #region CDBlockReqs - belongs to CDBlockReqs

        public CDReqExpClass ReqExp { get; private set; }
        public CDReqStrengthClass ReqStrengthClass { get; private set; }
        public CDReqTMax ReqTMax { get; private set; }
        public CDReqRH ReqRH { get; private set; }

        public CDReqCrackSafety ReqCrackSafety { get; private set; }

        public Boolean IsMoistOnly { get; private set; }

        public List<CDAbsRequirement> ReqList { get; private set; }
        #endregion

        #region Constructor and Copy-Constructor

        protected CDBlockReqs(CanonicalTargetAttribute ct) { }


        public CDBlockReqs(Boolean moist = false, Boolean stress = false)
        {
            ReqExp = new CDReqExpClass();

            ReqStrengthClass = new CDReqStrengthClass();

            ReqTMax = new CDReqTMax();
            // With stress, the temperature limit is set to 70. Without it, CDReqTMax keeps
            // whatever default its own constructor gives.
            if (stress) ReqTMax.TMax = 70;

            ReqList = new List<CDAbsRequirement>();

            // ReqRH exists only with moist, and ReqCrackSafety only with stress. Both are
            // otherwise null, so every later use checks them for null first.
            if (moist)
                ReqRH = new CDReqRH(CDReqRH.ReqRHPosEnum.Equivalent);
            else ReqRH = null;

            if (stress)
                ReqCrackSafety = new CDReqCrackSafety();
            else ReqCrackSafety = null;
        }
        #endregion


        #region Block types effect on Requirements

        /// <summary>
        /// Turns off every requirement that is not a CDReqRH, list entries included. ReqRH keeps
        /// its own IsUsed, so only RH requirements can remain active.
        /// </summary>
        public void UseOnlyMoist()
        {
            ReqExp.IsUsed = false;
            ReqStrengthClass.IsUsed = false;
            ReqTMax.IsUsed = false;
            if (ReqCrackSafety != null) ReqCrackSafety.IsUsed = false;
            foreach (CDAbsRequirement x in ReqList)
            {
                if (!(x is CDReqRH))
                    x.IsUsed = false;
            }
            IsMoistOnly = true;

        }

        /// <summary>
        /// This is not an exact undo of UseOnlyMoist. It turns on every non-RH requirement,
        /// including ones that were off before UseOnlyMoist was called.
        /// </summary>
        public void UseAll()
        {
            ReqExp.IsUsed = true;
            ReqStrengthClass.IsUsed = true;
            ReqTMax.IsUsed = true;
            if (ReqCrackSafety != null) ReqCrackSafety.IsUsed = true;

            foreach (CDAbsRequirement x in ReqList)
            {
                if (!(x is CDReqRH))
                    x.IsUsed = true;
            }

            IsMoistOnly = false;
        }
        #endregion

        #region For Computation and Outputs

        /// <summary>
        /// Each requirement in use adds its own messages to the shared list, given the block. The
        /// fixed members go first, then the list entries in order.
        /// </summary>
        public virtual void CheckForComputation(List<String> errors, CDBlock block)
        {
            if (ReqExp.IsUsed)
                ReqExp.CheckForComputation(errors, block);

            if (ReqStrengthClass.IsUsed)
                ReqStrengthClass.CheckForComputation(errors,block);

            if(ReqTMax.IsUsed)
                ReqTMax.CheckForComputation(errors, block);            

            if(ReqRH != null && ReqRH.IsUsed)
                ReqRH.CheckForComputation(errors, block);

            if(ReqCrackSafety!=null && ReqCrackSafety.IsUsed)
                ReqCrackSafety.CheckForComputation(errors, block);

            foreach (CDAbsRequirement req in ReqList)
            {
                if (req.IsUsed)
                    req.CheckForComputation(errors, block);
            }
        }

        public void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
        {

            // The heading is written when any requirement is in use.
            if (ReqExp.IsUsed || ReqStrengthClass.IsUsed || ReqTMax.IsUsed || (ReqRH != null && ReqRH.IsUsed) || (ReqCrackSafety != null && ReqCrackSafety.IsUsed) || ReqList.Any(x => x.IsUsed))
            {

                // The heading sits at curtab and each requirement in use adds one row at curtab +
                // 1. For example, with only ReqTMax in use, the report gets the heading and a
                // single indented row.
                listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.XI("9f92fc3d-4951-4bd7-9597-3499774bd16a", "Föreskrivna krav"), curtab));
                if (ReqExp.IsUsed)
                    listrows.Add(MIReportTextRow.GetTextParagraph(ReqExp.ToString(), curtab + 1));
                if (ReqStrengthClass.IsUsed)
                    listrows.Add(MIReportTextRow.GetTextParagraph(ReqStrengthClass.ToString(), curtab + 1));
                if (ReqTMax.IsUsed)
                    listrows.Add(MIReportTextRow.GetTextParagraph(ReqTMax.ToString(), curtab + 1));
                if (ReqRH != null && ReqRH.IsUsed)
                    listrows.Add(MIReportTextRow.GetTextParagraph(ReqRH.ToString(), curtab + 1));
                if (ReqCrackSafety != null && ReqCrackSafety.IsUsed)
                    listrows.Add(MIReportTextRow.GetTextParagraph(ReqCrackSafety.ToString(), curtab + 1));
                // List entries are written last and in list order, after the fixed members,
                // matching the order of the checks.
                ReqList.ForEach(x => { if (x.IsUsed) listrows.Add(MIReportTextRow.GetTextParagraph(x.ToString(), curtab + 1)); });
            }
        }
        #endregion
    }
}
