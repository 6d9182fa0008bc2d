/*
 * Hands out increasing numbers per name class, starting at 1, from one dictionary of last-used
 * counts. GetNextName and GetNextNumber advance the same counter, so "A1" from GetNextName("A") is
 * followed by 2 from GetNextNumber("A"). Start resets a class so that its next number is 1 again.
 */
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Misc
{
    [CanonicalTarget("0E053C01-3CFB-4D04-9259-F887F1C42BC6")]
    public class NumberedNameFactory
    {
        Dictionary<string, int> theCounts = new Dictionary<string, int>();

        protected NumberedNameFactory(CanonicalTargetAttribute ct) { }
        public NumberedNameFactory()
        { }

        public string GetNextName(string nameclass)
        {
            int last = 0;
            try
            {
                // An unknown class throws KeyNotFoundException here, which is caught so counting
                // starts from 0. A null nameclass throws ArgumentNullException instead, which is
                // not caught.
                last = theCounts[nameclass];
            }
            catch (KeyNotFoundException)
            { }
            last++;
            theCounts[nameclass] = last;
            return nameclass + last.ToString();
        }

        public int GetNextNumber(string nameclass)
        {
            int last = 0;
            try
            {
                last = theCounts[nameclass];
            }
            catch (KeyNotFoundException)
            { }
            last++;
            theCounts[nameclass] = last;
            return last;
        }

        /// <summary>
        /// Start not (!) from the defaultaform
        /// </summary>
        /// <param name="nameclass"></param>
        public void Start(string nameclass)
        {
            theCounts.Remove(nameclass);
            theCounts.Add(nameclass, 0);
        }

    }
}
