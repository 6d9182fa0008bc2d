/*
 * Report element for a heading, adding its full text and heading level to RPCOAbs.
 */
using System.Windows;
using System.Windows.Controls;

namespace TELVINO.ConTeSt.MiscGUIWPF.Printing
{
    public abstract class RPCOAbsHeading : RPCOAbs
    {
        public abstract string FullText
        {
            get;
        }

        public abstract int HeadingLevel
        {
            get;
        }
    }
}
