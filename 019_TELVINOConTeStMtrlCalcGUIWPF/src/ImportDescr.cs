/*
 * Describes a named import slot and how many items it accepts. Equality and hashing use only the
 * name, so two descriptors with the same name but different rules count as duplicates in sets and
 * dictionaries.
 */
using System;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF
{
    public class ImportDescr
    {
        public enum IDType { One, Many, Limited, ExactNumber, OneOrMore };

        public string Name { get; private set; }
        public IDType ImportType { get; private set; }
        public int Count { get; private set; }

        public ImportDescr(string name, IDType it, int count = 1)
        {
            Name = name;
            ImportType = it;
            Count = count;
        }

        /// <summary>
        /// Count matters only for ExactNumber and Limited. Limited also accepts zero: with Count 3,
        /// the values 0 to 3 pass and 4 fails.
        /// </summary>
        public bool IsNumberOk(int c)
        {
            switch (ImportType)
            {
                case IDType.ExactNumber:
                    return c == Count;
                case IDType.Limited:
                    return c <= Count;
                case IDType.Many:
                    return true;
                case IDType.One:
                    return c == 1;
                case IDType.OneOrMore:
                    return c >= 1;
                default:
                    return false;
            }
        }

        public override bool Equals(object obj)
        {
            return obj is ImportDescr && string.Equals(this.Name, ((ImportDescr)obj).Name);
        }

        public override int GetHashCode()
        {
            return this.Name.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
