/*
 * Checks once, on first use of the class, whether the entry assembly has a signing certificate
 * whose RSA public key matches a fixed list. The static constructor fills the list and runs Check,
 * and Control reads the stored result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.CompilerServices;

namespace TELVINO.ConTeSt.XlateBase
{
	public class TELVINOReleaseCheck
	{
		static List<string> validKeys;
		public static bool IsOk { get; private set; }

		[MethodImpl(MethodImplOptions.NoInlining)]
		static TELVINOReleaseCheck()
		{
			IsOk = false;
			validKeys = new List<string>();
			validKeys.Add("<RSAKeyValue><Modulus>tBb5uoTBrHcX/H1vzN7f3dJG9KpgZZyC+aZgT1fWhwy6zTZ0R27BC7eW/nZV61fnctjC0/nQbXKDhOVKmTbII5JFp4Th1uPyxf01Rj3ujjJAnjNH+EX9ZSIQJAeGIAdK7ZuVuCL+9r7HqbgxVwVHMPdR6+aGiBhpSxEWlEa6G+Qu8rDsy4AolKaL+mxw89eexa6exu2P5H92vrbWiGQ0dkBa0ZK5bGBlq1fm+AmNa8emPpGa/gUN5T0qXGpMZC1OMWhcTqsaAfTWMOp6uMcaWf4PvRTGDJjDPVEq83nKBrj0Y2SmJepDxI4XlF2yT9BeyaN51TO7Hkg2V99pNzbrkJ89mOL1EiaRgveEVwNUFpWNr0GZo2Ij0fgQVZ+ZJ6NRv+V2Wu0WwLv6ZuJxUNcOhTLceDSx5OfNPx5lbvIug3k9Tx5QrP54F2YQa4t0xkwxqdOMNDqnxCFJQmlb7dk5YvSAc5WMSv5K2s00gWNHC4wiHtPk50wEPixN/y3nf/PR</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>");
			Check();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		static bool CheckAssembly(Assembly a)
		{
			X509Certificate2 cert;
			try
			{
				// An unsigned file, or a null entry assembly reaching a.Location, throws here and
				// counts as no match.
				cert = new X509Certificate2(X509Certificate2.CreateFromSignedFile(a.Location));
			}
			catch
			{
				return false;
			}
			// Keys are compared as public-only XML text, exactly as stored.
			return validKeys.Contains(cert.PublicKey.Key.ToXmlString(false));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static void Check()
		{
			IsOk = false;
			if (!CheckAssembly(Assembly.GetEntryAssembly()))
				return;
			IsOk = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Control()
		{
			if (IsOk)
				return;
			// Ends the process with exit code -10 when the check failed.
			System.Environment.Exit(-10);
		}
	}

}
