/*
 * Models exposure classes as four separate kinds and combines them in MExpClassComb. The Carb,
 * Chloride and Chemical classes each store one clamped index into a static name list, and
 * CanHandle treats a higher index as covering every lower one. MExpFreezeClass instead stores four
 * independent flags, so several freeze classes can be set at once and CanHandle becomes a subset
 * test. MExpClassComb passes CanHandle only when all four parts pass, and its double constructor
 * derives every part from one value by fixed thresholds.
 */
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.MiscNoSer;
using System;
using System.Collections.Generic;
using System.Text;

namespace TELVINO.ConTeSt.Materials
{
    [CanonicalTarget("AE9CFC86-2CF9-44C1-AD84-84F3BD5B193A", Scope.All)]
    public class MExpChemicalClass
    {
        /// <summary>
        /// Highest allowed index, equal to the last position in Names.
        /// </summary>
        private const int MaxIndex = 3;

        public int Index
        {
            get { return theIndex;  }
            // Values above MaxIndex are cut to MaxIndex, so 7 becomes 3; values below zero are
            // stored unchanged.
            set { theIndex = (value < MaxIndex) ? value : MaxIndex; }
        }

        private int theIndex = 0;

        /// <summary>
        /// Filled once by the static constructor in index order, so Names[Index] is the display
        /// text for each index from 0 to MaxIndex.
        /// </summary>
        public static List<String> Names;
        static MExpChemicalClass()
        {
            Names = new List<string>();
            Names.Add(Xlator.X("X0"));
            Names.Add(Xlator.X("XA1"));
            Names.Add(Xlator.X("XA2"));
            Names.Add(Xlator.X("XA3"));
        }

        protected MExpChemicalClass(CanonicalTargetAttribute ct) { }
        
        /// <summary>
        /// Goes through the Index setter, so an out-of-range argument is clamped here as well.
        /// </summary>
        public MExpChemicalClass(int index = 0)
        {
            Index = index;
        }
        
        public MExpChemicalClass(MExpChemicalClass c)
        {
            Index = c.Index;
        }

        public override bool Equals(Object obj)
        {
            if (obj is MExpChemicalClass)
            {
                MExpChemicalClass c = (MExpChemicalClass)obj;
                if (Index != c.Index)
                    return false;
                return true;
            }
            else return false;
        }

        public override int GetHashCode()
        {
            // The index itself is the hash, which matches Equals comparing only the index.
            return Index;
        }

        public override String ToString()
        {
            return Names[theIndex];
        }

        /// <summary>
        /// True when this index is at least c's, so an object at index 2 handles c at index 0, 1 or
        /// 2 but not 3.
        /// </summary>
        public bool CanHandle(MExpChemicalClass c)
        {
            if (Index < c.Index)
                return false;
            return true;

        }
    }
    // -----------------------

    [CanonicalTarget("2641AF9C-A91E-48C0-8884-DFAC7976F846", Scope.All)]
    public class MExpFreezeClass
    {
        /// <summary>
        /// Number of flags; Names has one more entry because position 0 holds the text used when no
        /// flag is set.
        /// </summary>
        private const int MaxIndex = 4;

        public static List<String> Names;
        static MExpFreezeClass()
        {
            Names = new List<string>();
            Names.Add(Xlator.X("X0"));
            Names.Add(Xlator.X("XF1"));
            Names.Add(Xlator.X("XF2"));
            Names.Add(Xlator.X("XF3"));
            Names.Add(Xlator.X("XF4"));

        }
        /// <summary>
        /// Flag i-1 stands for Names[i]; HasClass and SetClass take the 1-based class number and
        /// shift it down by one.
        /// </summary>
        private bool[] Index = new bool[MaxIndex];

        protected MExpFreezeClass(CanonicalTargetAttribute ct) { }

        public MExpFreezeClass() {  }
        public MExpFreezeClass(MExpFreezeClass c)
        {
            for (int i = 0; i < MaxIndex; ++i)
                Index[i] = c.Index[i];
        }

        /// <summary>
        /// i must be 1 to 4, because 0 or 5 lands outside the array and throws
        /// IndexOutOfRangeException.
        /// </summary>
        public bool HasClass(int i)
        {
            return Index[i - 1];
        }

        /// <summary>
        /// v defaults to true, and passing false clears the flag, which MExpClassComb's double
        /// constructor relies on.
        /// </summary>
        public void SetClass(int i, bool v = true)
        {
            Index[i - 1] = v;
        }
        public bool HasAny()
        {
            for (int i = 0; i < MaxIndex; ++i)
                if (Index[i])
                    return true;
            return false;
        }

        public override bool Equals(Object obj)
        {
            if (obj is MExpFreezeClass)
            {
                MExpFreezeClass c = (MExpFreezeClass)obj;
                for (int i = 0; i < MaxIndex; ++i)
                    if (Index[i] != c.Index[i])
                        return false;
                return true;
            }
            else return false;
        }

