using System;
using System.Windows.Controls;
using System.Windows;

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
    }
}
