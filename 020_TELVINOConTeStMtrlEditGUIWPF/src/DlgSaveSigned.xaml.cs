/*
 * Collects a signing certificate and a confidentiality flag for a signed export. The caller may
 * preset CertFileName, Cert and Confidential. On load, the file dialog is prepared and the current
 * values are shown. Choosing a file reads one serialized object and keeps it only if it is a
 * SecCapsule of MPublisherCertificate. OK requires a certificate that has not expired, then stores
 * the checkbox state and closes with DialogResult true.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.IO;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Misc.Security;
using TELVINO.ConTeSt.MiscGUIWPF;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.MtrlEditGUIWPF
{
    /// <summary>
    /// DlgSaveSigned.xaml:s interaction logic
    /// </summary>
    public partial class DlgSaveSigned : Window
    {
        public string CertFileName { get; set; }
        public MPublisherCertificate Cert { get; set; }
        public bool Confidential { get; set; }

        /// <summary>
        /// Created in Window_Loaded and reused for every pick, so buFileName_Click relies on the
        /// window having loaded first.
        /// </summary>
        OpenFileDialog ofd;

        /// <summary>
        /// Constructor
        /// </summary>
        public DlgSaveSigned()
        {
            InitializeComponent();

            Title = Xlator.X("Exportera signerat");

            gbCert.Header = Xlator.X("Signeringscertifikat");

            buFileName.Content = Xlator.X("Välj filnamn...");

            tbPublisher.Text = Xlator.X("Utgivare");

            tbValidUntil.Text = Xlator.X("Giltigt t.o.m.");

            chbConfidential.Content = Xlator.X("Konfidentiella materialdefinitioner");

            buOK.Content = Xlator.X("Ok");
            buCancel.Content = Xlator.X("Avbryt");
        }

        /// <summary>
        /// On Window loaded
        /// </summary>
        protected virtual void Window_Loaded(object sender, RoutedEventArgs e)
        {
            ofd = new OpenFileDialog();

            // Only a single existing file can be chosen, filtered to the .ppbcert extension.
            ofd.CheckFileExists = true;
            ofd.Multiselect = false;
            ofd.InitialDirectory = ExecEnvData.Instance.MtrlPath;
            ofd.Filter = Xlator.X("PPB signeringscertifikat|*.ppbcert");
            ofd.DefaultExt = ".ppbcert";

            chbConfidential.IsChecked = Confidential;

            LayoutCert();
        }

        private void LayoutCert()
        {
            // The text "---" is shown for any value not yet set.
            tbxFileName.Text = (CertFileName != null) ? CertFileName : "---";
            tbxPublisher.Text = (Cert != null) ? Cert.Publisher : "---";
            tbxValidUntil.Text = (Cert != null) ? VariableHandler.GeneralDate.Format(Cert.ValidUntil) : "---";
        }

        private void buFileName_Click(object sender, RoutedEventArgs e)
        {
            // The current file is preselected only when a certificate is already loaded.
            if (Cert != null) ofd.FileName = CertFileName;

            if (ofd.ShowDialog() == true)
            {
                object obj = null;

                try
                {
                    using (FileStream fs = new FileStream(ofd.FileName, FileMode.Open,
                                                          FileAccess.Read, FileShare.Read))
                    {
                        // The file is read as one object through the materials serialization
                        // context; any open or read error goes to the catch below and leaves Cert
                        // and CertFileName unchanged.
                        obj = Materials.SerialContextInit.scMaterials.CreateReader(fs).ReadObject();

                        fs.Close();
                    }
                }
                catch (Exception )
                {
                    MessageBox.Show(String.Format(Xlator.X("Kan inte läsa {0}"), ofd.FileName),
                                    Xlator.X("Välj filnamn..."), MessageBoxButton.OK, MessageBoxImage.Error);

                    return;
                }

                // A readable file holding some other object type is refused with its own message,
                // again keeping the current certificate.
                if (!(obj is SecCapsule<MPublisherCertificate>))
                {
                    MessageBox.Show(Xlator.X("Filen innehåller inte ett signeringscertifikat för PPB"),
                                    Xlator.X("Välj filnamn..."), MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                // Only the certificate wrapped in the capsule is kept, together with the path it
                // came from.
                Cert = ((SecCapsule<MPublisherCertificate>)obj).Obj;
                CertFileName = ofd.FileName;

                LayoutCert();
            }
        }

        protected virtual void buOK_Click(object sender, RoutedEventArgs e)
        {
            if (Cert == null)
            {
                MessageBox.Show(Xlator.X("Inget signeringscertifikat angett."), Xlator.X("Signera"),
                                MessageBoxButton.OK, MessageBoxImage.Error);

                return;
            }

            // A ValidUntil earlier than the local current time is refused; an equal or later value
            // passes.
            if (Cert.ValidUntil < DateTime.Now)
            {
                MessageBox.Show(Xlator.X("Signeringscertifikat inte längre giltigt."), Xlator.X("Signera"),
                                MessageBoxButton.OK, MessageBoxImage.Error);

                return;
            }

            // IsChecked is a nullable bool, so the null (indeterminate) state counts as not
            // confidential.
            Confidential = chbConfidential.IsChecked == true;
            DialogResult = true;
            Close();
        }
    }
}