        public override int GetHashCode()

        {
            // Adds the zero-based position of each set flag, so flags 2 and 3 give 1 + 2 = 3,
            // while flag 1 contributes 0.
            int c = 0;
            for (int i = 0; i < MaxIndex; ++i)
                if (Index[i])
                    c += i;
           return c;
        }

        /// <summary>
        /// With no flag set, returns Names[0]; otherwise joins the names of the set flags with ",
        /// ", so flags 1 and 3 give Names[1] then Names[3].
        /// </summary>
        public override String ToString()
        {
            if (!HasAny())
                return Names[0];
            StringBuilder s = new StringBuilder();
            for (int i = 0; i < MaxIndex; ++i)
            {
                if (Index[i])
                {
                    if (s.Length > 0)
                        s.Append(", ");
                    s.Append(Names[i + 1]);
                }
            }
            return s.ToString();
        }

        /// <summary>
        /// Every flag set in c must also be set here: an object with flags 1 and 3 handles c with
        /// only flag 3, but not c with flag 2.
        /// </summary>
        public bool CanHandle(MExpFreezeClass c)
        {
            for (int i = 0; i < MaxIndex; ++i)
                if (c.Index[i] && !Index[i])
                    return false;
            return true;

        }
    }
    // -----------------------

    [CanonicalTarget("80489B27-5103-47E7-9361-2BD6CC729AD6", Scope.All)]
    public class MExpChlorideClass
    {
        /// <summary>
        /// Same clamped-index scheme as MExpChemicalClass, with four names and a maximum index of
        /// 3.
        /// </summary>
        private const int MaxIndex = 3;

        public int Index
        {
            get { return theIndex;  }
            set { theIndex = (value < MaxIndex) ? value : MaxIndex; }
        }
        public static List<String> Names;
        private int theIndex = 0;

        static MExpChlorideClass()
        {
            Names = new List<string>();
            Names.Add(Xlator.X("X0"));
            Names.Add(Xlator.X("XS1/XD1"));
            Names.Add(Xlator.X("XS2/XD2"));
            Names.Add(Xlator.X("XS3/XD3"));
        }

        protected MExpChlorideClass(CanonicalTargetAttribute ct) { }

        public MExpChlorideClass(int index = 0)
        {
            Index = index;
        }
        public MExpChlorideClass(MExpChlorideClass c)
        {
            Index = c.Index;
        }

        public override bool Equals(Object obj)
        {
            if (obj is MExpChlorideClass)
            {
                MExpChlorideClass c = (MExpChlorideClass)obj;
                if (Index != c.Index)
                    return false;
                return true;
            }
            else return false;
        }

        public override int GetHashCode()
        {
            return Index;
        }

        public override String ToString()
        {
            return Names[theIndex];
        }

        /// <summary>
        /// True when this index is at least c's.
        /// </summary>
        public bool CanHandle(MExpChlorideClass c)
        {
            if (Index < c.Index)
                return false;
            return true;

        }

    }

    // --------------
    [CanonicalTarget("F9605252-0B20-4E45-A66F-2B3E4034861B", Scope.All)]
    public class MExpCarbClass
    {
        /// <summary>
        /// Four is the highest index here, matching the five entries of Names.
        /// </summary>
        private const int MaxIndex = 4;

        public int Index
        {
            get { return theIndex;  }
            set { theIndex = (value < MaxIndex) ? value : MaxIndex; }
        }
        public static List<String> Names;
        private int theIndex = 0;

        static MExpCarbClass()
        {
            Names = new List<string>();
            Names.Add(Xlator.X("X0"));
            Names.Add(Xlator.X("XC1"));
            Names.Add(Xlator.X("XC2"));
            Names.Add(Xlator.X("XC3"));
            Names.Add(Xlator.X("XC4"));
        }

        protected MExpCarbClass(CanonicalTargetAttribute ct) { }

        public MExpCarbClass(int index = 0)
        {
            Index = index;
        }
        public MExpCarbClass(MExpCarbClass c)
        {
            Index = c.Index;
        }

        public override bool Equals(Object obj)
        {
            if (obj is MExpCarbClass)
            {
                MExpCarbClass c = (MExpCarbClass)obj;
                if (Index != c.Index)
                    return false;
                return true;
            }
            else return false;
        }

        public override int GetHashCode()
        {
            return Index;
        }

        public override String ToString()
        {
            return Names[theIndex];
        }

        public bool CanHandle(MExpCarbClass c)
        {
            if (Index < c.Index)
                return false;
            return true;

        }
    }

    // ---------------------------------------------------

    [CanonicalTarget("300082C7-AAB0-4FA3-A752-7E8E1875FB7B", Scope.All)]
    public class MExpClassComb
    {
        /// <summary>
        /// The setters are private, so after construction a part can change only through its own
        /// members, such as Index or SetClass.
        /// </summary>
        public MExpCarbClass Carb { get; private set;}
        public MExpChlorideClass Chloride { get; private set; }
        public MExpFreezeClass Freeze { get; private set; }
        public MExpChemicalClass Chemical { get; private set; }

