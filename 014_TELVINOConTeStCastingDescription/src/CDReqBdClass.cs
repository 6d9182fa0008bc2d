/*
 * Requirement that a boundary class must be met for temperature simulation. It pairs a chosen
 * boundary class, which defaults to the collection's default object, with its own sampling
 * definition of the hardening-class kind. Equality and hashing compare both parts, and the report
 * writes the class name with the sampling details indented beneath it.
 */
using System;
using System.Collections.Generic;

using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Misc;

namespace TELVINO.ConTeSt.CastingDescription
{
    [CanonicalTarget("E8BCC3FC-6803-41CD-9415-B55032AED453", Scope.Xml)]
    public class CDReqBdClass : CDAbsRequirement
    {
        MBoundClass theClass;
        public MBoundClass Class
        {
            get { return theClass; }
            set { theClass = value; }
        }

        CDBdSamplingDef theSamplingDef;
        public CDBdSamplingDef SamplingDef
        {
            get { return theSamplingDef; }
        }

        protected CDReqBdClass(CanonicalTargetAttribute ct) : base(ct) { }
        public CDReqBdClass() : base(true, CDSimTypeEnum.Temp) 
        {
            theClass = MBoundClassCol.DefObject;
            theSamplingDef = new CDBdSamplingDef(CDBdSamplingDef.InitType.HardeningClass);
        }

        /// <summary>
        /// Two requirements are equal only when both the class and the sampling definition compare
        /// equal; any other type, including null, is unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if(obj is CDReqBdClass)
            {
                CDReqBdClass o=(CDReqBdClass)obj;
                if (!theClass.Equals(o.theClass)) return false;
                if (!theSamplingDef.Equals(o.theSamplingDef)) return false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// XOR of the two component hashes, so requirements that are equal under Equals get equal
        /// hashes as long as each component does.
        /// </summary>
        public override int GetHashCode()
        {
            return (theClass.GetHashCode() ^ theSamplingDef.GetHashCode());
        }

        public override string Name
        {
            get
            {
                return theClass.ToString();
            }
        }

        /// <summary>
        /// Writes the class on one row and then the sampling definition one tab deeper.
        /// </summary>
        public void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
        {
            listrows.Add(MIReportTextRow.GetTextParagraph(theClass.ToString(), curtab));
            theSamplingDef.GetRepDescr(listrows, curtab + 1);
        }
    }
}
