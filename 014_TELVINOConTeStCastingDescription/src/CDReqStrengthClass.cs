/*
 * Requirement on a strength class for temperature simulation. It starts from the class
 * collection's default object. As an IIsYoungConcreteOK check, it accepts a young concrete when
 * the requirement is switched off or when the required class judges the concrete class's strength
 * acceptable. Equality and hashing use only the class. Name shows the class name with its 28-day
 * strength, and ReqLevelName shows just the class name.
 */
using System;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.CastingDescription
{
    [CanonicalTarget("476011C5-2065-4DD1-BDD3-ED66D12E045D", Scope.Xml)]
    public class CDReqStrengthClass : CDAbsRequirement, IIsYoungConcreteOK
    {
        MStrengthClass theStrengthClass;
        public MStrengthClass StrengthClass
        {
            get { return theStrengthClass; }
            set { theStrengthClass = value; }
        }

        protected CDReqStrengthClass(CanonicalTargetAttribute ct) : base(ct) { }
        public CDReqStrengthClass() : base(true, CDSimTypeEnum.Temp)
        {
            theStrengthClass = MStrengthClassCol.DefObject;
        }

        public override bool Equals(object obj)
        {
            if (obj is CDReqStrengthClass)
            {
                CDReqStrengthClass o = (CDReqStrengthClass)obj;
                if (!theStrengthClass.Equals(o.theStrengthClass)) return false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// A switched-off requirement accepts any concrete. Otherwise the check is made in the
        /// required class's IsFcc28Ok, given the strength of the concrete's own class.
        /// </summary>
        public bool IsOK(MAbsYoungConcrete yc)
        {
            if (!IsUsed) return true;
            return theStrengthClass.IsFcc28Ok(yc.StrengthClass.Strength);
        }

        public override int GetHashCode()
        {
            return (theStrengthClass.GetHashCode());
        }

        /// <summary>
        /// Localized label, then the class name, then the class's 28-day strength with its unit in
        /// brackets.
        /// </summary>
        public override string Name
        {
            get
            {
                return string.Format("{0} {1} [{2}]", Xlator.XI("5db2e895-03ff-42a4-9735-02e9c303643e", "Hållfasthetsklass"), theStrengthClass.Name,
                    VariableHandler.Fcc28d.FormatWithUnit(theStrengthClass.Strength));
            }
        }

        /// <summary>
        /// Unlike the min/average requirements, the level shown here is the class name itself.
        /// </summary>
        public override string ReqLevelName
        {
            get
            {
                return theStrengthClass.Name;
            }
        }
    }

}
