/*
 * Collects written bytes in memory, optionally through a Rijndael encryptor with a freshly
 * generated key and IV, and CloseAndSign turns them into a SecureStreamData. Callers write
 * everything to TheStream and then call CloseAndSign once; Data is null until then.
 */
using System;
using System.Linq;
using System.IO;
using System.Security.Cryptography;

namespace TELVINO.ConTeSt.Misc.Security
{
    public class SecureStreamEncode
    {
        private string signKey;
        private string encryptKey;
        private MemoryStream memStream;
        private RijndaelManaged RMC;
        public Stream TheStream { get; private set; }
        public SecureStreamData Data { get; private set; }
        public SecureStreamEncode(string encryptkey, string signkey)
        {
            signKey = signkey;
            encryptKey = encryptkey;
            memStream = new MemoryStream();
            if (encryptKey != null)
            {
                RMC = new RijndaelManaged();
                RMC.GenerateKey(); RMC.GenerateIV();
                TheStream = new CryptoStream(memStream, RMC.CreateEncryptor(), CryptoStreamMode.Write);
            }
            else
            {
                TheStream = memStream;
            }
        }
        public void CloseAndSign()
        {
            // The CryptoStream must be closed before ToArray, or the final padded block is missing
            // from the output.
            if (RMC != null)
            {
                TheStream.Close();
            }
            Data = new SecureStreamData();
            Data.Data = memStream.ToArray();
            if (RMC != null)
            {
                RSACryptoServiceProvider RSA = new RSACryptoServiceProvider();
                RSA.FromXmlString(encryptKey);
                // Only the session key and IV go through RSA; the payload itself is encrypted with
                // Rijndael.
                Data.SEK = RSA.Encrypt(RMC.Key, false);
                Data.SEIV = RSA.Encrypt(RMC.IV, false);
            }
            if (signKey != null)
            {
                Byte[] HashValue;
                SHA256 sh256 = new SHA256Managed();
                // When encrypting, the hash covers the ciphertext, so the decoder can check the
                // signature before it decrypts anything.
                HashValue = sh256.ComputeHash(Data.Data);
                RSACryptoServiceProvider RSA = new RSACryptoServiceProvider();
                RSA.FromXmlString(signKey);
                RSAPKCS1SignatureFormatter rsaf = new RSAPKCS1SignatureFormatter(RSA);
                rsaf.SetHashAlgorithm("SHA256");
                Data.SignedHash = rsaf.CreateSignature(HashValue);
            }
            memStream.Close();
        }
    }
}
