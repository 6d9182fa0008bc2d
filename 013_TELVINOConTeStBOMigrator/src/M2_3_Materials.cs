/*
 * Rewrites canonical objects of five material families so that each plain material reference
 * becomes a capsule object, and renames members of several other object types. Dispatch compares
 * an object's type key with the static keys below and runs the conversions for the first match
 * only; objects matching no key are left untouched. Each conversion helper follows one pattern:
 * read a member, build new objects through the ICanonicalFactory, store them under a new name and
 * drop the old one. CreateSecOfMtrlFromMtrl is the single wrapping step that every conversion path
 * ends in.
 */
using TELVINO.ConTeSt.Serialization;
using System;
using System.Collections.Generic;

namespace TELVINO.ConTeSt.BOMigrator
{
    // Migration of MASt3.5 BOs (OSBOs) into MASt4 BOs (BOs with SSBO components). //////////////////////

    internal class M2_3_Materials : MUtils
    {
        // GUIDs and derived CanonicalTypeKeys ////////////////////
        private static TypeKey TK_MClimateTown = new GuidTypeKey("E865AA73-B3B3-4AFB-BEB5-205CDA64126A");
        /// <summary>
        /// The descriptor, capsule and database keys reuse the same three GUIDs in every family
        /// below. Only the second argument, the family's own key, tells them apart, so each group
        /// of keys must be built from its own family key.
        /// </summary>
        private static TypeKey TK_AbsObjDescr_MClimateTown = new GuidTypeKey("277946EF-001A-4D22-9F70-A5AC706CFEA1",
                                                                                         TK_MClimateTown);
        private static TypeKey TK_SecCapsule_MClimateTown = new GuidTypeKey("2E769A99-CBEA-4AB9-9015-8DA4AA990D50",
                                                                                         TK_MClimateTown);
        private static TypeKey TK_MAbsDatabase_MClimateTown = new GuidTypeKey("96DD30FE-4D9F-4B00-85FD-02BC5D955EDB",
                                                                                         TK_MClimateTown);
        /// <summary>
        /// Key for a generic list ("List`1" is the .NET name of a one-parameter generic) of this
        /// family's capsules, used for the collection that ListOfMtrlToListOfSecOfMtrl builds.
        /// </summary>
        private static TypeKey TK_ListSecCapsule_MClimateTown = new AliasTypeKey("List`1", 
                                                                                         TK_SecCapsule_MClimateTown);

        private static TypeKey TK_MAbsInsLayer = new GuidTypeKey("5A9C16D1-D99C-433F-A540-03AABFDE0F48");
        private static TypeKey TK_AbsObjDescr_MAbsInsLayer = new GuidTypeKey("277946EF-001A-4D22-9F70-A5AC706CFEA1",
                                                                                         TK_MAbsInsLayer);
        private static TypeKey TK_SecCapsule_MAbsInsLayer = new GuidTypeKey("2E769A99-CBEA-4AB9-9015-8DA4AA990D50",
                                                                                         TK_MAbsInsLayer);
        private static TypeKey TK_MAbsDatabase_MAbsInsLayer = new GuidTypeKey("96DD30FE-4D9F-4B00-85FD-02BC5D955EDB",
                                                                                         TK_MAbsInsLayer);
        private static TypeKey TK_ListSecCapsule_MAbsInsLayer = new AliasTypeKey("List`1", 
                                                                                         TK_SecCapsule_MAbsInsLayer);

        private static TypeKey TK_MAbsNonHydratingMaterial = new GuidTypeKey("044F420C-1277-477B-A378-5F9114E61948");
        private static TypeKey TK_AbsObjDescr_MAbsNonHydratingMaterial = new GuidTypeKey("277946EF-001A-4D22-9F70-A5AC706CFEA1",
                                                                                                    TK_MAbsNonHydratingMaterial);
        private static TypeKey TK_SecCapsule_MAbsNonHydratingMaterial = new GuidTypeKey("2E769A99-CBEA-4AB9-9015-8DA4AA990D50",
                                                                                                    TK_MAbsNonHydratingMaterial);
        private static TypeKey TK_MAbsDatabase_MAbsNonHydratingMaterial = new GuidTypeKey("96DD30FE-4D9F-4B00-85FD-02BC5D955EDB",
                                                                                                    TK_MAbsNonHydratingMaterial);
        private static TypeKey TK_ListSecCapsule_MAbsNonHydratingMaterial = new AliasTypeKey("List`1", 
                                                                                                    TK_SecCapsule_MAbsNonHydratingMaterial);

