/*
 * Describes when a block is screeded: at a fixed time, after a delay, or once the block it depends
 * on meets chosen drying requirements. The drying requirements point into that other block's
 * requirement set. CleanUpDryingCond removes any that are unused or no longer belong there, and
 * CheckForComputation runs it first, so the count it tests covers only remaining entries.
 * GetRepDescr writes one row for the timing type, plus one row per drying requirement.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;


namespace TELVINO.ConTeSt.CastingDescription
{
    [CanonicalTargetAttribute("442B695F-8E1E-41BB-AF11-24BA70444252", Scope.Home)]
    public class CDScreeding
    {
        #region Declarations

        [CanonicalTargetAttribute("9E4AE8DC-003D-4EAC-ABA5-8EBEFF20303B", Scope.Home)]
        public enum ScreedingTimingType { DryingCond, Delay, FixedTime}

        #endregion

        #region Properties

        /// <summary>
        /// The block being screeded. Its DependentOnBlock is the reference for the delay and the
        /// source of the drying requirements.
        /// </summary>
        public CDBlock Block { get; private set; }
        public ScreedingTimingType TimingType { get; set; }

        public RRTimeGO StartTime { get; set; }

        public RelTime DelayRelT { get; set; }

        public List<CDReqRH> ListDryingReqs { get; private set; }

        #endregion

        #region Constructors and initialization

        protected CDScreeding(CanonicalTargetAttribute ct)
        {}

        public CDScreeding(CDBlock block)
        {
            this.Block = block;
            this.TimingType = ScreedingTimingType.FixedTime;

            StartTime = new RRTimeGO(0, 8, 0, 0);
            DelayRelT = new RelTime(0, 0, 0, 4, false);
            // Starts empty, so choosing DryingCond without adding requirements fails the check.
            ListDryingReqs = new List<CDReqRH>();
        }

        #endregion

        /// <summary>
        /// Remove all non-used drying conditions (in list or connected to rh requirements), 
        /// and conditions with non existing dependent blocks (or parts of non existing dependent blocks)
        /// </summary>
        public void CleanUpDryingCond()
        {
            // With no dependent block there is nowhere for a drying requirement to belong, so the
            // whole list is cleared.
            if (Block.DependentOnBlock == null)
            {
                this.ListDryingReqs.Clear();
                return;
            }
            // Unused entries are removed first. Each remaining entry is then kept only if it is
            // the dependent block's ReqRH or appears in its ReqList. Contains uses CDReqRH.Equals,
            // so an equal copy also counts.
            this.ListDryingReqs.RemoveAll(x => !x.IsUsed);
            for (int i = 0; i < this.ListDryingReqs.Count; ++i)
            {
                if (!(this.Block.DependentOnBlock.Reqs.ReqRH == this.ListDryingReqs[i] || this.Block.DependentOnBlock.Reqs.ReqList.Contains(this.ListDryingReqs[i])))
                {
                    // Decrementing i after RemoveAt makes the loop check the element that moved
                    // into this slot. For example, with [a, b, c] and a removed, b is checked next
                    // at index 0.
                    this.ListDryingReqs.RemoveAt(i); i--;
                }
            }
        }

        public virtual void CheckForComputation(List<string> errors)
        {
            this.CleanUpDryingCond();
            // Only the check for the current TimingType runs. Settings of the other types are not
            // validated, although the drying list has already been pruned either way.
            switch (this.TimingType)
            {
                case ScreedingTimingType.FixedTime:
                    if (this.StartTime.IsBeforeOffset)
                    {
                        errors.Add(String.Format("{0} : {1}", this.Block.ToString(), Xlator.X("Avjämning före simuleringsstart")));
                    }
                    break;
                case ScreedingTimingType.Delay:
                    if (this.DelayRelT.IsNegative)
                    {
                        errors.Add(String.Format("{0} : {1}", this.Block.ToString(), Xlator.X("Avjämning efter negativ tidfördröjning")));
                    }
                    break;
                case ScreedingTimingType.DryingCond:
                    if (this.ListDryingReqs.Count == 0)
                    {
                        errors.Add(String.Format("{0} : {1}", this.Block.ToString(), Xlator.X("Uttorkningskrav för att avjämna ej definierade")));
                    }
                    break;

            }
        }

        public void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
        {
            switch (this.TimingType)
            {
                case ScreedingTimingType.FixedTime:
                    listrows.Add(MIReportTextRow.GetTextParagraph(
                        String.Format(Xlator.X("Avjämning vid tidpunkt: {0}"), this.StartTime.ToString()), curtab));
                    break;
                case ScreedingTimingType.Delay:
                    listrows.Add(MIReportTextRow.GetTextParagraph(
                        String.Format(Xlator.X("Avjämning {0} efter block: {1}"), this.DelayRelT.ToString(), Convert.ToString(this.Block.DependentOnBlock)), curtab));
                    break;
                case ScreedingTimingType.DryingCond:
                    listrows.Add(MIReportTextRow.GetTextParagraph(
                        String.Format(Xlator.X("Avjämning då block {0} uppfyller uttrokningskrav:"), this.Block.DependentOnBlock.ToString()), curtab));
                    foreach (CDReqRH reqrh in this.ListDryingReqs)
                    {
                        // Each drying requirement is written on its own row, one level deeper than
                        // the heading.
                        listrows.Add(MIReportTextRow.GetTextParagraph(reqrh.ToString(), curtab + 1));
                    }
                    break;

            }
        }
    }
}
