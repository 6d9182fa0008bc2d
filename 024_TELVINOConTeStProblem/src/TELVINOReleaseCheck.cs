using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Linq;
using System.Reflection;

namespace TELVINO.ConTeSt.Problem
{
    /// <summary>
    /// A low-level check for signature of code
    /// </summary>
    public class TELVINOReleaseCheck
    {
        /// <summary>
        /// Each entry is an RSA public key in the form that ToXmlString(false) produces, and a
        /// match has to be exact, character for character.
        /// </summary>
        static List<String> validKeys;

        static TELVINOReleaseCheck()
        {//hårdkoda ConTeSt-nycklar
            // IsOk is reset before the check so that it stays false if anything in the setup
            // throws.
            IsOk = false;
            validKeys = new List<string>();
            validKeys.Add("<RSAKeyValue><Modulus>tBb5uoTBrHcX/H1vzN7f3dJG9KpgZZyC+aZgT1fWhwy6zTZ0R27BC7eW/nZV61fnctjC0/nQbXKDhOVKmTbII5JFp4Th1uPyxf01Rj3ujjJAnjNH+EX9ZSIQJAeGIAdK7ZuVuCL+9r7HqbgxVwVHMPdR6+aGiBhpSxEWlEa6G+Qu8rDsy4AolKaL+mxw89eexa6exu2P5H92vrbWiGQ0dkBa0ZK5bGBlq1fm+AmNa8emPpGa/gUN5T0qXGpMZC1OMWhcTqsaAfTWMOp6uMcaWf4PvRTGDJjDPVEq83nKBrj0Y2SmJepDxI4XlF2yT9BeyaN51TO7Hkg2V99pNzbrkJ89mOL1EiaRgveEVwNUFpWNr0GZo2Ij0fgQVZ+ZJ6NRv+V2Wu0WwLv6ZuJxUNcOhTLceDSx5OfNPx5lbvIug3k9Tx5QrP54F2YQa4t0xkwxqdOMNDqnxCFJQmlb7dk5YvSAc5WMSv5K2s00gWNHC4wiHtPk50wEPixN/y3nf/PR</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>");

            // The static constructor runs this once, before any member of the class is first used,
            // so IsOk is fixed for the whole process and later changes to the entry assembly's
            // file are not seen.
            Check();
        }

        /// <summary>
        /// Checks signature of assembly (dll/exe)
        /// </summary>
        /// <param name="a">The assembly</param>
        /// <returns>true on success</returns>
        static bool CheckAssembly(Assembly a)
        {
            X509Certificate2 x509;
            try
            {
                // Any failure here, including an unsigned file, a missing file or an assembly with
                // an empty Location, counts as not signed rather than being thrown.
                x509 = new X509Certificate2(X509Certificate.CreateFromSignedFile(a.Location));

            }
            catch
            {
                return false;
            }
            // Only the public key is compared, as parameters-only XML, so a certificate renewed
            // with the same key pair still passes, while a new key must be added to validKeys.
            return (validKeys.Contains(x509.PublicKey.Key.ToXmlString(false)));
        }

        /// <summary>
        /// After this is called, IsOk contains true on success, false otherwise.
        /// </summary>
        static void Check()
        {
            IsOk = false;
            // Only the entry assembly is checked, so a DLL calling Control inside another host
            // passes or fails according to that host's signature.
            if (!CheckAssembly(Assembly.GetEntryAssembly()))
                return;

            IsOk = true;
        }

        /// <summary>
        /// Use this function to require release permissions for your program/dll, thus preventing usage if program/dll has not been signed correctly with the X509 certificate
        /// </summary>
        public static void Control()
        {//avslutar programmet om ej signerat med giltigt certifikat.
            if (IsOk)
                return;

            // Control ends the whole process with exit code -10 and returns nothing to the caller,
            // so no cleanup in the caller runs.
            Environment.Exit(-10);
        }

        /// <summary>
        /// Contains true if the signature check succeeded, false otherwise.
        /// </summary>
        public static bool IsOk { get; private set; }
    }

}