        private static TypeKey TK_MWind = new GuidTypeKey("BFB35F0E-3047-4E8E-9757-0E1B1577BB0A");
        private static TypeKey TK_AbsObjDescr_MWind = new GuidTypeKey("277946EF-001A-4D22-9F70-A5AC706CFEA1",
                                                                                  TK_MWind);
        private static TypeKey TK_SecCapsule_MWind = new GuidTypeKey("2E769A99-CBEA-4AB9-9015-8DA4AA990D50",
                                                                                  TK_MWind);
        private static TypeKey TK_MAbsDatabase_MWind = new GuidTypeKey("96DD30FE-4D9F-4B00-85FD-02BC5D955EDB",
                                                                                  TK_MWind);
        private static TypeKey TK_ListSecCapsule_MWind = new AliasTypeKey("List`1", 
                                                                                  TK_SecCapsule_MWind);
        
        private static TypeKey TK_MAbsYoungConcrete = new GuidTypeKey("094A3069-00F7-4ABC-9D07-8501F7A383C2");
        private static TypeKey TK_AbsObjDescr_MAbsYoungConcrete = new GuidTypeKey("277946EF-001A-4D22-9F70-A5AC706CFEA1",
                                                                                              TK_MAbsYoungConcrete);
        private static TypeKey TK_SecCapsule_MAbsYoungConcrete = new GuidTypeKey("2E769A99-CBEA-4AB9-9015-8DA4AA990D50",
                                                                                              TK_MAbsYoungConcrete);
        private static TypeKey TK_MAbsDatabase_MAbsYoungConcrete = new GuidTypeKey("96DD30FE-4D9F-4B00-85FD-02BC5D955EDB",
                                                                                              TK_MAbsYoungConcrete);
        private static TypeKey TK_ListSecCapsule_MAbsYoungConcrete = new AliasTypeKey("List`1", 
                                                                                              TK_SecCapsule_MAbsYoungConcrete);

        // HTK ////////////////////////////////////////////////////
        private static TypeKey TK_MMGenInsLayersDescr = new GuidTypeKey("384F39CD-93F3-41E3-8557-93D2EF9F91E6");
        /// <summary>
        /// Matched directly in Dispatch; its theLayers list is rebuilt from elements typed by the
        /// descriptor key above.
        /// </summary>
        private static TypeKey TK_HTCObject = new GuidTypeKey("2C2A8ABA-253F-4398-8214-2231CF9F362C");
        /// <summary>
        /// Type of the new Layers collection built by ListOfAbsInsLayerToListOfDescrGenInsLayers.
        /// </summary>
        private static TypeKey TK_ListMMGenInsLayersDescr = new AliasTypeKey("List`1",
                                                                            TK_MMGenInsLayersDescr);

        // Misc ///////////////////////////////////////////////////
        private static TypeKey TK_MAbsMaterial = new GuidTypeKey("6A59F44E-DC65-4303-AE42-8895CAF8B3B3");
        /// <summary>
        /// Matched in Dispatch only for member renames, so it needs no derived keys.
        /// </summary>
        private static TypeKey TK_MYoungConcreteME2020 = new GuidTypeKey("5114FE34-B1D3-4C29-9CEC-45034F255AC1");

