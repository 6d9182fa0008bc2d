/*
 * Holds a certificate file path and its publisher certificate; the constructor sets both to null
 * until a caller assigns them.
 */
using TELVINO.ConTeSt.Materials;

namespace TELVINO.ConTeSt.MtrlEditGUIWPF
{
    public class CertDataUCMain
    {
        public string CertFileName { get; set; }
        public MPublisherCertificate Cert { get; set; }

        public CertDataUCMain()
        {
            CertFileName = null;
            Cert = null;
        }
    }
}
