/*
 * Represents a labelled event on a time axis, in one of three kinds: occurred at a time, not
 * occurred, or a warning. The constructor that is used fixes the kind. Coord doubles as a sort
 * key: occurred events keep their time, not-occurred ones get -1 and warnings get -2. While Coord
 * is not reassigned, sorting puts warnings first, then not-occurred entries, then entries by time.
 * IsRed and ToString branch on the kind together with PositiveWhenOcurred, which decides whether
 * occurring or not occurring is flagged red.
 */
using System;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.Results
{
    /// <summary>
    /// Description of RSDoubleBasedString.
    /// </summary>
    [CanonicalTarget("CA6044C0-ED84-4303-8DA2-04195DF0B0CA", Scope.NormalStruct)]
    public class RSDoubleBasedString : IComparable<RSDoubleBasedString>
    {
        #region Constructors

        /// <summary>
        /// Constructor used for serialization.
        /// </summary>
        protected RSDoubleBasedString(CanonicalTargetAttribute ct)
        {
            PositiveWhenOcurred = true;

            SourceComp = RSSourceCompTypeEnum.Heat;
        }

        public RSDoubleBasedString(double t, string str, RSSourceCompTypeEnum sourcecomp, bool positivewhenocurred)
        {
            // A negative time means the event never happened, and its coordinate is pinned to -1.
            // For example, t = -5 and t = -0.1 both become -1 and sort together, before any time
            // of 0 or more.
            if (t >= 0)
            {
                stringType = TypeEnum.TimeBased;
                theCoord = t;
            }
            else
            {
                stringType = TypeEnum.NotOccurred;
                theCoord = -1;
            }

            PositiveWhenOcurred = positivewhenocurred;

            theText = str;
            SourceComp = sourcecomp;
        }

        /// <summary>
        /// Same rule as the previous constructor, with the label, source and flag taken from the
        /// spec.
        /// </summary>
        public RSDoubleBasedString(double t, RSDoubleBasedStringSpec spec)
        {
            if (t >= 0)
            {
                stringType = TypeEnum.TimeBased;
                theCoord = t;
            }
            else
            {
                stringType = TypeEnum.NotOccurred;
                theCoord = -1;
            }

            PositiveWhenOcurred = spec.PositiveWhenOcurred;
            theText = spec.Text;
            SourceComp = spec.SourceComp;
        }

        public RSDoubleBasedString(string str, RSSourceCompTypeEnum sourcecomp)
        {
            // Warnings carry no time, and -2 sorts them ahead of not-occurred entries at -1.
            stringType = TypeEnum.Warning;
            theCoord = -2;

            theText = str;
            SourceComp = sourcecomp;
        }

        #endregion


        #region Properties

        public RSSourceCompTypeEnum SourceComp { get; private set; }

        [CanonicalTarget("ABD1FEFC-4314-45C9-8DA7-1ADDCD46B6F8", Scope.NormalStruct)]
        public enum TypeEnum
        {
            TimeBased,
            NotOccurred,
            Warning
        }

        private TypeEnum stringType;
        public TypeEnum StringType
        {
            get { return stringType; }
        }


        private bool PositiveWhenOcurred;
        /// <summary>
        /// Red for any warning, for an occurrence when PositiveWhenOcurred is false, and for a
        /// non-occurrence when it is true. For example, a not-occurred entry with the flag set to
        /// true is red.
        /// </summary>
        public bool IsRed
        {
            get
            {
                if (stringType == TypeEnum.Warning)
                    return true;
                if (stringType == TypeEnum.TimeBased && !PositiveWhenOcurred)
                    return true;
                if (stringType == TypeEnum.NotOccurred && PositiveWhenOcurred)
                    return true;

                return false;
            }
        }

        private double theCoord;
        public double Coord
        {
            get { return theCoord; }
            set { theCoord = value; }
        }

        private string theText;
        public string Text
        {
            get { return theText; }
            set { theText = value; }
        }

        #endregion
        #region IComparable<RSDoubleBasedString> Members

        /// <summary>
        /// Orders by coordinate alone and ignores text and source, so two entries at the same time
        /// compare as equal.
        /// </summary>
        public int CompareTo(RSDoubleBasedString other)
        {
            return theCoord.CompareTo(other.theCoord);
        }

        public override string ToString()
        {
            switch (stringType)
            {
                case TypeEnum.TimeBased:
                    // The coordinate is passed as the last of four arguments to RRTimeGO, and that
                    // object's string form comes before the text.
                    return string.Format(VariableHandler.NFI, Xlator.XI("4ad0f4a9-851c-4aa9-a63a-b089d70d2490", "{0} {1}"),
                        new RRTimeGO(0, 0, 0, theCoord).ToString(), theText);
                case TypeEnum.NotOccurred:
                    if (PositiveWhenOcurred)
                        return string.Format(Xlator.XI("c212afaf-525c-4988-9397-37ce0aff9f58", "Ej inträffat krav: {0}"), theText);
                    else
                        return string.Format(Xlator.XI("c212afaf-525c-4988-9397-37ce0aff9f58", "Ej brutet krav: {0}"), theText);
                case TypeEnum.Warning:
                    return theText;
                default:
                    return "";
            }

        }

        /// <summary>
        /// Not real time.
        /// </summary>
        /// <returns></returns>
        public string GetString()
        {
            return ToString();
        }

        /// <summary>
        /// Converts time based data to real time.
        /// </summary>
        /// <param name="offset"></param>
        /// <returns></returns>
        public string GetString(DateTime offset)
        {
            // Only time-based entries are converted through ChangeToReal; every other kind falls
            // back to ToString.
            if (stringType == TypeEnum.TimeBased)
            {
                return string.Format(VariableHandler.NFI, "{0} {1}",
                        new RRTimeGO(0, 0, 0, theCoord).ChangeToReal().ToString(), theText);
            }
            else
            {
                return ToString();
            }
        }

        #endregion
    }
}