        protected MExpClassComb(CanonicalTargetAttribute ct) { }
        public MExpClassComb()
        {
            Carb = new MExpCarbClass(0);
            Chloride = new MExpChlorideClass(0);
            Freeze = new MExpFreezeClass();
            Chemical = new MExpChemicalClass(0);
        }
        /// <summary>
        /// Builds new part objects through their copy constructors, so later changes to the copy do
        /// not reach c.
        /// </summary>
        public MExpClassComb(MExpClassComb c)
        {
            Carb = new MExpCarbClass(c.Carb);
            Chloride = new MExpChlorideClass(c.Chloride);
            Freeze = new MExpFreezeClass(c.Freeze);
            Chemical = new MExpChemicalClass(c.Chemical);
        }
        /// <summary>
        /// Each part takes the first band, from the lowest threshold up, that the value falls into.
        /// For 0.5: Carb gets 4, Chloride gets 0 because 0.5 exceeds 0.45, and Chemical gets 1.
        /// Freeze flags 1 and 3 are set, since 0.5 is at most 0.60 and 0.55, while flags 2 and 4
        /// are cleared. Carb index 3 is never produced by this constructor.
        /// </summary>
        public MExpClassComb(double vct)
        {
            Carb = new MExpCarbClass(0);
            if (vct <= 0.55)
                Carb.Index = 4;
            else if (vct <= 0.6)
                Carb.Index = 2;
            else if (vct <= 0.9)
                Carb.Index = 1;
            else
                Carb.Index = 0;
            Chloride = new MExpChlorideClass(0);
            if (vct <= 0.40)
                Chloride.Index = 3;
            else if (vct <= 0.45)
                Chloride.Index = 2;
            else
                Chloride.Index = 0;
            Chemical = new MExpChemicalClass(0);
            if (vct <= 0.4)
                Chemical.Index = 3;
            else if (vct <= 0.45)
                Chemical.Index = 2;
            else if (vct <= 0.5)
                Chemical.Index = 1;
            else
                Chemical.Index = 0;
            Freeze = new MExpFreezeClass();
            Freeze.SetClass(1, vct <= 0.60);
            Freeze.SetClass(2, vct <= 0.45);
            Freeze.SetClass(3, vct <= 0.55);
            Freeze.SetClass(4, vct <= 0.45);
        }

        public override bool Equals(Object obj)
        {
            if (obj is MExpClassComb)
            {
                MExpClassComb c = (MExpClassComb)obj;
                if (!Carb.Equals(c.Carb))
                    return false;
                if (!Chloride.Equals(c.Chloride))
                    return false;
                if (!Freeze.Equals(c.Freeze))
                    return false;
                if (!Chemical.Equals(c.Chemical))
                    return false;
                return true;
            }
            else return false;
        }

        public override int GetHashCode()
        {
            // Sum of the four part hashes, so equal combinations give equal sums because each
            // part's hash follows its own Equals.
            return Carb.GetHashCode() + Chloride.GetHashCode() + Freeze.GetHashCode() + Chemical.GetHashCode();
        }

        public override String ToString()
        {
            // When every part is at its lowest, returns Carb's Names[0] text once rather than
            // repeating it for each part.
            if (Carb.Index == 0 && Chloride.Index == 0 && !Freeze.HasAny() && Chemical.Index == 0)
                return Carb.ToString();
            // Otherwise lists only the parts above their lowest, in the order Carb, Chloride,
            // Freeze, Chemical, separated by ", ". The 0.5 example above yields Carb index 4,
            // freeze flags 1 and 3, then Chemical index 1.
            StringBuilder s = new StringBuilder();
            if (Carb.Index > 0)
            {
                if (s.Length > 0)
                    s.Append(", ");
                s.Append(Carb.ToString());
            }
            if (Chloride.Index > 0)
            {
                if (s.Length > 0)
                    s.Append(", ");
                s.Append(Chloride.ToString());
            }
            if (Freeze.HasAny())
            {
                if (s.Length > 0)
                    s.Append(", ");
                s.Append(Freeze.ToString());
            }
            if (Chemical.Index > 0)
            {
                if (s.Length > 0)
                    s.Append(", ");
                s.Append(Chemical.ToString());
            }
            return s.ToString();
        }

        /// <summary>
        /// Stops at the first part whose CanHandle fails, so the result is true only when all four
        /// parts of c are covered.
        /// </summary>
        public bool CanHandle(MExpClassComb c)
        {
            if (!Carb.CanHandle(c.Carb))
                return false;
            if (!Chloride.CanHandle(c.Chloride))
                return false;
            if (!Freeze.CanHandle(c.Freeze))
                return false;
            if (!Chemical.CanHandle(c.Chemical))
                return false;
            return true;
        }
    }

}
