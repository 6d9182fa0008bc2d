/*
 * Wraps a cloneable object that is saved either as is or serialized, optionally encrypted and
 * signed, by SecureStreamEncode, and rebuilt by SecureStreamDecode. Obj is the live value;
 * OpenSource holds the plain stored form, SecureSource the sealed bytes, and SignID and CryptID
 * name keys in SecEncapsulator.Instance. A CommitChangesBeforeSave overload moves Obj into one
 * stored form and clears the other before saving, and PostRealizeAction turns the stored form back
 * into Obj.
 */
using System;
using System.Security.Cryptography;

using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.Misc.Security
{
    [CanonicalTarget("2E769A99-CBEA-4AB9-9015-8DA4AA990D50")]
    public class SecCapsule<T> : IPostRealize where T : class, ICloneable
    {
        [CanonicalExclude]
        public T Obj
        {
            get; private set;
        }
        private T OpenSource;
        private string SignID;
        private string CryptID;
        private SecureStreamData SecureSource;

        public bool IsSecure
        {
            get
            {
                return SecureSource != null;
            }
        }

        public bool IsValid
        {
            get
            {
                return Obj != null;
            }
        }
        protected SecCapsule(CanonicalTargetAttribute cta)
        {
        }
        /// <summary>
        /// Copies only the stored forms and then rebuilds Obj from them, through a clone of
        /// OpenSource or a fresh decode. For a secure source, changes made to Obj after its last
        /// commit are not carried over.
        /// </summary>
        public SecCapsule(SecCapsule<T> s)
        {
            OpenSource = s.OpenSource != null ? (T)s.OpenSource.Clone() : default(T);
            SignID = s.SignID;
            CryptID = s.CryptID;
            SecureSource = s.SecureSource == null ? null : new SecureStreamData(s.SecureSource);
            PostRealizeAction();
        }
        public SecCapsule(T obj)
        {
            OpenSource = Obj = obj;
            SecureSource = null;
        }
        /// <summary>
        /// SignID must be a key of KeysSignCtrl, because a missing or null ID makes the lookup
        /// throw. If the signature check fails or the deserialized object is not a T, SecureSource
        /// is dropped and Obj keeps its prior value, which is null when nothing set it, so IsValid
        /// then reports false.
        /// </summary>
        public void PostRealizeAction()
        {
            if (SecureSource != null)
            {
                SecureStreamDecode decode = new SecureStreamDecode(SecureSource, CryptID != null ? SecEncapsulator.Instance.KeysDecryption[CryptID] : null, SecEncapsulator.Instance.KeysSignCtrl[SignID]);
                if (decode.IsValid)
                {
                    SerialReader reader = SecEncapsulator.Instance.UsedSerialContext.CreateReader(decode.TheStream);
                    object o = reader.ReadObject();
                    if (o is T)
                    {
                        Obj = (T)o;
                    }
                    else
                    {
                        SecureSource = null;
                    }
                    decode.TheStream.Close();
                }
                else
                {
                    SecureSource = null;
                }
            }
            else
            {
                Obj = OpenSource;
            }
        }
        /// <summary>
        /// SignID and CryptID are kept here, unlike SetUnsecure, which also clears them.
        /// </summary>
        public void CommitChangesBeforeSave()
        {
            OpenSource = Obj;
            SecureSource = null;
        }
        public void SetUnsecure()
        {
            SignID = CryptID = null;
            SecureSource = null;
            OpenSource = Obj;
        }
        /// <summary>
        /// A null cryptid turns off encryption and cryptkey is ignored; a null signkey leaves the
        /// data unsigned. Writing finishes before CloseAndSign, which flushes the cipher and signs
        /// the collected bytes. OpenSource is then cleared so that only the sealed bytes remain.
        /// </summary>
        public void CommitChangesBeforeSave(string cryptid, string signid, 
                                            string cryptkey, string signkey)
        {
            SignID = signid;
            CryptID = cryptid;
            SecureStreamEncode encode = new SecureStreamEncode(CryptID != null ? cryptkey : null, signkey);
            SerialWriter sw = SecEncapsulator.Instance.UsedSerialContext.CreateWriter(encode.TheStream);
            sw.WriteObject(Obj);
            sw.Close();
            encode.CloseAndSign();
            SecureSource = encode.Data;
            OpenSource = default(T);
        }
        /// <summary>
        /// Looks up the keys in KeysEncryption by cryptid and in KeysSigning by signid instead, so
        /// signid must be present and non-null or the lookup throws.
        /// </summary>
        public void CommitChangesBeforeSave(string cryptid, string signid)
        {
            SignID = signid;
            CryptID = cryptid;
            SecureStreamEncode encode = new SecureStreamEncode(CryptID != null ? SecEncapsulator.Instance.KeysEncryption[CryptID] : null,
                SecEncapsulator.Instance.KeysSigning[SignID]);
            SerialWriter sw = SecEncapsulator.Instance.UsedSerialContext.CreateWriter(encode.TheStream);
            sw.WriteObject(Obj);
            sw.Close();
            encode.CloseAndSign();
            SecureSource = encode.Data;
            OpenSource = default(T);
        }

        public override string ToString()
        {
            if (Obj != null)
            {
                return Obj.ToString();
            }
            return base.ToString();
        }
        /// <summary>
        /// Each secure commit draws a new session key, so sealing the same object twice yields
        /// unequal capsules.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is SecCapsule<T>)
            {
                SecCapsule<T> o = (SecCapsule<T>)obj;
                if (IsSecure != o.IsSecure)
                {
                    return false;
                }
                if (IsSecure)
                {
                    if (!SecureSource.Equals(o.SecureSource))
                    {
                        return false;
                    }
                    if (SignID != o.SignID)
                    {
                        return false;
                    }
                    if (CryptID != o.CryptID)
                    {
                        return false;
                    }
                }
                else
                {
                    if (!object.Equals(OpenSource, o.OpenSource))
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
