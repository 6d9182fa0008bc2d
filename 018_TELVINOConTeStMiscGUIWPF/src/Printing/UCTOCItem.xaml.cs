using System.Windows;
using System.Windows.Controls;

namespace TELVINO.ConTeSt.MiscGUIWPF.Printing
{
    /// <summary>
    /// Interaction logic for UCTOCItem.xaml
    /// </summary>
    public partial class UCTOCItem : UserControl
    {
        /// <summary>
        /// A contents line with a heading, ellipsis-trimmed middle text and a right-aligned page
        /// number.
        /// </summary>
        public UCTOCItem()
        {
            InitializeComponent();
        }

   }
}
