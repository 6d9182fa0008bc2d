/*
 * Builds a SecureStreamData in two phases. The constructor sets up TheStream: with an encrypt key
 * it writes through a fresh random Rijndael key and IV into an in-memory buffer, and otherwise it
 * writes straight to the buffer. After writing, callers call CloseAndSign once; Data stays null
 * until then. That call seals the buffer into Data, RSA-encrypts the Rijndael key and IV with
 * encryptKey, and signs the SHA-256 hash of the stored bytes.
 */
using System.IO;
using System.Security.Cryptography;

namespace TELVINO.ConTeSt.MiscNoSer.Security
{
  public class SecureStreamEncode
  {
    private string signKey;
    private string encryptKey;

    private MemoryStream memStream;
    private RijndaelManaged RMC;

    public Stream TheStream { get; private set; }

    public SecureStreamData Data { get; private set; }

    public SecureStreamEncode( string encryptkey, string signkey )
    {
      signKey = signkey;
      encryptKey = encryptkey;

      memStream = new MemoryStream();

      if( encryptKey != null )
      {
        RMC = new RijndaelManaged();
        RMC.GenerateKey();
        RMC.GenerateIV();

        TheStream = new CryptoStream( memStream, RMC.CreateEncryptor(), CryptoStreamMode.Write );
      }
      else
      {
        TheStream = memStream;
      }
    }

    public void CloseAndSign()
    {
      // Closing the CryptoStream writes the final padded block, so ToArray would miss data without
      // this step.
      if( RMC != null )
        TheStream.Close();

      Data = new SecureStreamData();
      // MemoryStream.ToArray still works after the CryptoStream has closed the underlying buffer.
      Data.Data = memStream.ToArray();

      if( RMC != null )
      {
        RSACryptoServiceProvider Cryptor = new RSACryptoServiceProvider();
        Cryptor.FromXmlString( encryptKey );
        Data.SEK = Cryptor.Encrypt( RMC.Key, false );
        Data.SEIV = Cryptor.Encrypt( RMC.IV, false );
      }

      if( signKey != null )
      {
        SHA256 Hash = new SHA256Managed();
        byte[] HashVal = Hash.ComputeHash( Data.Data );

        RSACryptoServiceProvider Signer = new RSACryptoServiceProvider();
        Signer.FromXmlString( signKey );

        RSAPKCS1SignatureFormatter RSAFormatter = new RSAPKCS1SignatureFormatter( Signer );
        RSAFormatter.SetHashAlgorithm( "SHA256" );

        Data.SignedHash = RSAFormatter.CreateSignature( HashVal );
      }
      memStream.Close();
    }
  }
}
