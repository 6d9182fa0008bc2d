/*
 * Reads values one by one from a single string by moving a cursor forward that never moves back.
 * Word reads skip whitespace, line breaks and whole-line // comments, take the next
 * whitespace-delimited word and convert it through VariableHandler, so calls must come in the
 * order the text holds its fields. Running out of text throws RecoverableException.
 * GetDoubleQuotedText and GetTextBeforeTabEOL read quoted text or text ending at a tab or line
 * break instead of single words.
 */
using System;


namespace TELVINO.ConTeSt.MiscNoSer
{
    public class ParseStringInput
    {
        //Sträng vi ska läsa från
        private string Input;
        /// <summary>
        /// Index of the next unread character. Consuming a terminator at the very end can push it
        /// to Input.Length + 1, which the Curpos &lt; Input.Length checks and EOT still treat as
        /// exhausted.
        /// </summary>
        private int Curpos;
        /// <summary>
        /// Extra separator characters matched by IsCurCharDelimiter, and null makes that check
        /// return false. Word reading itself stops only at whitespace.
        /// </summary>
        public char[] Delimiter { get; set; } = new char[] { ';', ',', ':' };

        public ParseStringInput(string input)
        {
            Input = input;
            Curpos = 0;
        }

        public int GetInt()
        {
            return VariableHandler.ParseInt(this.GetWord());
        }

        public long GetLong()
        {
            return VariableHandler.ParseLong(this.GetWord());
        }

        /// <summary>
        /// Takes a date word and a time word and joins them with one space before parsing, so a
        /// date and a time written as two separate tokens become one value.
        /// </summary>
        public DateTime GetDateTime()
        {
            string d = GetWord();
            string t = GetWord();
            return VariableHandler.ParseDateTime(d + " " + t);
        }

        /// <summary>
        /// With returnnanifinvalid set, a word that ParseDouble rejects yields NaN. Running out of
        /// text still throws, because GetWord is called before the try block.
        /// </summary>
        public Double GetDouble(bool returnnanifinvalid = false)
        {
            string s = GetWord();
            Double ret = Double.NaN;
            try
            {
                ret = VariableHandler.ParseDouble(s);
            }
            catch (Exception e)
            {
                if (!returnnanifinvalid) { throw e; }
            }
            return ret;
        }


        /// <summary>
        /// A word ends only at whitespace, so "a;b" comes back whole, and a "//" inside a word is
        /// kept. From "12 // note\n 34" the first call returns "12" and the next skips the comment
        /// and returns "34".
        /// </summary>
        public string GetWord()
        {
            SkipWhiteSpaces();

            int start = Curpos;
            while ((Curpos < Input.Length) && (!IsCurCharWhiteSpace))
            {
                Curpos++;
            }
            if (start == Curpos) { throw new RecoverableException(Xlator.XI("5d421d4e-0bbc-41a9-82e3-579f603bd37c", "Oväntat slut på textsträngen")); }
            return Input.Substring(start, Curpos - start);

        }

        /// <summary>
        /// The next non-blank character must be a double quote. It returns the text up to the next
        /// quote, with no escape handling, then steps past the closing quote. An empty pair of
        /// quotes throws.
        /// </summary>
        public string GetDoubleQuotedText()
        {
            SkipWhiteSpaces();
            if (!IsCurCharDoubleQuote) { throw new RecoverableException(Xlator.XI("6caba2c6-5655-4a5a-9508-fa0fd159a409", "Felaktigt format på textsträngen")); }
            Curpos++;

            int start = Curpos;

            while ((Curpos < Input.Length) && (!IsCurCharDoubleQuote))
            {
                Curpos++;
            }
            if (start == Curpos) { throw new RecoverableException(Xlator.XI("2b58982d-e417-40f1-8667-9facf271b5c4", "Oväntat slut på textsträngen")); }

            string ret = Input.Substring(start, Curpos - start);
            Curpos++;
            return ret;
        }



