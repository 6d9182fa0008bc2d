/*
 * Holds a database's materials, each wrapped in a SecCapsule, and exposes them as one read-only
 * list: Objects first, then a temporary tail of outside entries met while resolving references.
 * FilterObjectReference fills that tail and the unsupported-model messages, and ResetTempList
 * empties both. Signing, unsigning and committing walk Objects only, changing each material and
 * its capsule together.
 */
using TELVINO.ConTeSt.MiscNoSer;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc.Security;

namespace TELVINO.ConTeSt.Materials
{
    [CanonicalTarget("96DD30FE-4D9F-4B00-85FD-02BC5D955EDB", Scope.DatabaseFile)]
    public abstract class MAbsDatabase<T>: IReadOnlyList<SecCapsule<T>>
        where T: MAbsMaterial
    {
        /// <summary>
        /// Creates only the two temporary lists. DBType stays at its default and Objects stays
        /// null.
        /// </summary>
        protected MAbsDatabase(CanonicalTargetAttribute ct)
        {
            tempProblemObjects = new List<SecCapsule<T>>();
            TempProblemUnsupportedCorrections = new List<String>();
        }
        public MAbsDatabase(MDBTypeEnum dbtype)
        {
            DBType = dbtype;
            Objects = new List<SecCapsule<T>>();
            tempProblemObjects = new List<SecCapsule<T>>();
            TempProblemUnsupportedCorrections = new List<string>();
        }
        /// <summary>
        /// Each source entry goes into a new SecCapsule built from it. Temporary lists start empty
        /// rather than copied, and UseStructuredView carries over.
        /// </summary>
        public MAbsDatabase(MAbsDatabase<T> db)
        {
            DBType = db.DBType;
            Objects = new List<SecCapsule<T>>();
            foreach (var i in db.Objects)
                Objects.Add(new SecCapsule<T>(i));
            tempProblemObjects = new List<SecCapsule<T>>();
            TempProblemUnsupportedCorrections = new List<string>();
            UseStructuredView = db.UseStructuredView;
        }

        public abstract object Clone();
        public MDBTypeEnum DBType { get; private set; }
        public List<SecCapsule<T>> Objects { get; private set; }
        public SecCapsule<T> DefObject
        {
            get
            {
                // The first entry is the fallback used by FilterObjectReference. This returns null
                // when the list is empty.
                if (Objects.Count == 0) return null;
                return Objects[0];
            }
        }
        /// <summary>
        /// Both checks look at Objects only, so temporary entries never count.
        /// </summary>
        public bool HasSignedData
        => Objects.Any(x=> x.IsSecure);

        public bool HasConfidentialData
            => Objects.Any(x => x.Obj.IsConfidential);

        [CanonicalExclude]
        public List<String> TempProblemUnsupportedCorrections { get; private set; }
        [CanonicalExclude]
        private List<SecCapsule<T>> tempProblemObjects;

        public void ResetTempList()
        {
            tempProblemObjects.Clear();
            TempProblemUnsupportedCorrections.Clear();
        }
        public void AddFrom(MAbsDatabase<T> ad)
        {
            foreach (var i in ad.Objects)
            {
                SecCapsule<T> n = new SecCapsule<T>(i);
                // FileName is set on each copy from its source entry, so the added material's
                // GroupName shows that file.
                n.Obj.FileName = i.Obj.FileName;
                Objects.Add(n);
            }
        }

        /// <summary>
        /// Resolution order: a material whose runtime type is not a registered model for T gets a
        /// message and is replaced by DefObject. Otherwise an equal entry in Objects wins, then an
        /// equal temporary one. Failing both, obj itself is adopted into the temporary tail and
        /// marked IsTemporary, which adds the project label to its names. It then shows up through
        /// Count and the indexer until ResetTempList.
        /// </summary>
        public SecCapsule<T> FilterObjectReference(SecCapsule<T> obj)
        {
            if (!MAbsMaterial.IsModelSupported(typeof(T), obj.Obj))
            {
                TempProblemUnsupportedCorrections.Add
                    (String.Format(Xlator.XI("84320a63-a365-4cc4-9366-654164324fae", "{0} använder ogiltig materialmodell - det ersätts med {1}."), 
                           obj.Obj.Name, DefObject.Obj.Name));
                return DefObject;
            }
            SecCapsule<T> i = Objects.Find(x => x.Equals(obj));
            if (i != null) return i;
            i = tempProblemObjects.Find(x => x.Equals(obj));
            if (i != null) return i;
            tempProblemObjects.Add(obj);
            obj.Obj.IsTemporary = true;
            return obj;
        }

        public bool UseStructuredView { get; set; }

        public void SetSignedForPublishing(MPublisherCertificate cert, DateTime signdate, bool conf)
        {
            foreach (var m in Objects)
            {
                // Signing fields are set before the capsule is committed with the certificate's
                // keys, so the commit sees the signed state. From then on ProductName and
                // Description ignore writes.
                m.Obj.SetSigned(cert.Publisher, signdate, conf);
                m.CommitChangesBeforeSave(cert.EncryptionKeyID, cert.SigningKeyID, cert.EncryptionKey, cert.SigningKey);
            }
        }

        public void SetUnsigned()
        {
            foreach (var m in Objects)
            {
                m.Obj.SetUnsigned();
                m.SetUnsecure();
            }
        }

        public void CommitChangesBeforeSave()
        {
            foreach (var m in Objects)
            {
                m.CommitChangesBeforeSave();
            }
        }

        // IReadOnlyList<T>

        public SecCapsule<T> this[int index]
        {
            get
            {
                // With 3 objects and 2 temporary entries, index 4 maps to tempProblemObjects[1].
                if(index < Objects.Count)
                    return Objects[index];
                return tempProblemObjects[index - Objects.Count];
            }
        }

        public int Count
        {
            get
            {
                return Objects.Count + tempProblemObjects.Count;
            }
        }

        public IEnumerator<SecCapsule<T>> GetEnumerator()
        {
            return new Enumerator(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new Enumerator(this);
        }

        /// <summary>
        /// Reads Count and the indexer at every step, so temporary entries added during enumeration
        /// are still visited. Current throws before the first MoveNext and after the end.
        /// </summary>
        public class Enumerator : IEnumerator<SecCapsule<T>>
        {
            private MAbsDatabase<T> DB;
            private Int32 curIndex;


            public Enumerator(MAbsDatabase<T> db)
            {
                curIndex = -1;
                this.DB = db;
            }

            public SecCapsule<T> Current
            {
                get
                {
                    if (curIndex < 0 || curIndex >= DB.Count) throw new System.InvalidOperationException();
                    return DB[curIndex];
                }
            }

            public void Dispose()
            {
                DB = null;
            }

            object IEnumerator.Current
            {
                get { return Current; }
            }

            public Boolean MoveNext()
            {
                curIndex++;
                return curIndex < DB.Count;
            }

            public void Reset()
            {
                curIndex = -1;
            }

        }

    }
}