        // Function call and implementation ///////////////////////
        internal static void Dispatch(CanonicalObject co, ICanonicalFactory cf)
        {
            // MClimateTown
            if (co.typeKey.Equals(TK_AbsObjDescr_MClimateTown))
            {
                // The descriptor's orgObj is wrapped in a capsule under OrgObj, while editObj is
                // only renamed and stays unwrapped.
                MtrlToSecOfMtrl(co, cf, "orgObj", "OrgObj", TK_SecCapsule_MClimateTown);
                ChangeName(co, cf, "editObj", "EditObj");
                // Each branch returns, so an object gets at most one branch even if later keys
                // were also to match.
                return;
            }
            if (co.typeKey.Equals(TK_MAbsDatabase_MClimateTown))
            {
                ChangeName(co, cf, "dbType", "DBType");
                // Each element of theObjects is wrapped on its own; a database holding three
                // materials ends up with an Objects collection of three capsules.
                ListOfMtrlToListOfSecOfMtrl(co, cf, "theObjects", "Objects",
                                            TK_ListSecCapsule_MClimateTown, TK_SecCapsule_MClimateTown);
                return;
            }
            // MAbsInsLayer
            if (co.typeKey.Equals(TK_AbsObjDescr_MAbsInsLayer))
            {
                MtrlToSecOfMtrl(co, cf, "orgObj", "OrgObj", TK_SecCapsule_MAbsInsLayer);
                ChangeName(co, cf, "editObj", "EditObj");
                return;
            }
            if (co.typeKey.Equals(TK_MAbsDatabase_MAbsInsLayer))
            {
                ChangeName(co, cf, "dbType", "DBType");
                ListOfMtrlToListOfSecOfMtrl(co, cf, "theObjects", "Objects",
                                            TK_ListSecCapsule_MAbsInsLayer, TK_SecCapsule_MAbsInsLayer);
                return;
            }
            // MAbsNonHydratingMaterial
            if (co.typeKey.Equals(TK_AbsObjDescr_MAbsNonHydratingMaterial))
            {
                MtrlToSecOfMtrl(co, cf, "orgObj", "OrgObj", TK_SecCapsule_MAbsNonHydratingMaterial);
                ChangeName(co, cf, "editObj", "EditObj");
                return;
            }
            if (co.typeKey.Equals(TK_MAbsDatabase_MAbsNonHydratingMaterial))
            {
                ChangeName(co, cf, "dbType", "DBType");
                ListOfMtrlToListOfSecOfMtrl(co, cf, "theObjects", "Objects",
                                            TK_ListSecCapsule_MAbsNonHydratingMaterial, TK_SecCapsule_MAbsNonHydratingMaterial);
                return;
            }
            // MWind
            if (co.typeKey.Equals(TK_AbsObjDescr_MWind))
            {
                MtrlToSecOfMtrl(co, cf, "orgObj", "OrgObj", TK_SecCapsule_MWind);
                ChangeName(co, cf, "editObj", "EditObj");
                return;
            }
            if (co.typeKey.Equals(TK_MAbsDatabase_MWind))
            {
                ChangeName(co, cf, "dbType", "DBType");
                ListOfMtrlToListOfSecOfMtrl(co, cf, "theObjects", "Objects", 
                                            TK_ListSecCapsule_MWind, TK_SecCapsule_MWind);
                return;
            }
            // MAbsYoungConcrete
            if (co.typeKey.Equals(TK_AbsObjDescr_MAbsYoungConcrete))
            {
                MtrlToSecOfMtrl(co, cf, "orgObj", "OrgObj", TK_SecCapsule_MAbsYoungConcrete);
                ChangeName(co, cf, "editObj", "EditObj");
                return;
            }
            if (co.typeKey.Equals(TK_MAbsDatabase_MAbsYoungConcrete))
            {
                ChangeName(co, cf, "dbType", "DBType");
                ListOfMtrlToListOfSecOfMtrl(co, cf, "theObjects", "Objects",
                                            TK_ListSecCapsule_MAbsYoungConcrete, TK_SecCapsule_MAbsYoungConcrete);
                return;
            }
            // HTCObject //////
            if (co.typeKey.Equals(TK_HTCObject))
            {
                // The two scalar members are renamed first; the layer list is then rebuilt under a
                // new name.
                ChangeName(co, cf, "theHTC", "HTC");
                ChangeName(co, cf, "useLayers", "UseLayers");                
                // Each element of theLayers becomes a full descriptor rather than a bare capsule;
                // see CreateDescrGenInsLayersFromAbsInsLayer.
                ListOfAbsInsLayerToListOfDescrGenInsLayers(co, cf, "theLayers", "Layers");
                return;
            }

            // MAbsMaterial ///
            if (co.typeKey.Equals(TK_MAbsMaterial))
            {
                // For MAbsMaterial only this one member changes.
                ChangeName(co, cf, "localName", "productName");
                return;
            }
            if (co.typeKey.Equals(TK_MYoungConcreteME2020))
            {
                // Two members get new names, and the last two change only the case of their first
                // letter.
                ChangeName(co, cf, "RadiusBaseSorption", "CurvatureBaseSorption");
                ChangeName(co, cf, "RadiusBaseTransport", "CurvatureBaseTransport");
                ChangeName(co, cf, "Fcc28DFactor", "fcc28DFactor");
                ChangeName(co, cf, "Fcc28DFactorn", "fcc28DFactorn");
                return;
            }
        }

