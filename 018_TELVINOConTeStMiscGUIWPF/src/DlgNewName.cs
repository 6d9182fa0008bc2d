/*
 * A modal dialog that asks for a name. Before ShowDialog the caller may set NewName to pre-fill
 * the box, set EmptyAllowed, and set NameValidator to reject names. On OK the text is trimmed and
 * checked: an empty name is refused unless allowed, and then the validator may refuse the name. A
 * refused name shows a message and keeps the dialog open. An accepted name leaves NewName holding
 * the trimmed text and DialogResult true.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.MiscGUIWPF
{
    /// <summary>
    /// Interaction logic for DlgNewName.xaml
    /// </summary>
    public partial class DlgNewName : Window
    {
        public string NewName { get; set; }
        public bool EmptyAllowed { get; set; }
        /// <summary>
        /// Returning false means the name is refused, and the dialog shows a message that the name
        /// is already taken.
        /// </summary>
        public delegate bool NameValDel(string s);
        public NameValDel NameValidator { get; set; }

        public DlgNewName()
        {
            InitializeComponent();

            Title = Xlator.XI("de5f4005-7575-4c88-b7a5-a475b67cca8c", "Nytt namn");
            txName.Text = Xlator.XI("bdaf77c0-3ba5-4895-9612-cba50c89b4a0", "Namn");
            buOK.Content = Xlator.XI("78c8c73a-ced8-49aa-ab31-b57caa13ea63", "Ok");
            buCancel.Content = Xlator.XI("0e9f6d70-3fe2-48d1-9b84-ba9e504e139a", "Avbryt");

            EmptyAllowed = false;
            // Starts empty, so without a caller value the box opens blank.
            NewName = "";
        }

        private void Window_Loaded_1(object sender, RoutedEventArgs e)
        {
            // The box is filled only when the window loads, so NewName must be set before
            // ShowDialog.
            tbxName.Text = NewName;
            tbxName.Focus();
        }

        private void buOK_Click(object sender, RoutedEventArgs e)
        {
            // Trimming comes first, so a name of only spaces counts as empty. NewName takes the
            // trimmed text even when the checks below refuse it.
            NewName = tbxName.Text.Trim();
            if (NewName.Length == 0 && !EmptyAllowed)
            {
                MessageBox.Show(Xlator.XI("43835284-039f-415b-8d22-ba0542df33dc", "Namnet får inte vara tomt."),
                    Xlator.XI("dd09fdd5-8b88-4993-b41d-e0aead1da17e", "Avsluta dialog"),
                    MessageBoxButton.OK, MessageBoxImage.Hand);
                e.Handled = true;
                return;
            }
            // The validator only sees names that passed the empty check.
            if (NameValidator != null && !NameValidator(NewName))
            {
                MessageBox.Show(Xlator.XI("6f897041-750f-4771-a670-c985f58765ba", "Namnet är redan upptaget"),
                    Xlator.XI("c889acef-9293-490a-b869-aded3aa6f720", "Avsluta dialog"),
                    MessageBoxButton.OK, MessageBoxImage.Hand);
                e.Handled = true;
                return;
            }
            this.DialogResult = true;
            this.Close();
        }
    }
}
