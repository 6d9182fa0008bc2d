/*
 * Represents strength classes as name and strength pairs and keeps a fixed list of them.
 * MStrengthClassCol builds the list once in ascending strength, exposes it read-only and returns
 * its first, lowest entry as DefObject. Its Get looks entries up by exact name and throws
 * UnrecoverableException when none matches. MStrengthClass orders instances by strength alone
 * through CompareTo, while Equals needs both strength and name to match.
 */
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.MiscNoSer;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TELVINO.ConTeSt.Materials
{
    [CanonicalTarget("B0E382D1-8A8E-4C2A-B503-CB26421FEE6F", Scope.All)]
    public class MStrengthClass : IComparable<MStrengthClass>
    {
        /// <summary>
        /// Set once in the constructor; in every list entry it equals the second number in the
        /// name, for example 37 for "C 30/37".
        /// </summary>
        private double theStrength;
        public double Strength { get { return theStrength;} }

        private string theName;
        public string Name { get {return theName;} }

        protected MStrengthClass(CanonicalTargetAttribute ct) { }

        public MStrengthClass(String name, double strength)
        {
            theStrength = strength;
            theName = name;
        }

        // method
        // -------
        public override bool Equals(Object obj)
        {
            if (obj is MStrengthClass)
            {
                MStrengthClass c = (MStrengthClass)obj;
                if (theStrength != c.theStrength)
                    return false;
                if (!theName.Equals(c.theName))
                    return false;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Passes when fcc28 is at least Strength: for "C 30/37", 37 passes and 36.9 fails.
        /// </summary>
        public bool IsFcc28Ok(double fcc28)
        {
            return (fcc28 >= Strength);
        }
        public override int GetHashCode()
        {
            // XOR of the strength and name hashes, covering both fields that Equals compares.
            return theStrength.GetHashCode() ^ theName.GetHashCode();
        }

        public override string ToString()
        {
            return theName;
        }

        /// <summary>
        /// Compares strength only, so two instances with equal strength and different names order
        /// as equal even though Equals returns false. other must not be null, because its field is
        /// read directly.
        /// </summary>
        public int CompareTo(MStrengthClass other)
        {
            return theStrength.CompareTo(other.theStrength);
        }
    }

    // ------------------------------
    // singelton
    public static class MStrengthClassCol
    {
        private static List<MStrengthClass> theList;
        public static IReadOnlyList<MStrengthClass> List { get { return theList; } }

        /// <summary>
        /// Names are stored as plain literals, not passed through Xlator, so Get matches them
        /// exactly as written here; strengths rise with each entry.
        /// </summary>
        static MStrengthClassCol()
        {
            theList = new List<MStrengthClass>();
            theList.Add(new MStrengthClass("C 16/20" , 20));
            theList.Add(new MStrengthClass("C 20/25", 25));
            theList.Add(new MStrengthClass("C 25/30", 30));
            theList.Add(new MStrengthClass("C 28/35", 35));
            theList.Add(new MStrengthClass("C 30/37", 37));
            theList.Add(new MStrengthClass("C 32/40", 40));
            theList.Add(new MStrengthClass("C 35/45", 45));
            theList.Add(new MStrengthClass("C 40/50", 50));
            theList.Add(new MStrengthClass("C 45/55", 55));
            theList.Add(new MStrengthClass("C 50/60", 60));
            theList.Add(new MStrengthClass("C 54/65", 65));
            theList.Add(new MStrengthClass("C 55/67", 67));
            theList.Add(new MStrengthClass("C 58/70", 70));
            theList.Add(new MStrengthClass("C 60/75", 75));
            theList.Add(new MStrengthClass("C 65/80", 80));
            theList.Add(new MStrengthClass("C 70/85", 85));
            theList.Add(new MStrengthClass("C 75/90", 90));
            theList.Add(new MStrengthClass("C 80/95", 95));
            theList.Add(new MStrengthClass("C 85/100", 100));
            theList.Add(new MStrengthClass("C 90/105", 105));
            theList.Add(new MStrengthClass("C 95/110", 110));
            theList.Add(new MStrengthClass("C 100/115", 115));

        }
        public static MStrengthClass DefObject 
        {
            get { return theList[0]; }
        }

        /// <summary>
        /// Linear search with an exact, case-sensitive name match: "C 30/37" finds the strength-37
        /// entry, while "c 30/37" or null throws.
        /// </summary>
        public static MStrengthClass Get(String s)
        {
            MStrengthClass r = theList.FirstOrDefault(x => x.Name.Equals(s));
            if (r == null)
                throw new UnrecoverableException(Xlator.XI("631b17bd-059b-47c4-9619-a4a4ff178993", "Hållfasthetsklassen finns ej"));
            return r;
        }
    }

}
