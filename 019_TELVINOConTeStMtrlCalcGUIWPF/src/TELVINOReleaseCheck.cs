/*
 * Decides once, in the static constructor, whether the entry assembly's file carries a signer
 * certificate whose public key is in a stored list, and caches the answer in IsOk. Control reads
 * that flag. When the flag is false, Control shows an error box and ends the process with exit
 * code -10.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF
{
    public class TELVINOReleaseCheck
    {
        private static List<string> validKeys = new List<string>();

        static TELVINOReleaseCheck()
        {
            IsOk = false;
            // Keys are compared as the exact XML text that ToXmlString(false) produces, so a
            // stored entry must match that formatting character for character.
            validKeys.Add("<RSAKeyValue><Modulus>tBb5uoTBrHcX/H1vzN7f3dJG9KpgZZyC+aZgT1fWhwy6zTZ0R27BC7eW/nZV61fnctjC0/nQbXKDhOVKmTbII5JFp4Th1uPyxf01Rj3ujjJAnjNH+EX9ZSIQJAeGIAdK7ZuVuCL+9r7HqbgxVwVHMPdR6+aGiBhpSxEWlEa6G+Qu8rDsy4AolKaL+mxw89eexa6exu2P5H92vrbWiGQ0dkBa0ZK5bGBlq1fm+AmNa8emPpGa/gUN5T0qXGpMZC1OMWhcTqsaAfTWMOp6uMcaWf4PvRTGDJjDPVEq83nKBrj0Y2SmJepDxI4XlF2yT9BeyaN51TO7Hkg2V99pNzbrkJ89mOL1EiaRgveEVwNUFpWNr0GZo2Ij0fgQVZ+ZJ6NRv+V2Wu0WwLv6ZuJxUNcOhTLceDSx5OfNPx5lbvIug3k9Tx5QrP54F2YQa4t0xkwxqdOMNDqnxCFJQmlb7dk5YvSAc5WMSv5K2s00gWNHC4wiHtPk50wEPixN/y3nf/PR</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>");
            Check();
        }

        public static bool IsOk {get; private set;}

        private static bool CheckAssembly(Assembly a)
        {
            X509Certificate2 c;
            try
            {
                // CreateFromSignedFile reads the signer certificate from the file. An unsigned
                // file, or any other exception here, counts as not recognized.
                c = new X509Certificate2(X509Certificate.CreateFromSignedFile(a.Location)); 
            }
            catch
            {
                return false;
            }

            // return true if we recognize the publisher.
            return validKeys.Contains(c.PublicKey.Key.ToXmlString(false));
        }

        private static void Check()
        {
            IsOk = false;

            // Check app
            if(!CheckAssembly(Assembly.GetEntryAssembly()))
            {
                return;
            }

            IsOk = true;
        }

        public static void Control()
        {
            // Returns at once when the check passed. Otherwise the message box blocks until it is
            // dismissed, and only then does Exit run.
            if(IsOk)
            {
                return;
            }

            // if not, terminate application.
            System.Windows.MessageBox.Show("Internal consistency violation", "Error",
                System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            System.Environment.Exit(-10);
        }
    }
}
