/*
 * Turns material description objects into computation material objects. A fixed set of known types
 * is tested with is-checks first. Any other material goes through the registered delegates in list
 * order, and the first non-null result wins. Null is returned when nothing matches. Both delegate
 * lists are created empty by the static constructor and filled by callers, so extensions only
 * apply to materials the built-in checks do not claim.
 */
using System.Collections.Generic;
using TELVINO.ConTeSt.Materials;

namespace TELVINO.ConTeSt.HeatMoistComputation
{
    static public class HMCFactoriesMaterials
    {
        /// <summary>
        /// Extension hook for non-hydrating materials; each delegate returns null to pass on a
        /// material it does not handle.
        /// </summary>
        static public List<HMCFactoriesMaterials.CreateNonYCDel> DelegatesCreateNonYC { get; private set; }
        static public List<HMCFactoriesMaterials.CreateYCDel> DelegatesCreateYC { get; private set; }

        static HMCFactoriesMaterials()
        {
            DelegatesCreateYC = new List<CreateYCDel>();
            DelegatesCreateNonYC = new List<CreateNonYCDel>();
        }

        public delegate HMCAbsMtrl CreateNonYCDel(MAbsNonHydratingMaterial m);
        public delegate HMCAbsMtrlYC CreateYCDel(MAbsYoungConcrete m);

        static public HMCAbsMtrl CreateNonYC(MAbsNonHydratingMaterial m)
        {
            // An is-check also accepts subclasses, so a subclass of a built-in type never reaches
            // the delegates.
            if (m is MNonHydratingMaterial2013)
            {
                return new HMCMtrlNoMoist2013((MNonHydratingMaterial2013)m);
            }
            if (m is MNonHydratingMaterialME2020)
            {
                return new HMCMtrlNonYCME2020((MNonHydratingMaterialME2020)m);
            }
            // Delegates are asked in the order they were added, so an earlier registration shadows
            // a later one for the same material.
            foreach (CreateNonYCDel del in DelegatesCreateNonYC)
            {
                HMCAbsMtrl tm = del(m);
                if (tm != null)
                {
                    return tm;
                }
            }
            return null;
        }
        static public HMCAbsMtrlYC CreateYC(MAbsYoungConcrete m)
        {
            if(m is MYoungConcreteME2018)
            {
                return new HMCMtrlYCME2018((MYoungConcreteME2018)m);
            }
            if(m is MYoungConcreteME2020)
            {
                return new HMCMtrlYCME2020((MYoungConcreteME2020)m);
            }
            // Same search as CreateNonYC: first non-null delegate result, else null.
            foreach(CreateYCDel del in DelegatesCreateYC)
            {
                HMCAbsMtrlYC tm = del(m);
                if (tm != null)
                {
                    return tm;
                }
            }
            return null;
        }
    }
}
