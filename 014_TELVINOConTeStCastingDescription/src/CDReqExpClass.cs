/*
 * Requirement on a combination of exposure classes for temperature simulation. A new instance is
 * switched on and starts with an empty combination. As an IIsYoungConcreteOK check, it accepts a
 * young concrete when the requirement is switched off or when the concrete's own exposure class
 * can handle the required combination. Equality and hashing use only the combination.
 */
using System;

using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.CastingDescription
{
    [CanonicalTarget("A505CD52-BCFA-4E07-84BD-898E1FB6CD00", Scope.Xml)]
    public class CDReqExpClass : CDAbsRequirement, IIsYoungConcreteOK
    {
        MExpClassComb theExpClass;
        public MExpClassComb ExpClass
        {
            get { return theExpClass; }
            set { theExpClass = value; }
        }

        protected CDReqExpClass(CanonicalTargetAttribute ct) : base(ct) { }
        public CDReqExpClass() : base(true, CDSimTypeEnum.Temp) 
        {
            IsUsed = true;
            theExpClass = new MExpClassComb();
        }

        /// <summary>
        /// A switched-off requirement accepts any concrete. Otherwise the concrete's exposure class
        /// decides whether it covers the required combination.
        /// </summary>
        public bool IsOK(MAbsYoungConcrete yc)
        {
            if (!IsUsed) return true;
            return yc.ExpClass.CanHandle(theExpClass);
        }


        public override bool Equals(object obj)
        {
            if (obj is CDReqExpClass)
            {
                CDReqExpClass o = (CDReqExpClass)obj;
                if (!theExpClass.Equals(o.theExpClass)) return false;
                return true;
            }
            return false;
        }

        public override int GetHashCode()
        {
            return (theExpClass.GetHashCode());
        }

        /// <summary>
        /// Localized label followed by the combination's text.
        /// </summary>
        public override string Name
        {
            get
            {
                return string.Format(Xlator.X("Exponeringsklass(er) : {0}"), theExpClass.ToString());
            }
        }
    }
}
