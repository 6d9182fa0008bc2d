/*
 * Holds a numbered name fixed at construction and an optional name set later. Name and ToString
 * use the set name when it is neither null nor empty, and otherwise fall back to the numbered one.
 * The constructor taking a CanonicalTargetAttribute leaves both fields null, so Name is then null.
 */
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Misc
{
    [CanonicalTarget("610AEDB9-FF29-4C3D-913B-DCA4CA0FA286")]
    public class NGName
    {
        string numberedName;
        public string NumberedName
        {
            get { return numberedName; }
        }
        string givenName;
        public string GivenName
        {
            get { return givenName; }
            set { givenName = value; }
        }


        public string Name
        {
            get
            {
                if (givenName != null && givenName != "") return givenName;
                return numberedName;
            }
        }
        protected NGName(CanonicalTargetAttribute ct) { }


        public NGName(string s)
        {
            numberedName = s;
            givenName = "";
        }

        public override string ToString()
        {
            return Name;
        }

    }
}
