using System;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Misc
{

    /// <summary>
    /// Reads tokens one after another from a single string; every Get call moves Curpos past what
    /// it consumed, so the order of the calls must match the order of the fields in the input.
    /// </summary>
    public class ParseStringInput
    {
        //+===================================================
        //| Fields
        //+===================================================

        private string Input;
        private int Curpos;

        //+===================================================
        //| Properties
        //+===================================================

        public char[] Delimiter { get; set; } = new char[] { ';', ',', ':' };

        //+===================================================
        //| Constructor
        //+===================================================

        public ParseStringInput(string input)
        {
            Input = input;
            Curpos = 0;
        }

        //+===================================================
        //| Public interface
        //+===================================================

        public int GetInt()
        {
            // Tokens are split on whitespace only; Delimiter is not consulted here, so "1;2" comes
            // back as a single word.
            return VariableHandler.ParseInt(GetWord());
        }

        public long GetLong()
        {
            return VariableHandler.ParseLong(GetWord());
        }

        public System.DateTime GetDateTime()
        {
            string d = GetWord();
            // A date and a time are two separate whitespace-separated words that get joined with
            // one space before parsing.
            string t = GetWord();

            return VariableHandler.ParseDateTime(d + " " + t);
        }

        public System.DateTime GetDate()
        {
            return VariableHandler.ParseDateTime(GetWord());
        }

        public double GetDouble(bool returnnanifinvalid = false)
        {
            string ds = GetWord();
            double num = Double.NaN;

            try
            {
                num = VariableHandler.ParseDouble(ds);
            }
            catch (Exception e)
            {
                // When returnnanifinvalid is true a parse failure yields NaN, but a missing word
                // still throws from GetWord.
                if (!returnnanifinvalid)
                    throw e;
            }
            return num;
        }

        public string GetWord()
        {
            // Throws at end of text, so every getter that calls this fails on empty or exhausted
            // input.
            SkipWhiteSpaces();

            int startpos = Curpos;

            while (Curpos < Input.Length && !IsCurCharWhiteSpace)
            {
                Curpos++;
            }

            if (startpos == Curpos)
            {
                //| No word found    
                throw new RecoverableException(Xlator.XI("5d421d4e-0bbc-41a9-82e3-579f603bd37c", "Oväntat slut på textsträngen"));
            }

            return Input.Substring(startpos, Curpos - startpos);
        }

        public string GetDoubleQuotedText()
        {
            SkipWhiteSpaces();

            //| Must have a double quote

            if (!IsCurCharDoubleQuote)
                throw new RecoverableException(Xlator.XI("6caba2c6-5655-4a5a-9508-fa0fd159a409", "Felaktigt format på textsträngen"));

            // Step past the opening quote. An empty pair "" is rejected below as if no text were
            // found.
            Curpos++;

            int startpos = Curpos;

            // If the closing quote is missing, the text runs to the end of the input.
            while (Curpos < Input.Length && !IsCurCharDoubleQuote)
            {
                Curpos++;
            }

            if (startpos == Curpos)
            {
                //| No word found    
                throw new RecoverableException(Xlator.XI("2b58982d-e417-40f1-8667-9facf271b5c4", "Oväntat slut på textsträngen"));
            }

            string result = Input.Substring(startpos, Curpos - startpos);

            Curpos++; // skip double quote

            return result;
        }

        //+===================================================
        //| Reads the text up to the next tab or end-of-line,
        //| e.g. a heading that must not contain tab or
        //| end-of-line
        //+===================================================
        public string GetTextBeforeTabEOL()
        {
            // Whitespace and comments are not skipped first, so leading blanks stay part of the
            // text until the Trim below.
            int startpos = Curpos;

            while (Curpos < Input.Length && !IsCurCharTabEOL)
            {
                Curpos++;
            }

            if (startpos == Curpos)
            {
                throw new RecoverableException(Xlator.X("Oväntat slut på textsträngen"));
            }

            string result = Input.Substring(startpos, Curpos - startpos);

            // Consumes only one character, so on "\r\n" the '\n' is left for the next read.
            Curpos++; // Skip tab or eol

            return result.Trim();
        }

        //+===================================================
        //| Private helpers
        //+===================================================

        private bool EOT { get { return Curpos >= Input.Length; } }
        private char CurChar { get { return Input[Curpos]; } }
        private bool IsCurCharWhiteSpace { get { return Char.IsWhiteSpace(Input[Curpos]); } }
        private bool IsCurCharDoubleQuote { get { return Object.Equals('"', Input[Curpos]); } }
        private bool IsCurCharSingleQuote { get { return Object.Equals('\'', Input[Curpos]); } }
        private bool IsCurCharEOL { get { return Object.Equals('\r', Input[Curpos]) || Object.Equals('\n', Input[Curpos]); } }
        private bool IsCurCharWhiteSpaceEOL { get { return IsCurCharEOL || IsCurCharWhiteSpace; } }
        private bool IsCurCharWhiteSpaceEOLDelimiter { get { return IsCurCharEOL || IsCurCharWhiteSpace || IsCurCharDelimiter; } }

        private bool IsCurCharComment
        {
            get
            {
                // Needs two characters left, so a lone '/' as the last character is not treated as
                // a comment.
                if (Curpos >= (Input.Length - 1)) return false;
                return Object.Equals('/', Input[Curpos]) && Object.Equals('/', Input[Curpos + 1]);
            }
        }
        private bool IsCurCharDelimiter
        {
            get
            {
                if (Delimiter is null) return false;
                foreach (var c in Delimiter)
                {
                    if (Object.Equals(c, Input[Curpos])) return true;
                }

                return false;
            }
        }

        private bool IsCurCharTabEOL { get { return IsCurCharEOL || Object.Equals('\t', Input[Curpos]); } }

        /// <summary>
        /// '-' and '*' also count as numeric here, presumably for signs and wildcards.
        /// </summary>
        private bool IsCurCharNum { get { return (Char.IsDigit(Input[Curpos]) ||
                                                 Object.Equals(Input[Curpos], '-') ||
                                                 Object.Equals(Input[Curpos], '*')); } }

        private string RemainingInput { get { return Input.Substring(Curpos); } }


        /// <summary>
        /// Skips whitespace, line ends and whole "//" comment lines, then requires at least one
        /// character to remain, so callers can index Input[Curpos] directly.
        /// </summary>
        private void SkipWhiteSpaces()
        {
            while (Curpos < Input.Length && IsCurCharWhiteSpaceEOL)
                Curpos++;

            // Skip comment

            while (IsCurCharComment)
            {
                Curpos += 2;

                // Skip remainder of the comment line

                while (Curpos < Input.Length && !IsCurCharEOL)
                    Curpos++;

                // Skip white spaces and eol

                while (Curpos < Input.Length && IsCurCharWhiteSpaceEOL)
                    Curpos++;
            }

            //| Must be at least one char left

            if (EOT)
            {
                throw new RecoverableException(Xlator.XI("60df3cd4-3b8d-48f0-94f6-da1f1b23bf7b", "Oväntat slut på textsträngen"));
            }
        }
    }
}
