/*
 * Holds one shared instance with the serializer context and four maps from key ID to RSA key XML.
 * KeysEncryption and KeysSigning are read when SecCapsule seals an object, and KeysDecryption and
 * KeysSignCtrl when it opens one, so the same IDs must resolve in both pairs.
 */
using System.Collections.Generic;
using System.Security.Cryptography;

using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.Misc.Security
{
    public class SecEncapsulator
    {
        public SerialContext UsedSerialContext { get; set; }
        public Dictionary<string, string> KeysEncryption { get; private set; }
        public Dictionary<string, string> KeysDecryption { get; private set; }
        public Dictionary<string, string> KeysSigning { get; private set; }
        public Dictionary<string, string> KeysSignCtrl { get; private set; }
        public SecEncapsulator()
        {
            KeysEncryption = new Dictionary<string, string>();
            KeysDecryption = new Dictionary<string, string>();
            KeysSigning = new Dictionary<string, string>();
            KeysSignCtrl = new Dictionary<string, string>();
        }
        public static SecEncapsulator Instance { get; } = new SecEncapsulator();
    }
}
