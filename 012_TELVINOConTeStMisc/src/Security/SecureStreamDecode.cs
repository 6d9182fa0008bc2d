/*
 * Reverses SecureStreamEncode. It first verifies the RSA SHA-256 signature over the stored bytes,
 * then, if a decryption key is given, recovers the Rijndael session key and IV with RSA and
 * exposes a decrypting read stream as TheStream. IsValid is false when the signature fails or the
 * key setup throws, and TheStream is then left null.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace TELVINO.ConTeSt.Misc.Security
{
    public class SecureStreamDecode : IDisposable
    {
        public MemoryStream memStream;
        public bool IsValid { get; private set; }
        public Stream TheStream { get; private set; }
        public SecureStreamDecode(SecureStreamData Data, string decryptkey, string signkey)
        {
            // A null signkey skips verification and accepts the data as is.
            if (signkey != null)
            {
                Byte[] HashValue;
                SHA256 sh256 = new SHA256Managed();
                HashValue = sh256.ComputeHash(Data.Data);
                RSACryptoServiceProvider RSA = new RSACryptoServiceProvider();
                RSA.FromXmlString(signkey);
                RSAPKCS1SignatureDeformatter rsad = new RSAPKCS1SignatureDeformatter(RSA);
                rsad.SetHashAlgorithm("SHA256");
                IsValid = rsad.VerifySignature(HashValue, Data.SignedHash);
            }
            else
            {
                IsValid = true;
            }
            if (!IsValid)
            {
                return;
            }
            try
            {
                if (decryptkey != null)
                {
                    RijndaelManaged RMC = new RijndaelManaged();
                    RSACryptoServiceProvider RSA = new RSACryptoServiceProvider();
                    RSA.FromXmlString(decryptkey);
                    // The false argument selects PKCS#1 v1.5 padding, matching the encoder. A key
                    // that does not fit throws here, and the catch marks the data invalid.
                    RMC.Key = RSA.Decrypt(Data.SEK, false);
                    RMC.IV = RSA.Decrypt(Data.SEIV, false);
                    memStream = new MemoryStream(Data.Data, false);
                    TheStream = new CryptoStream(memStream, RMC.CreateDecryptor(), CryptoStreamMode.Read);
                }
                else
                {
                    memStream = new MemoryStream(Data.Data, false);
                    TheStream = memStream;
                }
            }
            catch (Exception)
            {
                IsValid = false;
            }
        }

        /// <summary>
        /// Closes the decrypting stream and the memory stream under it. Without decryption both are
        /// the same object, so it is closed only once.
        /// </summary>
        public void Dispose()
        {
            if (TheStream != null && TheStream != memStream)
            {
                TheStream.Close();
            }
            if (memStream != null)
            {
                memStream.Close();
            }
        }
    }
}
