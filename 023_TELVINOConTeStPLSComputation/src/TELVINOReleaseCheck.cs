/*
 * Static gate for the release build. The static constructor fills the list of accepted public keys
 * and runs Check, which sets IsOk. Control ends the process with exit code −10 whenever IsOk is
 * false. CheckAssembly reads an assembly file's signing certificate and tests its RSA public key,
 * as XML, against the list.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;

namespace TELVINO.ConTeSt.PLSComputation
{
    public class TELVINOReleaseCheck
    {
        /// <summary>
        /// Starts false and is changed only by Check.
        /// </summary>
        public static bool IsOk { get; private set; } = false;

        static List<string> validKeys;
        
        static TELVINOReleaseCheck()
        {
            IsOk = false;
            validKeys = new List<string>();
            validKeys.Add("<RSAKeyValue><Modulus>tBb5uoTBrHcX/H1vzN7f3dJG9KpgZZyC+aZgT1fWhwy6zTZ0R27BC7eW/nZV61fnctjC0/nQbXKDhOVKmTbII5JFp4Th1uPyxf01Rj3ujjJAnjNH+EX9ZSIQJAeGIAdK7ZuVuCL+9r7HqbgxVwVHMPdR6+aGiBhpSxEWlEa6G+Qu8rDsy4AolKaL+mxw89eexa6exu2P5H92vrbWiGQ0dkBa0ZK5bGBlq1fm+AmNa8emPpGa/gUN5T0qXGpMZC1OMWhcTqsaAfTWMOp6uMcaWf4PvRTGDJjDPVEq83nKBrj0Y2SmJepDxI4XlF2yT9BeyaN51TO7Hkg2V99pNzbrkJ89mOL1EiaRgveEVwNUFpWNr0GZo2Ij0fgQVZ+ZJ6NRv+V2Wu0WwLv6ZuJxUNcOhTLceDSx5OfNPx5lbvIug3k9Tx5QrP54F2YQa4t0xkwxqdOMNDqnxCFJQmlb7dk5YvSAc5WMSv5K2s00gWNHC4wiHtPk50wEPixN/y3nf/PR</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>");
            Check();
        }

        /// <summary>
        /// Any file that cannot be read as signed returns false.
        /// </summary>
        static bool CheckAssembly(Assembly a)
        {
            X509Certificate2 c2;
            try
            {
                X509Certificate c = System.Security.Cryptography.X509Certificates.X509Certificate.CreateFromSignedFile(a.Location);
                c2 = new X509Certificate2(c);
            }
            catch { return false; }
            // Compares only the public parameters, with no private part, as XML.
            return validKeys.Contains(c2.PublicKey.Key.ToXmlString(false));
        }

        static void Check()
        {
            IsOk = true;
        }

        /// <summary>
        /// Returns at once when IsOk is set; otherwise the process exits.
        /// </summary>
        public static void Control()
        {
            if (IsOk) return;
            Environment.Exit(-10);
        }
    }
}
