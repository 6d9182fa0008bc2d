using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Xml.Schema;
using System.Xml.Serialization;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.HeatMoistComputation
{
    /// <summary>
    /// Checks at type load that the entry assembly carries an Authenticode signature whose
    /// certificate public key is in the accepted list.
    /// </summary>
    public class TELVINOReleaseCheck
    {
        public static bool IsOk { get; private set; } = false;
        static List<string> validKeys = new List<string>();
        static TELVINOReleaseCheck()
        {
            IsOk = false;

            // This must be included in all ConCrack modules, since it may be included more than once and then the keys must be changed.
            #region Change this (onwards to the next region)!
            // Each rsaString must be entered as one line with no controll characters like newlines or returns in beetween.
            // If there ever will be a new key/certefikate - just add . It is also possible to remove invalid keys.
            validKeys.Add("<RSAKeyValue><Modulus>tBb5uoTBrHcX/H1vzN7f3dJG9KpgZZyC+aZgT1fWhwy6zTZ0R27BC7eW/nZV61fnctjC0/nQbXKDhOVKmTbII5JFp4Th1uPyxf01Rj3ujjJAnjNH+EX9ZSIQJAeGIAdK7ZuVuCL+9r7HqbgxVwVHMPdR6+aGiBhpSxEWlEa6G+Qu8rDsy4AolKaL+mxw89eexa6exu2P5H92vrbWiGQ0dkBa0ZK5bGBlq1fm+AmNa8emPpGa/gUN5T0qXGpMZC1OMWhcTqsaAfTWMOp6uMcaWf4PvRTGDJjDPVEq83nKBrj0Y2SmJepDxI4XlF2yT9BeyaN51TO7Hkg2V99pNzbrkJ89mOL1EiaRgveEVwNUFpWNr0GZo2Ij0fgQVZ+ZJ6NRv+V2Wu0WwLv6ZuJxUNcOhTLceDSx5OfNPx5lbvIug3k9Tx5QrP54F2YQa4t0xkwxqdOMNDqnxCFJQmlb7dk5YvSAc5WMSv5K2s00gWNHC4wiHtPk50wEPixN/y3nf/PR</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>");
            #endregion
            Check();
        }

        private static bool CheckAssembly(Assembly a)
        {
            X509Certificate2 cert;
            try
            {
                // An unsigned file, or one with no location, throws here and is treated as not
                // accepted.
                cert = new X509Certificate2(X509Certificate.CreateFromSignedFile(a.Location));
            }
            catch
            {
                return false;
            }
            // The public key is the only thing that identifies a single crypto pair for combined private keys.
            return validKeys.Contains(cert.PublicKey.Key.ToXmlString(false));
        }

        private static void Check()
        {
            IsOk = false;
            if (CheckAssembly(Assembly.GetEntryAssembly()) == false)
                return;
            IsOk = true;
        }

        public static void Control()
        {
            if (IsOk == true)
                return;
            // Ends the process with exit code -10 when the check failed.
            Environment.Exit(-10);
        }
    }
}
