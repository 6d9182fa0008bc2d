/*
 * Carries the result of SecureStreamEncode: the payload bytes, the RSA-encrypted session key and
 * IV, and an RSA signature over the payload. HasData requires all four arrays, and equality
 * compares them by content.
 */
using System;
using System.Linq;
using System.Security.Cryptography;

using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.Misc.Security
{
    [CanonicalTarget("E1597FCB-3F3B-4A11-8EFC-45B5ED921DEB")]
    public class SecureStreamData : IEquatable<SecureStreamData>
    {
        public byte[] SEK { get; set; }
        public byte[] SEIV { get; set; }
        public byte[] SignedHash { get; set; }
        public byte[] Data { get; set; }
        public bool HasData
        {
            get
            {
                return SEK != null
                    && SEIV != null
                    && SignedHash != null
                    && Data != null;
            }
        }
        protected SecureStreamData(CanonicalTargetAttribute cta)
        {
        }
        public SecureStreamData()
        {
        }
        /// <summary>
        /// Deep-copies each array so the copy can change independently. All four arrays must be
        /// non-null, or Clone is called on null and throws.
        /// </summary>
        public SecureStreamData(SecureStreamData d)
        {
            SEK = (byte[])d.SEK.Clone();
            SEIV = (byte[])d.SEIV.Clone();
            SignedHash = (byte[])d.SignedHash.Clone();
            Data = (byte[])d.Data.Clone();
        }

        public override bool Equals(object obj)
        {
            return obj is SecureStreamData && Equals((SecureStreamData)obj);
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        public bool Equals(SecureStreamData o)
        {
            if (o == null)
            {
                return false;
            }
            // When either side lacks any of the four arrays, only that fact is compared. Two such
            // instances are equal whatever their Data holds; for example, two unencrypted results
            // with different payloads are equal.
            if (HasData != o.HasData)
            {
                return false;
            }
            if (HasData)
            {
                if (!SEK.SequenceEqual(o.SEK))
                {
                    return false;
                }
                if (!SEIV.SequenceEqual(o.SEIV))
                {
                    return false;
                }
                if (!SignedHash.SequenceEqual(o.SignedHash))
                {
                    return false;
                }
                if (!Data.SequenceEqual(o.Data))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
