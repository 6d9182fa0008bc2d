/*
 * Data-contract container for one secured payload: its bytes, the RSA-encrypted Rijndael key and
 * IV, and an RSA signature over those bytes.
 */
using System.Runtime.Serialization;

namespace TELVINO.ConTeSt.MiscNoSer.Security
{
  [DataContract]
  public class SecureStreamData
  {
    [DataMember]
    public byte[] SEK { get; set; }

    [DataMember]
    public byte[] SEIV { get; set; }

    [DataMember]
    public byte[] SignedHash { get; set; }

    [DataMember]
    public byte[] Data { get; set; }
  }
}
