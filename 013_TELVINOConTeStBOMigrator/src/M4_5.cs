/*
 * Adds a SimType enum member to casting-description objects, derived from their IsMoist flag, as
 * the migration step out of version 4. M4_5 is the provider that the migration framework drives.
 * It does all of its work through M4_5_PLS.Dispatch before an object's children are visited and
 * does nothing afterwards.
 */
using TELVINO.ConTeSt.Serialization;
using System;


namespace TELVINO.ConTeSt.BOMigrator
{
    // BOs Change Over Time (COTs).
    internal class M4_5_PLS : MUtils
    {
        // GUIDs and derived CanonicalTypeKeys ///////////////////////////////
        private static TypeKey TK_CDCastingDescription = new GuidTypeKey("11114938-397C-4F02-9B7B-8D1B31F2760B");
        /// <summary>
        /// Enum type of the new SimType member; only the values 0 and 1 are produced here.
        /// </summary>
        private static TypeKey TK_CDSimTypeEnum = new GuidTypeKey("46765356-EDE2-4CDA-B02D-39EC3E18A006");

        // Function call and implementation //////////////////////////////////

        internal static void Dispatch(CanonicalObject co, ICanonicalFactory cf)
        {
            if (co.typeKey.Equals(TK_CDCastingDescription))
            {
                co.TryGetValue("IsMoist", out ICanonicalEntity val);
                // IsMoist set to true gives SimType 1. A missing or null IsMoist, or false, gives
                // 0. The cast assumes a CanonicalValue holding a bool. IsMoist itself is kept.
                if (val != null && (bool)((CanonicalValue)val).value)
                    co.Add("SimType", cf.NewCanonicalEnum(TK_CDSimTypeEnum, 1));
                else
                    co.Add("SimType", cf.NewCanonicalEnum(TK_CDSimTypeEnum, 0));
                
                return;
            }
        }
    }

    public class M4_5 : IMigrationProvider
    {
        // Version check /////////////////////////////////////////////////////

        public int FromVersion { get; private set; }

        // Implementation ////////////////////////////////////////////////////

        public M4_5()
        {
            // This provider handles objects coming from version 4.
            FromVersion = 4;
        }

        public void MigrateBeforeChildren(CanonicalObject co, ICanonicalFactory cf)
        {
            M4_5_PLS.Dispatch(co, cf);
        }

        /// <summary>
        /// Nothing needs to run after the children have been visited.
        /// </summary>
        public void MigrateAfterChildren(CanonicalObject co, ICanonicalFactory cf)
        {

        }
    }
}
