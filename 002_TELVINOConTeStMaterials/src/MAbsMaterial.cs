/*
 * Defines the shared base of material definitions: identity, signing state, validity dates, the
 * report-description flow, and a static registry of the concrete model types each abstract
 * material family accepts. Signing locks ProductName and Description, whose setters then silently
 * ignore writes. Equality combines product name, description and a subclass parameter comparison.
 * MModelDef pairs a registered model type with its display name and can build an instance of it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;

namespace TELVINO.ConTeSt.Materials
{
    public class MModelDef
    {
        public Type ModelType { get; private set; }
        public String Name { get; private set; }

        public MModelDef(Type mt, String name)
        {
            ModelType = mt;
            Name = name;
        }

        public override string ToString()
            => Name;

        /// <summary>
        /// Uses the public parameterless constructor through reflection. A model type without one
        /// yields null.
        /// </summary>
        public Object Create()
        {
            var ct = ModelType.GetConstructor(Type.EmptyTypes);
            if (ct == null) return null;
            return ct.Invoke(null);
        }

    }

    [CanonicalTarget("6A59F44E-DC65-4303-AE42-8895CAF8B3B3", Scope.DatabaseFile)]
    public abstract class MAbsMaterial : IChangable, ICloneable
    {

        /// <summary>
        /// Sets only FileName. The description stays null and productName keeps its empty initial
        /// value.
        /// </summary>
        protected MAbsMaterial(CanonicalTargetAttribute ct)
        {
            FileName = "";
        }
        public MAbsMaterial()
        {
            FileName = "";
            IsTemporary = false;
        }
        public MAbsMaterial(string name, string descr)
        {
            FileName = "";
            IsTemporary = false;
            productName = name;
            theDescription = descr;
        }

        /// <summary>
        /// Copies the descriptive and validity fields but sets IsSigned to false, so the target
        /// stays editable. SignedDate, SignedByPublisher and IsTemporary are not copied.
        /// </summary>
        public void SetTo(MAbsMaterial m)
        {
            FileName = m.FileName;
            productName = m.productName;
            theDescription = m.theDescription;
            IsConfidential = m.IsConfidential;
            IsSigned = false;
            ValidFrom = m.ValidFrom;
            HasValidFrom = m.HasValidFrom;
            ValidTo = m.ValidTo;
            HasValidTo = m.HasValidTo;
            IsHistorical = m.IsHistorical;
        }

        public Object Clone()
        {
            return (this.GetClone());
        }

        [CanonicalExclude]
        public String FileName { get; set; }
        public abstract MAbsMaterial GetClone();


        public bool IsSigned { get; private set; }
        public DateTime SignedDate { get; private set; }
        public String SignedByPublisher { get; private set; }
        public bool IsConfidential { get; private set; }
        public bool HasValidFrom { get; set; } = false;
        public bool HasValidTo { get; set; } = false;
        public bool IsHistorical { get; set; } = false;
        /// <summary>
        /// Publisher urn:oid:x.x.x.x: yyyy-mm-dd, public/confidential
        /// </summary>
        public void SetSigned(String publisher, DateTime timestamp, Boolean confidential)
        {
            IsSigned = true;
            IsConfidential = confidential;
            SignedDate = timestamp;
            SignedByPublisher = publisher;
        }

        /// <summary>
        /// Also clears confidentiality, stamps SignedDate with the current time and empties the
        /// publisher.
        /// </summary>
        public void SetUnsigned()
        {
            IsSigned = false;
            IsConfidential = false;
            SignedDate = DateTime.Now;
            SignedByPublisher = "";
        }

        [CanonicalExclude]
        public bool IsTemporary { get; set; }

        public string ProductName
        {
            get { return productName; }
            // A write made while signed is dropped with no error. CanChange reports the same
            // condition.
            set { if (!IsSigned) productName = value; }
        }

        public string SignString // empty if not signed
        {
            get
            {
                if (!IsSigned) return "";
                return SignedByPublisher + " " + VarDefDT.FormatWithDate(SignedDate);
            }
        }

        public virtual string AnnotationString => "";

        public virtual string ProductNameWithSign // name with signing appended
        {
            get
            {
                // ProductName "Mix" with an empty annotation becomes "Mix (P d)" when signed by P,
                // where d is the formatted SignedDate.
                if (IsSigned) return ProductName + AnnotationString + " (" + SignString + ")";
                return ProductName + AnnotationString;
            }
        }

        public String GroupName
        {
            get
            {
                // Database entries are grouped by file. Temporary ones get a translated label,
                // which DBObjectName also puts before Name and ToString shows.
                if (!IsTemporary) return FileName;
                return Xlator.XI("ad3ff844-86aa-45a8-9427-0c9170131222", "(från projektet)");
            }
        }

        public virtual String Name
        {
            get { return ProductNameWithSign; }
        } // quick access shorcut, flavours may define differently

        public string DBObjectName
        {
            get
            {
                if (IsTemporary)
                    return Xlator.XI("8f6a554f-939b-4ef2-844f-3dd7118d3e6f", "(från projektet)") + " " + Name;
                return Name;
            }
        }

        public String Description
        {
            get
            {
                return theDescription;
            }
            set
            {
                if (!IsSigned)
                    theDescription = value;
            }
        }
        private String theDescription;
        private String productName = "";

        // IChangable
        public bool CanChange { get { return !IsSigned; } }

        public override string ToString()
        {
            return DBObjectName;
        }

        /// <summary>
        /// Signing, validity, file name and the temporary flag are ignored. GetHashCode hashes only
        /// ProductName, which Equals requires to match, so equal objects hash alike.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is MAbsMaterial)
            {
                MAbsMaterial o = obj as MAbsMaterial;
                if (!ProductName.Equals(o.ProductName)) return false;
                if (!Description.Equals(o.Description)) return false;
                if (!HasSameParameters(o)) return false;
                return true;
            }
            else
                return false;
        }

        public override int GetHashCode()
        {
            return ProductName.GetHashCode();
        }

 
        public abstract Boolean HasSameParameters(MAbsMaterial obj);

        //
        // Model detail support
        //
        public static Dictionary<Type, List<MModelDef>> SupportedModels { get; private set; }
        public static Dictionary<Type, List<MModelDef>> CanCreateModels { get; private set; }

        static MAbsMaterial()
        {
            // Both registries are seeded with empty lists for seven abstract families. A seeded
            // family supports no model until AddSupportedModel registers one.
            SupportedModels = new Dictionary<Type, List<MModelDef>>();
            SupportedModels[typeof(MAbsInsLayer)] = new List<MModelDef>();
            SupportedModels[typeof(MAbsNonHydratingMaterial)] = new List<MModelDef>();
            SupportedModels[typeof(MAbsYoungConcrete)] = new List<MModelDef>();
            SupportedModels[typeof(MAbsSurfaceLayerME)] = new List<MModelDef>();
            SupportedModels[typeof(MAbsScreedPrimerME)] = new List<MModelDef>();
            SupportedModels[typeof(MAbsSLGlueME)] = new List<MModelDef>();
            SupportedModels[typeof(MAbsNonHydratingMaterialME)] = new List<MModelDef>();

            CanCreateModels = new Dictionary<Type, List<MModelDef>>();
            CanCreateModels[typeof(MAbsInsLayer)] = new List<MModelDef>();
            CanCreateModels[typeof(MAbsNonHydratingMaterial)] = new List<MModelDef>();
            CanCreateModels[typeof(MAbsYoungConcrete)] = new List<MModelDef>();
            CanCreateModels[typeof(MAbsSurfaceLayerME)] = new List<MModelDef>();
            CanCreateModels[typeof(MAbsScreedPrimerME)] = new List<MModelDef>();
            CanCreateModels[typeof(MAbsSLGlueME)] = new List<MModelDef>();
            CanCreateModels[typeof(MAbsNonHydratingMaterialME)] = new List<MModelDef>();
        }

        /// <summary>
        /// absmtrl must be a seeded key, otherwise the dictionary indexer throws
        /// KeyNotFoundException. With cancreate, the same definition is also listed under
        /// CanCreateModels.
        /// </summary>
        public static void AddSupportedModel(Type absmtrl, Type model, String name, Boolean cancreate)
        {
            MModelDef def = new MModelDef(model, name);
            SupportedModels[absmtrl].Add(def);
            if (cancreate) CanCreateModels[absmtrl].Add(def);
        }

        /// <summary>
        /// Unseeded families are unrestricted. In a seeded family the material's exact runtime type
        /// must be registered; a subclass of a registered type does not match.
        /// MAbsDatabase.FilterObjectReference uses this to replace unsupported references.
        /// </summary>
        public static Boolean IsModelSupported(Type absmtrl, MAbsMaterial mtrl)
        {
            if (!SupportedModels.ContainsKey(absmtrl)) return true; // if not limited, all are supported
            return SupportedModels[absmtrl].Any(x => x.ModelType.Equals(mtrl.GetType()));
        }

        /// <summary>
        /// Same rule, checked against CanCreateModels.
        /// </summary>
        public static Boolean CanCloneModel(Type absmtrl, MAbsMaterial mtrl)
        {
            if (!CanCreateModels.ContainsKey(absmtrl)) return true; // if not limited, all are supported
            return CanCreateModels[absmtrl].Any(x => x.ModelType.Equals(mtrl.GetType()));
        }

        //
        // Detail support
        //
        /// <summary>
        /// Produce description for report - NO usage of RealTimePoint (user interface)
        /// </summary>
        protected abstract void PrepareRepDescrOpen(List<MIReportTextRow> listrows, int curtab);

        /// <summary>
        /// Produce description for report, confidential
        /// </summary>
        protected virtual void PrepareRepDescrConfidential(List<MIReportTextRow> listrows, int curtab) { }

        /// <summary>
        /// Produce description for report
        /// </summary>
        public void GetRepDescr(List<MIReportTextRow> listrows, int curtab, Boolean includename = true, Boolean includesigning = true)
        {
            // The heading row is Name, plus the formatted signing date and publisher when signed
            // and includesigning is set. The confidential or open detail follows, chosen by
            // IsConfidential. This overload writes no validity rows.
            if (includename)
            {
                String s;
                if (includesigning && IsSigned)
                {
                    s = String.Format("{0}, Utgiven {1} av {2}", Name, VariableHandler.RealTimePoint.Format(SignedDate), SignedByPublisher);
                }
                else
                {
                    s = Name;
                }
                listrows.Add(MIReportTextRow.GetTextParagraph(s, curtab));
            }
            if (IsConfidential)
                PrepareRepDescrConfidential(listrows, curtab);
            else
                PrepareRepDescrOpen(listrows, curtab);
        }

        protected abstract void PrepareRepDescrOpen(List<MIReportTextRow> listrows, int curtab, MAbsMaterial edited);
        protected virtual void PrepareRepDescrConfidential(List<MIReportTextRow> listrows, int curtab, MAbsMaterial edited) { }
        /// <summary>
        /// Like the overload above, but adds validity and historical rows under the heading, only
        /// when includename is set. It passes edited to the three-argument hooks and falls back to
        /// the two-argument ones when edited is null.
        /// </summary>
        public void GetRepDescr(List<MIReportTextRow> listrows, int curtab, MAbsMaterial edited, Boolean includename = true, Boolean includesigning = true)
        {
            if (includename)
            {
                String s;
                if (includesigning && IsSigned)
                {
                    s = String.Format("{0}, Utgiven {1} av {2}", Name, VariableHandler.RealTimePoint.Format(SignedDate), SignedByPublisher);
                }
                else
                {
                    s = Name;
                }
                listrows.Add(MIReportTextRow.GetTextParagraph(s, curtab));
                if (HasValidFrom) listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.X("Materialdefinitionen giltig fr.o.m. : {0}"), VarDefDT.FormatWithDate(ValidFrom)), curtab));
                if (HasValidTo) listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.X("Materialdefinitionen giltig t.o.m. : {0}"), VarDefDT.FormatWithDate(ValidTo)), curtab));
                if (IsHistorical) listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.X("Materialdefinitionen betraktas som historisk")), curtab));
            }
            if (IsConfidential)
            {
                if (edited != null)
                    PrepareRepDescrConfidential(listrows, curtab, edited);
                else
                    PrepareRepDescrConfidential(listrows, curtab);
            }
            else
            {
                if (edited != null)
                    PrepareRepDescrOpen(listrows, curtab, edited);
                else
                    PrepareRepDescrOpen(listrows, curtab);
            }
        }

        /// <summary>
        /// Both default to the construction time and are reported only when HasValidFrom or
        /// HasValidTo is set.
        /// </summary>
        public DateTime ValidFrom { get; set; } = DateTime.Now;
        public DateTime ValidTo { get; set; } = DateTime.Now;

        /// <summary>
        /// Forwards to MIReportTextRow, with the original value only here and with both original
        /// and edited in the next overload.
        /// </summary>
        public void RepOut<T>(VarDef<T> vardef, T org, List<MIReportTextRow> listrows, int curtab)
        {
            MIReportTextRow.RepOut<T>(vardef, org, listrows, curtab);
        }

        public void RepOut<T>(VarDef<T> vardef, T org, T edited, List<MIReportTextRow> listrows, int curtab)
        {
            MIReportTextRow.RepOut<T>(vardef, org, edited, listrows, curtab);
        }
    }
}
