/*
 * Requirement for the glattning stage of temperature simulation. It sets the strength at which the
 * stage starts, the strength at which it ends, a maximum duration, and a sampling definition of
 * the glattning kind. A new instance is switched on and filled with fixed defaults. The three
 * Get…Descr methods build short labelled strings for the start, for an end by strength, and for an
 * end by maximum time, while GetRepDescr writes the full set of values as report rows.
 */
using System;
using System.Collections.Generic;

using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.CastingDescription
{
    [CanonicalTarget("268093F5-FD89-415F-97B7-7BB954FD3E29", Scope.Xml)]
    public class CDReqBdGlatt : CDAbsRequirement
    {
        double startStrength;
        public double StartStrength
        {
            get { return startStrength; }
            set { startStrength = value; }
        }

        double stopStrength;
        public double StopStrength
        {
            get { return stopStrength; }
            set { stopStrength = value; }
        }

        double maxTime;
        public double MaxTime
        {
            get { return maxTime; }
            set { maxTime = value; }
        }

        CDBdSamplingDef theSamplingDef;
        public CDBdSamplingDef SamplingDef
        {
            get { return theSamplingDef; }
            set { theSamplingDef = value; }
        }


        protected CDReqBdGlatt(CanonicalTargetAttribute ct) : base(ct) { }
        /// <summary>
        /// Defaults are a start strength of 0.12, a stop strength of 0.25 and a maximum time of 3.
        /// The requirement is switched on here as well as through the base constructor.
        /// </summary>
        public CDReqBdGlatt() : base(true, CDSimTypeEnum.Temp)
        {
            IsUsed = true;
            startStrength = 0.12;
            stopStrength = 0.25;
            maxTime = 3;
            theSamplingDef = new CDBdSamplingDef(CDBdSamplingDef.InitType.Glattning);
        }

        /// <summary>
        /// Compares the three numbers with exact double equality, so values that differ only by
        /// rounding make two requirements unequal; the sampling definition must also compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is CDReqBdGlatt)
            {
                CDReqBdGlatt o = (CDReqBdGlatt)obj;
                if (startStrength != o.startStrength) return false;
                if (stopStrength != o.stopStrength) return false;
                if (maxTime != o.maxTime) return false;
                if (!theSamplingDef.Equals(o.theSamplingDef)) return false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Hashes only the start strength and the sampling definition. Equal objects share both of
        /// these, so they still get the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            return (startStrength.GetHashCode() ^ theSamplingDef.GetHashCode());
        }

        public string GetStartDescr()
        {
            return string.Format("{0} [{1}] ",
                Xlator.XI("069866de-6593-4b25-9e12-18272ffd6a49", "Glättning, beräknad start"), VariableHandler.FccGlatt.FormatWithUnit(startStrength));
        }

        /// <summary>
        /// Describes the end of the stage by the stop strength; GetStopDescrTime describes the same
        /// end by the maximum duration instead.
        /// </summary>
        public string GetStopDescrFcc()
        {
            return string.Format("{0} [{1}] ",
                Xlator.XI("31db60bf-946f-4d53-bafd-0afa84093f71", "Glättning, beräknad slut"), VariableHandler.FccGlatt.FormatWithUnit(stopStrength));
        }

        public string GetStopDescrTime()
        {
            return string.Format("{0} [{1}] ",
                Xlator.XI("4e88334f-52a6-4383-86dc-56993a48e19e", "Glättning, beräknad slut"), Xlator.XI("78101eea-a764-4b37-83df-9edda07773a1", "maxlängd ") + VariableHandler.EventTimeDoubleH.FormatWithUnit(maxTime));
        }

        /// <summary>
        /// Writes a heading row and then start, stop and maximum time one tab deeper, followed by
        /// the sampling definition at that same depth.
        /// </summary>
        public void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
        {
            listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.XI("51ef7593-09fa-4b0a-a348-82e55d0b0b5b", "Glättning"), curtab));
            listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.XI("ca4b69df-653d-4ca2-9612-b11707487681", "Start vid: {0}"),
                VariableHandler.FccGlatt.FormatWithUnit(startStrength)), curtab + 1));
            listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.XI("cc1d778b-f9cc-4873-9d59-b07fcbb38595", "Slut vid: {0}"),
                VariableHandler.FccGlatt.FormatWithUnit(stopStrength)), curtab + 1));
            listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.XI("a421d72d-e84b-40fb-910a-57985025a45a", "Ej längre än: {0}"),
                VariableHandler.EventTimeDoubleH.FormatWithUnit(maxTime)), curtab + 1));
            theSamplingDef.GetRepDescr(listrows, curtab + 1);
        }

    }
}
