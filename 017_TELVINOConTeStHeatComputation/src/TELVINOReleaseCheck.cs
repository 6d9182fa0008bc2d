/*
 * Decides once, on first use of the class, whether the entry assembly's Authenticode signing
 * certificate has a public key from a fixed list, and stores the answer in IsOk. Control ends the
 * process when that check failed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;

namespace TELVINO.ConTeSt.HeatComputation
{
    public class TELVINOReleaseCheck
    {
        private static List<string> validKeys;
        public static bool IsOk { get; private set; }

        static TELVINOReleaseCheck()
        {
            IsOk = false;
            validKeys = new List<string>();
            validKeys.Add("<RSAKeyValue><Modulus>tBb5uoTBrHcX/H1vzN7f3dJG9KpgZZyC+aZgT1fWhwy6zTZ0R27BC7eW/nZV61fnctjC0/nQbXKDhOVKmTbII5JFp4Th1uPyxf01Rj3ujjJAnjNH+EX9ZSIQJAeGIAdK7ZuVuCL+9r7HqbgxVwVHMPdR6+aGiBhpSxEWlEa6G+Qu8rDsy4AolKaL+mxw89eexa6exu2P5H92vrbWiGQ0dkBa0ZK5bGBlq1fm+AmNa8emPpGa/gUN5T0qXGpMZC1OMWhcTqsaAfTWMOp6uMcaWf4PvRTGDJjDPVEq83nKBrj0Y2SmJepDxI4XlF2yT9BeyaN51TO7Hkg2V99pNzbrkJ89mOL1EiaRgveEVwNUFpWNr0GZo2Ij0fgQVZ+ZJ6NRv+V2Wu0WwLv6ZuJxUNcOhTLceDSx5OfNPx5lbvIug3k9Tx5QrP54F2YQa4t0xkwxqdOMNDqnxCFJQmlb7dk5YvSAc5WMSv5K2s00gWNHC4wiHtPk50wEPixN/y3nf/PR</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>");

            // Check runs in the static constructor, so IsOk is set before any member is read.
            Check();
        }

        private static bool CheckAssembly(Assembly a)
        {
            X509Certificate2 cert;
            try
            {
                // Any failure reading the certificate, including an unsigned file or a null entry
                // assembly, returns false.
                cert = new X509Certificate2(X509Certificate.CreateFromSignedFile(a.Location));
            }
            catch
            {
                return false;
            }

            // Compares the public key's XML form, without private parameters, against the list by
            // exact string match.
            return validKeys.Contains(cert.PublicKey.Key.ToXmlString(false));
        }

        private static void Check()
        {
            IsOk = false;

            if (!CheckAssembly(Assembly.GetEntryAssembly())) return;

            IsOk = true;
        }

        public static void Control()
        {
            if (IsOk) return;

            // Exits with code -10 when the check did not pass.
            Environment.Exit(-10);
        }
    }
}
