/*
 * Defines the binder, MBoundClass, binder-combination and consistence-class value types, plus
 * static collections that hold a fixed set of instances for the last three. Each collection builds
 * its list once in a static constructor, exposes it read-only and offers its first entry as
 * DefObject. The binder-combination and consistence collections also find an entry by exact name
 * or throw UnrecoverableException. MBinderClass holds both a cement class and a binder
 * combination, each seeded from its collection's default, and BinderType decides which of the two
 * counts in Equals and ToString.
 */
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.MiscNoSer;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TELVINO.ConTeSt.Materials
{

    [CanonicalTarget("13F87F7D-69CA-4982-A6FF-EB165067A536", Scope.All)]
    public class MBinderClass
    {

        [CanonicalTarget("86083A29-BCD9-4C15-AEA1-9F51689B12DB", Scope.All)]
        public enum MBinderTypeEnum { Cement, CementPlus, BinderCombination }

        /// <summary>
        /// Selects which of CemClass and BinderCombinationClass is meaningful; the other member
        /// keeps whatever it held, which for a new object is its collection's DefObject.
        /// </summary>
        public MBinderTypeEnum BinderType { get; set; }
        /// <summary>
        /// Both members start at their collection's first entry, so each holds that collection's
        /// DefObject unless a constructor or caller replaces it; the constructors below overwrite
        /// only the member that matches BinderType.
        /// </summary>
        public MCementClass CemClass { get; set; } = MCementClassCol.DefObject;
        public MBinderCombinationClass BinderCombinationClass { get; set; } = MBinderCombinationClassCol.DefObject;

        /// <summary>
        /// The body is empty, but the property initializers still run, so an instance made this way
        /// starts with both default members and BinderType Cement, the enum's zero value.
        /// </summary>
        protected MBinderClass(CanonicalTargetAttribute ct) { }

        public MBinderClass() { }
        /// <summary>
        /// plus picks CementPlus instead of Cement; BinderCombinationClass keeps its default, which
        /// Equals and ToString then ignore.
        /// </summary>
        public MBinderClass(MCementClass cc , bool plus = false)
        {
            CemClass = cc;
            BinderType = plus ? MBinderTypeEnum.CementPlus : MBinderTypeEnum.Cement;
        }
        public MBinderClass(MBinderCombinationClass bc)
        {
            BinderCombinationClass = bc;
            BinderType = MBinderTypeEnum.BinderCombination;
        }
        /// <summary>
        /// Assigns all three property values from bc, including the member that BinderType makes
        /// irrelevant, without constructing new member objects.
        /// </summary>
        public MBinderClass(MBinderClass bc)
        {
            CemClass = bc.CemClass;
            BinderCombinationClass = bc.BinderCombinationClass;
            BinderType = bc.BinderType;
        }

        // method
        // -------
        public override bool Equals(Object obj)
        {
            if (obj is MBinderClass)
            {
                MBinderClass c = (MBinderClass)obj;
                // Different binder types are never equal, even when both members match.
                if (this.BinderType != c.BinderType)
                    return false;
                // Only the member selected by BinderType is compared, so two CementPlus binders
                // with the same CemClass are equal whatever their BinderCombinationClass holds.
                switch (BinderType)
                {
                    case MBinderTypeEnum.Cement:
                    case MBinderTypeEnum.CementPlus:
                        if (!CemClass.Equals(c.CemClass))
                            return false;
                        break;
                    case MBinderTypeEnum.BinderCombination:
                        if (!BinderCombinationClass.Equals(c.BinderCombinationClass))
                            return false;
                        break;
                    // Reached only for a BinderType value outside the three named members.
                    default:
                        return false;
                }
                return true;
            }
            else
                return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override String ToString()
        {
            switch (this.BinderType)
            {
                case MBinderTypeEnum.Cement:
                    return this.CemClass.ToString();
                case MBinderTypeEnum.CementPlus:
                    // CementPlus shows the cement class text, a space, then the Xlator.X result
                    // for " + k".
                    return this.CemClass.ToString() + " " + Xlator.X(" + k");
                case MBinderTypeEnum.BinderCombination:
                    return this.BinderCombinationClass.ToString();
                default:    // never use
                    return ""; 
            }
        }
    }

    // ---------------------------------------------------

    [CanonicalTarget("ECDAAACC-758D-4575-B3A2-B5288B271E49", Scope.All)]
    public class MBoundClass
    {
        // hardening class
        [CanonicalTarget("DF326DEC-64B2-486B-AB49-678BFBFDCA72", Scope.All)]
        public enum BdClassType { BcClass1 = 1, BdClass2, BdClass3, BdClass4 }
        
        /// <summary>
        /// Starts at 0, which is not a named member because the enum begins at 1; the public
        /// constructor overwrites it, and only the protected one leaves it at 0.
        /// </summary>
        private BdClassType theBdClass = 0;
        /// <summary>
        /// Read-only; the value is fixed at construction.
        /// </summary>
        public BdClassType BdClass { get { return theBdClass; } }

        protected MBoundClass(CanonicalTargetAttribute ct) { }

        public MBoundClass(BdClassType type)
        {
            theBdClass = type;
        }

        // method
        // -------
        public override bool Equals(Object obj)
        {
            if (obj is MBoundClass)
            {
                MBoundClass c = (MBoundClass)obj;
                // Equality rests on the enum value alone, matching GetHashCode below.
                if (this.theBdClass != c.theBdClass)
                    return false;
                return true;
            }
            else return false;
        }

        public override int GetHashCode()
        {
            return theBdClass.GetHashCode();
        }

        public override String ToString()
        {
            // The integer value of the enum fills the {0} placeholder of the string returned by
            // Xlator.XI, so BdClass3 supplies 3.
            return String.Format(Xlator.XI("55dd1a2d-60f5-4997-a073-4e0076b8b2aa" , "Härdningsklass {0}"), (int)theBdClass);
        }
    }

    public static class MBoundClassCol
    {
        private static List<MBoundClass> theList;
        public static IReadOnlyList<MBoundClass> List { get { return theList; } }

        /// <summary>
        /// Adds one instance per enum member in ascending order, so List[0] holds BcClass1.
        /// </summary>
        static MBoundClassCol()
        {
            theList = new List<MBoundClass>();
            theList.Add(new MBoundClass(MBoundClass.BdClassType.BcClass1));
            theList.Add(new MBoundClass(MBoundClass.BdClassType.BdClass2));
            theList.Add(new MBoundClass(MBoundClass.BdClassType.BdClass3));
            theList.Add(new MBoundClass(MBoundClass.BdClassType.BdClass4));
        }
        /// <summary>
        /// Always the BcClass1 entry, because the static constructor adds it first.
        /// </summary>
        public static MBoundClass DefObject { get { return theList[0]; } }
    }

    // ---------------------------------------------------

    [CanonicalTarget("05879281-F627-42CD-92D3-037C126A0F9B", Scope.All)]
    public class MBinderCombinationClass
    {

        private string theName;
        public string Name { get { return theName;} }

        protected MBinderCombinationClass(CanonicalTargetAttribute ct) { }

        /// <summary>
        /// The name is fixed at construction; Equals, GetHashCode and ToString all rest on it.
        /// </summary>
        public MBinderCombinationClass(string name)
        {
            theName = name;
        }

        // method
        // -------
        public override bool Equals(Object obj)
        {
            if (obj is MBinderCombinationClass)
            {
                MBinderCombinationClass c = (MBinderCombinationClass)obj;
                // string.Equals here is ordinal and case-sensitive.
                if (!theName.Equals(c.theName))
                    return false;
                return true;
            }
            else return false;
        }

        public override int GetHashCode()
        {
            return theName.GetHashCode();
        }

        public override String ToString()
        {
            return theName;
        }
    }

    public static class MBinderCombinationClassCol
    {
        private static List<MBinderCombinationClass> theList;
        public static IReadOnlyList<MBinderCombinationClass> List { get { return theList; } }

        /// <summary>
        /// Each name passes through Xlator.X before it is stored, so Name holds the returned text
        /// and Get must be called with that same text.
        /// </summary>
        static MBinderCombinationClassCol()
        {
            theList = new List<MBinderCombinationClass>();
            theList.Add(new MBinderCombinationClass(Xlator.X("BK II/B-M")));
            theList.Add(new MBinderCombinationClass(Xlator.X("BK II/A-S")));
            theList.Add(new MBinderCombinationClass(Xlator.X("BK II/B-S")));
            theList.Add(new MBinderCombinationClass(Xlator.X("BK II/A-V")));
            theList.Add(new MBinderCombinationClass(Xlator.X("BK II/B-V")));
            theList.Add(new MBinderCombinationClass(Xlator.X("BK III/A")));
            theList.Add(new MBinderCombinationClass(Xlator.X("BK III/B")));
            theList.Add(new MBinderCombinationClass(Xlator.X("BK III/C")));
        }
        public static MBinderCombinationClass DefObject
        {
            get { return theList[0]; }
        }
        
        /// <summary>
        /// Searches the list in order for an exact, case-sensitive Name match; a null or unknown s
        /// matches nothing and raises UnrecoverableException instead of returning null.
        /// </summary>
        public static MBinderCombinationClass Get(String s)
        {
            MBinderCombinationClass r = theList.FirstOrDefault(x => x.Name.Equals(s));
            if (r == null)
                throw new UnrecoverableException(Xlator.X("Bindemedelskombinationen finns ej"));
            return r;
        }
    }

    /// <summary>
    /// Follows the same pattern as MBinderCombinationClassCol: eight names, each built through
    /// Xlator.X, with the first as the default.
    /// </summary>
    public static class MConsistenceClassCol
    {
        private static List<MConsistenceClass> theList;
        public static IReadOnlyList<MConsistenceClass> List { get { return theList; } }

        static MConsistenceClassCol()
        {
            theList = new List<MConsistenceClass>();
            theList.Add(new MConsistenceClass(Xlator.X("S1")));
            theList.Add(new MConsistenceClass(Xlator.X("S2")));
            theList.Add(new MConsistenceClass(Xlator.X("S3")));
            theList.Add(new MConsistenceClass(Xlator.X("S4")));
            theList.Add(new MConsistenceClass(Xlator.X("S5")));
            theList.Add(new MConsistenceClass(Xlator.X("SF1")));
            theList.Add(new MConsistenceClass(Xlator.X("SF2")));
            theList.Add(new MConsistenceClass(Xlator.X("SF3")));
        }
        public static MConsistenceClass DefObject
        {
            get { return theList[0]; }
        }
 
        /// <summary>
        /// Exact-name lookup like MBinderCombinationClassCol.Get, throwing when no name matches.
        /// </summary>
        public static MConsistenceClass Get(String s)
        {
            MConsistenceClass r = theList.FirstOrDefault(x => x.Name.Equals(s));
            if (r == null)
                throw new UnrecoverableException(Xlator.X("Konsistensklassen finns ej"));
            return r;
        }
    }


    /// <summary>
    /// A name-only value like MBinderCombinationClass; equality and hash both rest on the stored
    /// name.
    /// </summary>
    [CanonicalTarget("BC2698A6-A5FA-4DA4-A011-CE81F6893D3B", Scope.All)]
    public class MConsistenceClass
    {
        private string theName;
        public string Name { get { return theName;} }

        protected MConsistenceClass(CanonicalTargetAttribute ct) { }

        public MConsistenceClass(string name)
        {
            theName = name;
        }

        // method
        // -------
        public override bool Equals(Object obj)
        {
            if (obj is MConsistenceClass)
            {
                MConsistenceClass c = (MConsistenceClass)obj;
                if (!theName.Equals(c.theName))
                    return false;
                return true;
            }
            else return false;
        }

        public override int GetHashCode()
        {
            return theName.GetHashCode();
        }

        public override String ToString()
        {
            return theName;
        }
    }

}