        // Conversion functions ///////////////////////////////////
        internal static void MtrlToSecOfMtrl(CanonicalObject co, ICanonicalFactory cf, 
                                            string namefrom, string nameto, TypeKey tksecofmtrl)
        {
            // The bool result is ignored; val stays null when the member is absent or holds null,
            // and in both cases the object is left unchanged.
            co.TryGetValue(namefrom, out ICanonicalEntity val);
            if (val != null)
            {
                CanonicalObject cv = CreateSecOfMtrlFromMtrl(val, cf, tksecofmtrl);
                // The old member is removed before the new one is added, so the object ends with a
                // capsule under nameto and no namefrom entry.
                co.Remove(namefrom);
                co.Add(nameto, cv);
            }
        }

        /// <summary>
        /// Replaces a list member with a new collection of the given list key, in which each
        /// original element is wrapped in its own capsule.
        /// </summary>
        internal static void ListOfMtrlToListOfSecOfMtrl(CanonicalObject co, ICanonicalFactory cf,
                                                       string namefrom, string nameto, 
                                                       TypeKey tklistofsecofmtrl, TypeKey tksecofmtrl)
        {
            CanonicalCollection cc = cf.NewCanonicalCollection(tklistofsecofmtrl);
            co.TryGetValue(namefrom, out ICanonicalEntity val);
            var t = val;
            // Requires namefrom to exist and hold a List<ICanonicalEntity>, because the cast and
            // the loop run without a null check. An empty list still yields an empty collection
            // under nameto.
            foreach (ICanonicalEntity c in (List<ICanonicalEntity>)t)
            {
                cc.Add(CreateSecOfMtrlFromMtrl(c, cf, tksecofmtrl));
            }
            // Here the new member is added before the old one is removed, the reverse order of
            // MtrlToSecOfMtrl.
            co.Add(nameto, cc);
            co.Remove(namefrom);
        }

        /// <summary>
        /// Builds a capsule of the given key whose only member, OpenSource, holds ce as passed. For
        /// example, a climate-town material m becomes an object typed TK_SecCapsule_MClimateTown
        /// that holds OpenSource = m.
        /// </summary>
        internal static CanonicalObject CreateSecOfMtrlFromMtrl(ICanonicalEntity ce, ICanonicalFactory cf, TypeKey tksecofmtrl)
        {
            CanonicalObject cs = cf.NewCanonicalObject(tksecofmtrl);
            cs.Add("OpenSource", ce);
            return cs;
        }


        /// <summary>
        /// Builds a generated-layers descriptor around one layer entity, reproducing the structure
        /// that a migrated MAbsInsLayer descriptor has.
        /// </summary>
        internal static CanonicalObject CreateDescrGenInsLayersFromAbsInsLayer(ICanonicalEntity ce, ICanonicalFactory cf)
        { // From MAbsInsLayer: Contains shared code.
            CanonicalObject cd = cf.NewCanonicalObject(TK_MMGenInsLayersDescr);
            CanonicalObject co = cf.NewCanonicalObject(TK_AbsObjDescr_MAbsInsLayer);
            // The descriptor holds the layer only through its base type object, an AbsObjDescr of
            // MAbsInsLayer.
            cd.baseTypeObject = co;
            // This gives the same shape that Dispatch produces from an existing MAbsInsLayer
            // descriptor, with OrgObj as a capsule and EditObj as the bare entity. The same ce is
            // therefore referenced twice, once inside the capsule and once as EditObj.
            co.Add("OrgObj", CreateSecOfMtrlFromMtrl(ce, cf, TK_SecCapsule_MAbsInsLayer));
            co.Add("EditObj", ce);
            return cd;
        }

        /// <summary>
        /// Works like ListOfMtrlToListOfSecOfMtrl, but each element becomes a descriptor and the
        /// list key is fixed.
        /// </summary>
        internal static void ListOfAbsInsLayerToListOfDescrGenInsLayers(CanonicalObject co, ICanonicalFactory cf,
                                                                        string namefrom, string nameto)
        {
            CanonicalCollection cc = cf.NewCanonicalCollection(TK_ListMMGenInsLayersDescr);
            co.TryGetValue(namefrom, out ICanonicalEntity val);
            var t = val;
            // As in the other list conversion, namefrom must exist and hold a
            // List<ICanonicalEntity>.
            foreach (ICanonicalEntity ce in (List<ICanonicalEntity>)t)
            {
                cc.Add(CreateDescrGenInsLayersFromAbsInsLayer(ce, cf));
            }
            // The new collection is added before the old member is removed.
            co.Add(nameto, cc);
            co.Remove(namefrom);
        }
    }
}
