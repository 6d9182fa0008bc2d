/*
 * Casting requirement tied to an exposure class: a young concrete passes when the class accepts
 * its Vct value, and an unused requirement accepts every concrete.
 */
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Serialization;
using System;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.CastingDescription
{
    [CanonicalTarget("A505CD52-BCFA-4E07-84BD-898E1FB6CD00")]
    public class CDReqExpClassVct : CDAbsRequirement, IIsYoungConcreteOK
    {
        MExposureClass theExpClass = null;
        public MExposureClass ExpClass
        {
            get { return theExpClass; }
            set { theExpClass = value; }
        }
        #region Xml
        protected CDReqExpClassVct(CanonicalTargetAttribute ct) : base(ct)
        {
        }
        #endregion

        /// <summary>
        /// Starts with the exposure class collection's default object.
        /// </summary>
        public CDReqExpClassVct() : base(true)
        {
            theExpClass = MExposureClassCol.DefObject;
        }

        public bool IsOK(MAbsYoungConcrete yc)
        {
            if (!IsUsed) return true;
            return theExpClass.IsVctOK(yc.Vct);
        }

        /// <summary>
        /// Two requirements are equal when their exposure classes are equal; IsUsed is not
        /// compared. GetHashCode uses the same class, so equal requirements produce equal hash
        /// codes.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is CDReqExpClassVct)
            {
                CDReqExpClassVct cdrechp = (CDReqExpClassVct)obj;

                if (!theExpClass.Equals(cdrechp.theExpClass)) return false;
                return true;
            }
            return false;
        }

        public override int GetHashCode()
        {
            return theExpClass.GetHashCode();
        }
                
        public override string ToString()
        {
            return string.Format(Xlator.XI("fe65378c-7da1-482f-ac47-5053e9beae3a",
                "Exponeringsklass/vct_ekv : {0}"), theExpClass.ToString());
        }
    }
}
