/*
 * Unpacks a SecureStreamData built by SecureStreamEncode. When a sign key is given, it first
 * checks the RSA SHA-256 signature over the stored bytes. Only if that passes does it use the
 * decrypt key to RSA-decrypt the Rijndael key and IV and expose a decrypting read stream. Without
 * a decrypt key, the stored bytes are exposed unchanged. Any exception while setting up decryption
 * sets IsValid to false and leaves TheStream null.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace TELVINO.ConTeSt.MiscNoSer.Security
{
  public class SecureStreamDecode : IDisposable
  {
    public bool IsValid { get; private set; }

    public Stream TheStream { get; private set; }

    public MemoryStream memStream;

    public SecureStreamDecode( SecureStreamData Data, string decryptkey, string signkey )
    {
      if( signkey != null )
      {
        SHA256 Hash = new SHA256Managed();
        byte[] HashVal = Hash.ComputeHash( Data.Data );

        RSACryptoServiceProvider Signer = new RSACryptoServiceProvider();
        Signer.FromXmlString( signkey );

        RSAPKCS1SignatureDeformatter rSADeformatter = new RSAPKCS1SignatureDeformatter( Signer );
        rSADeformatter.SetHashAlgorithm( "SHA256" );

        // The signature covers the stored (still encrypted) bytes, so a mismatch is caught before
        // any decryption is attempted.
        IsValid = rSADeformatter.VerifySignature( HashVal, Data.SignedHash );
      }
      else
        IsValid = true;

      if( !IsValid )
        return;

      try
      {
        if( decryptkey != null )
        {
          RijndaelManaged RMC = new RijndaelManaged();
          RSACryptoServiceProvider Cryptor = new RSACryptoServiceProvider();
          Cryptor.FromXmlString( decryptkey );
          RMC.Key = Cryptor.Decrypt( Data.SEK, false );
          RMC.IV = Cryptor.Decrypt( Data.SEIV, false );

          memStream = new MemoryStream( Data.Data, false );

          TheStream = new CryptoStream( memStream, RMC.CreateDecryptor(), CryptoStreamMode.Read );
        }
        else
        {
          memStream = new MemoryStream( Data.Data, false );
          TheStream = memStream;
        }
      }
      catch( Exception )
      {
        IsValid = false;
      }
    }

    public void Dispose()
    {
      // Without decryption TheStream is memStream itself, so this check keeps it from being closed
      // twice.
      if( TheStream != null && TheStream != memStream )
        TheStream.Close();
      if( memStream != null )
        memStream.Close();
    }
  }

}
