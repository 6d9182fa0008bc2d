using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;

using MSUT = TELVINO.ConTeSt.Misc;

namespace TELVINO.ConTeSt.MiscGUIWPF
{
    public static class ProcessAndValidate
    {
        public delegate T getter<T>();
        public delegate string validator<T>(T v);
        public delegate void setter<T>(T v);

        /// <summary>
        /// The text is trimmed, then parsed and validated by vardef. On any exception its message
        /// is shown under vardef.Name, variable is left unchanged and the result is false.
        /// </summary>
        public static bool ProcessAndVaildate<T>(ref T variable, MSUT.VarDef<T> vardef, TextBox tbx)
        {
            try
            {
                variable = vardef.ParseAndValidate(tbx.Text.Trim());
            }
            catch (Exception e)
            {
                MessageBox.Show(
                    e.Message, vardef.Name,
                    MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks the text of tbx by ProcessAndValidateText. An error turns the box red with the
        /// message as tool tip and gives false; an accepted value clears both.
        /// </summary>
        public static bool ProcessAndValidateInput<T>(ref string prevString, TextBox tbx, getter<T> getvalue, setter<T> setvalue, MSUT.VarDef<T> vardef, validator<T> validatevalue = null)
        {
            string text = tbx.Text;
            string errs = ProcessAndValidateText(ref prevString, ref text, getvalue, setvalue, vardef, validatevalue);
            if (text != tbx.Text) tbx.Text = text;
            tbx.ToolTip = errs;
            tbx.Background = (errs == null) ? Brushes.White : Brushes.Red;
            return errs == null;
        }

        /// <summary>
        /// prevString is the last accepted text: an unchanged trimmed text is accepted as it is.
        /// Otherwise the text is parsed and validated by vardef, then by validatevalue when given
        /// (a non-null string is its error). The result is null when accepted, else the message,
        /// and an error leaves the value unchanged. An accepted value is set, read back through
        /// getvalue and formatted by vardef; text and prevString become that text.
        /// </summary>
        public static string ProcessAndValidateText<T>(ref string prevString, ref string text, getter<T> getvalue, setter<T> setvalue, MSUT.VarDef<T> vardef, validator<T> validatevalue = null)
        {
            string s = text.Trim();
            if (s == prevString) return null;
            try
            {
                T v = vardef.ParseAndValidate(s);
                string errs = validatevalue?.Invoke(v);
                if (errs != null) return errs;
                setvalue(v);
                text = prevString = vardef.Format(getvalue());
                return null;
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }
    }
}
