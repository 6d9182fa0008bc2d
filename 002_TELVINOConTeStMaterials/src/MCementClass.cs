/*
 * Wraps a cement class name so that instances compare equal, hash and print by that name alone;
 * the protected constructor that takes a CanonicalTargetAttribute leaves the name null.
 */
using System;

using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.Materials
{
    [CanonicalTarget("3E86FDC5-15BB-480D-A207-4825BF9962B7", Scope.BO)]
    public class MCementClass
    {
        private string theName;
        public string Name { get { return theName; } }

        protected MCementClass(CanonicalTargetAttribute ct)
        {
        }

        public MCementClass(string name)
        {
            theName = name;
        }

        public override bool Equals(object obj)
        {
            // Equality uses case-sensitive ordinal string comparison of the names, and a subclass
            // instance can equal a base instance that has the same name.
            if (obj is MCementClass)
            {
                MCementClass tmp = (MCementClass)obj;
                if (!theName.Equals(tmp.theName))
                    return false;
                return true;
            }
            return false;
        }
        public override int GetHashCode()
        {
            return theName.GetHashCode();
        }

        public override string ToString()
        {
            return theName;
        }
    }
}