        /// <summary>
        /// Unlike the word readers, this skips no leading blanks or comments. It reads to the next
        /// tab, CR or LF, consumes that one terminator and returns the trimmed text: from "  name
        /// \tvalue" it returns "name" and leaves the cursor at "value". With CRLF only the CR is
        /// consumed, and starting on a terminator throws.
        /// </summary>
        public string GetTextBeforeTabEOL()
        {
            int start = Curpos;
            while ((Curpos < Input.Length) && (!IsCurCharTabEOL))
            {
                Curpos++;
            }
            if (start == Curpos) { throw new RecoverableException(Xlator.X("Oväntat slut på textsträngen")); }
            string ret = Input.Substring(start, Curpos - start);
            Curpos++;
            return ret.Trim();
        }


        private bool EOT
        {
            get
            {
                return (Curpos >= Input.Length);
            }
        }

        /// <summary>
        /// CurChar and the IsCurChar properties other than IsCurCharComment index Input[Curpos]
        /// without a bounds check, so callers must first confirm Curpos &lt; Input.Length.
        /// </summary>
        private char CurChar
        {
            get
            {
                return Input[Curpos];
            }
        }

        private bool IsCurCharWhiteSpace
        {
            get
            {
                return Char.IsWhiteSpace(Input[Curpos]);
            }
        }
        private bool IsCurCharDoubleQuote
        {
            get { return Equals('\"', Input[Curpos]); }
        }

        private bool IsCurCharSingleQuote
        {
            get { return Equals('\'', Input[Curpos]); }
        }

        private bool IsCurCharEOL
        {
            get
            {
                return Equals('\r', Input[Curpos]) || Equals('\n', Input[Curpos]);
            }
        }

        private bool IsCurCharWhiteSpaceEOL
        {
            get
            {
                return IsCurCharEOL || IsCurCharWhiteSpace;
            }
        }

        private bool IsCurCharWhiteSpaceEOLDelimiter
        {
            get
            {
                return IsCurCharEOL || IsCurCharWhiteSpace || IsCurCharDelimiter;
            }
        }

        private bool IsCurCharComment
        {
            get
            {
                // Two characters must remain, so a lone '/' at the end is not a comment, and the
                // check is safe at or past the end.
                if (Curpos >= (Input.Length - 1)) { return false; }
                return Equals('/', Input[Curpos]) && Equals('/', Input[Curpos + 1]);
            }
        }

        private bool IsCurCharDelimiter
        {
            get
            {
                if (Delimiter == null) { return false; }
                foreach (char ch in Delimiter)
                {
                    if (Equals(ch, Input[Curpos])) { return true; }
                }
                return false;
            }
        }



        private bool IsCurCharTabEOL
        {
            get
            {
                return IsCurCharEOL || Equals('\t', Input[Curpos]);
            }
        }

        private bool IsCurCharNum
        {
            get
            {
                return Char.IsDigit(Input[Curpos]) || Equals(Input[Curpos], '-') || Equals(Input[Curpos], '*');
            }
        }

        private string RemainingInput
        {
            get { return Input.Substring(Curpos); }
        }

        /// <summary>
        /// Alternates between skipping blanks and line breaks and skipping a // comment up to its
        /// line break, repeating because a blank run may lead to another comment. It throws if
        /// nothing is left, so callers always find a character at Curpos.
        /// </summary>
        private void SkipWhiteSpaces()
        {
            //Ha valfritt antal blanka tecken, och kommentarer som slutar med radslut
            while (true)
            {
                //hoppa över blankstegen
                while ((Curpos < Input.Length) && IsCurCharWhiteSpaceEOL)
                {
                    Curpos++;
                }
                //det kan börja med // kommentarer som slutar med EOL, i så fall heter hela raden kommentar
                if (!IsCurCharComment) { break; }
                Curpos += 2;
                while ((Curpos < Input.Length) && !IsCurCharEOL)
                {
                    Curpos++;
                }
            }
            if (EOT) { throw new RecoverableException(Xlator.XI("60df3cd4-3b8d-48f0-94f6-da1f1b23bf7b", "Oväntat slut på textsträngen")); }
        }
    }
}
