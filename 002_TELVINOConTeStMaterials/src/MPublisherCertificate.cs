/*
 * Holds a publisher name, an expiry time and two identifier/key string pairs, one for encryption
 * and one for signing, and can copy itself through ICloneable. IsValid requires every string to be
 * non-empty and the current local time to be at or before ValidUntil.
 */
using System;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.Materials
{
    [CanonicalTarget("105A1AF8-C306-467C-881A-6C76D62C2377",Scope.Published)]
    public class MPublisherCertificate : ICloneable
    {
        public string Publisher { get; set; }
        public DateTime ValidUntil { get; set; }
        public string EncryptionKeyID { get; set; }
        public string EncryptionKey { get; set; }
        public string SigningKeyID { get; set; }
        public string SigningKey { get; set; }

        /// <summary>
        /// Leaves every property at its default value: null strings and the default DateTime.
        /// </summary>
        protected MPublisherCertificate(CanonicalTargetAttribute cta)
        {
        }

        public MPublisherCertificate()
        {
        }

        /// <summary>
        /// Copies each property one by one, so the copy refers to the same string instances as c.
        /// </summary>
        public MPublisherCertificate(MPublisherCertificate c)
        {
            this.Publisher = c.Publisher;
            this.ValidUntil = c.ValidUntil;
            this.EncryptionKeyID = c.EncryptionKeyID;
            this.EncryptionKey = c.EncryptionKey;
            this.SigningKeyID = c.SigningKeyID;
            this.SigningKey = c.SigningKey;
        }

        /// <summary>
        /// Indikerar om detta certifikat är komplett och fortfarande giltigt.
        /// </summary>
        public bool IsValid
        {
            get
            {
                // The checks stop at the first null or empty string. Any missing name, identifier
                // or key makes the certificate invalid, whatever ValidUntil holds.
                if (this.Publisher == null || this.Publisher == "")
                    return false;
                if (this.EncryptionKeyID == null || this.EncryptionKeyID == "")
                    return false;
                if (this.EncryptionKey == null || this.EncryptionKey == "")
                    return false;
                if (this.SigningKeyID == null || this.SigningKeyID == "")
                    return false;
                if (this.SigningKey == null || this.SigningKey == "")
                    return false;
                // Compares against local DateTime.Now, and equality still counts as valid. A
                // certificate whose ValidUntil equals the current instant passes.
                return DateTime.Now <= this.ValidUntil;
            }
        }
        public object Clone()
        {
            // Clone returns an object built by the copy constructor.
            return new MPublisherCertificate(this);
        }
    }
}
