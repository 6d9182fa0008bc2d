/*
 * Stores one named cable-heating setting: a power value and an on/off schedule. The schedule is
 * either a single on/off interval (TimeOn, TimeOff) or a time-varying boolean function
 * (OnOffVariation). OnOffVarying decides which schedule CheckForComputation validates and
 * GetRepDescr reports. The other schedule is kept but not read. Both methods append to a list
 * owned by the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;


namespace TELVINO.ConTeSt.CastingDescription
{
    [CanonicalTargetAttribute("17DA681B-BC79-4930-87E9-E125D090DE98", Scope.All)]
    public class CDCableHandling
    {
        public NGName Name { get; private set; }
        public ReferenceManager<CDCableSeq> RefManager { get; private set; }

        public double Power { get; set; }

        public RRTimeGO TimeOn { get; set; }
        public RRTimeGO TimeOff { get; set; }

        public bool OnOffVarying { get; set; }
        public ConstFuncOfRRT<bool> OnOffVariation { get; set; }



        /// <summary>
        /// Leaves every property at its default, so Name and RefManager stay null until something
        /// else assigns them.
        /// </summary>
        protected CDCableHandling(CanonicalTargetAttribute ct) : base()
        {
        }


        /// <summary>
        /// Starts in interval mode (OnOffVarying false) with preset power and times, and also
        /// prepares a variation that is used only if the flag is later switched on.
        /// </summary>
        public CDCableHandling(string name)
            : base()
        {
            this.Name = new NGName(name);
            this.RefManager = new ReferenceManager<CDCableSeq>();

            this.Power = 40.0;

            this.TimeOn = new RRTimeGO(0.0, 0.0, 0.0, 0.0);
            this.TimeOff = new RRTimeGO(0.0, 0.0, 3.0, 0.0);

            this.OnOffVarying = false;
            // The function starts as constant true, and the change added next sets false at time
            // zero, so the initial variation holds a point of false at the start.
            this.OnOffVariation = new ConstFuncOfRRT<bool>(true);
            this.OnOffVariation.AddChange(new RRTimeGO(0.0, 0.0, 0.0, 0.0), false);
        }

        public virtual void CheckForComputation(List<string> errors)
        {
            // Each mode checks only its own data; an early event in the unused schedule never
            // produces an error.
            if (this.OnOffVarying)
            {
                if (this.OnOffVariation.IsBeforeOffset == true)
                {
                    errors.Add(String.Format("{0} : {1}", this.Name.ToString(), Xlator.X("Händelser före simuleringsstart")));
                }
            }
            else
            {
                // One message covers both times, so an early TimeOn and an early TimeOff together
                // still add it only once.
                if (this.TimeOn.IsBeforeOffset || this.TimeOff.IsBeforeOffset)
                {
                    errors.Add(String.Format("{0} : {1}", this.Name.ToString(), Xlator.X("Händelser före simuleringsstart")));
                }
                // Equal times also fail, so an interval of zero length is rejected; for example,
                // on and off both at 5 relative hours gives 5 >= 5 and adds the message. This
                // check and the one above can both add a message in the same call.
                if (this.TimeOn.RelTotalHours >= this.TimeOff.RelTotalHours)
                {
                    errors.Add(String.Format("{0} : {1}", this.Name.ToString(), Xlator.X("Av före eller samtidigt som på")));
                }
            }
        }

        public override string ToString()
        {
            return this.Name.Name;
        }

        /// <summary>
        /// Power goes at curtab and the timing rows one level deeper at curtab + 1, so they appear
        /// nested under the power line.
        /// </summary>
        public void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
        {
            listrows.Add(MIReportTextRow.GetTextParagraph(
                String.Format(Xlator.XI("d6a6a660-9677-4e04-9c0c-0ca430e23bab", "Effekt: {0}"), VariableHandler.CableHeatingPower.FormatWithUnit(this.Power)),
                curtab));

            if (this.OnOffVarying == false)
            {
                listrows.Add(MIReportTextRow.GetTextParagraph(
                    String.Format(Xlator.XI("9299897b-57b4-4cfc-923a-bd4dd901c9f3", "På: {0}"), VariableHandler.EventTimeRRT.FormatWithUnit(this.TimeOn)),
                    curtab + 1));
                listrows.Add(MIReportTextRow.GetTextParagraph(
                    String.Format(Xlator.XI("0c620706-2008-4eed-9591-f8d4ea5ae89f", "Av: {0}"), VariableHandler.EventTimeRRT.FormatWithUnit(this.TimeOff)),
                    curtab + 1));
            }
            else
            {
                // Varying mode lists each point of the function in the order held in Data, one row
                // per point, formatted as time followed by the localized on or off word.
                foreach (FuncPointOfRRT<bool> p in this.OnOffVariation.Data)
                {
                    listrows.Add(MIReportTextRow.GetTextParagraph(
                        String.Format("{0} : {1}",
                            VariableHandler.EventTimeRRT.FormatWithUnit(p.X),
                            p.Y == true ? Xlator.XI("1d7cd53a-4c83-40df-86f2-6377aabffcf9", "På") :
                                Xlator.XI("1b89791b-7af8-4e99-a9b8-e2b4ede75b1f", "Av")),
                        curtab + 1));
                }

            }
        }

    }
}
