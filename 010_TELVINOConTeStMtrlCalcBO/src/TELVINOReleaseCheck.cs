/*
 * Gate for the whole process. When the class is first used, it checks whether the entry assembly's
 * signing certificate carries one of the listed public keys, and stores the outcome in IsOk.
 * Control ends the process with exit code -10 if the check failed and does nothing otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.Problem;
using TELVINO.ConTeSt.Misc;
using System.Security.Permissions;
using TELVINO.ConTeSt.Materials;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
    public class TELVINOReleaseCheck
    {
        public static bool IsOk { get; private set; }
        /// <summary>
        /// Each entry is the exact XML text of an RSA public key, in the form that
        /// ToXmlString(false) produces.
        /// </summary>
        static List<string> validKeys;
        
        static TELVINOReleaseCheck()
        {
            IsOk = false;
            validKeys = new List<string>();
            validKeys.Add("<RSAKeyValue><Modulus>tBb5uoTBrHcX/H1vzN7f3dJG9KpgZZyC+aZgT1fWhwy6zTZ0R27BC7eW/nZV61fnctjC0/nQbXKDhOVKmTbII5JFp4Th1uPyxf01Rj3ujjJAnjNH+EX9ZSIQJAeGIAdK7ZuVuCL+9r7HqbgxVwVHMPdR6+aGiBhpSxEWlEa6G+Qu8rDsy4AolKaL+mxw89eexa6exu2P5H92vrbWiGQ0dkBa0ZK5bGBlq1fm+AmNa8emPpGa/gUN5T0qXGpMZC1OMWhcTqsaAfTWMOp6uMcaWf4PvRTGDJjDPVEq83nKBrj0Y2SmJepDxI4XlF2yT9BeyaN51TO7Hkg2V99pNzbrkJ89mOL1EiaRgveEVwNUFpWNr0GZo2Ij0fgQVZ+ZJ6NRv+V2Wu0WwLv6ZuJxUNcOhTLceDSx5OfNPx5lbvIug3k9Tx5QrP54F2YQa4t0xkwxqdOMNDqnxCFJQmlb7dk5YvSAc5WMSv5K2s00gWNHC4wiHtPk50wEPixN/y3nf/PR</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>");

            Check();
        }

        /// <summary>
        /// Any failure to read a certificate from the file, including a file with no signature,
        /// gives false. Otherwise the result is an exact string match of the key's XML against
        /// validKeys.
        /// </summary>
        private static bool CheckAssembly(Assembly a)
        {
            X509Certificate2 certificate;
            try
            {
                certificate = new X509Certificate2(X509Certificate.CreateFromSignedFile(a.Location));
            }
            catch
            {
                return false;
            }
            return validKeys.Contains(certificate.PublicKey.Key.ToXmlString(false));
        }

        /// <summary>
        /// IsOk is set to false before the check, so it becomes true only after a successful match.
        /// </summary>
        private static void Check()
        {
            IsOk = false;
            if (!CheckAssembly(Assembly.GetEntryAssembly()))
            {
                return;
            }
            IsOk = true; 
        }

        /// <summary>
        /// Callers place this where the program must not go on unless the check passed;
        /// Environment.Exit does not return.
        /// </summary>
        public static void Control()
        {
            if (IsOk)
                return;
            Environment.Exit(-10);
        }
    }
}
