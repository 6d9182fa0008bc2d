/*
 * Pairs a material held in a database capsule with a separate clone that gets edited, so the edit
 * can be compared with the original, reported against it or reset to it. The generic base keeps
 * the capsule in OrgObj and the clone in EditObj. Each derived class fixes the material type and
 * the MtrlCenter database it belongs to. Those databases supply the starting material through
 * their default objects. Each derived class's PostRealizeAction swaps the capsule for the one that
 * database's FilterObjectReference returns, leaving EditObj untouched, so edits made before the
 * swap survive it.
 */
using System.Collections.Generic;

using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Misc.Security;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.MtrlManager
{
    /// <summary>
    /// Every path shown here that fills EditObj from a material clones it first, so OrgObj.Obj and
    /// EditObj are separate objects.
    /// </summary>
    [CanonicalTarget("277946EF-001A-4D22-9F70-A5AC706CFEA1", Scope.Global)]
    public class AbsObjDescr<T> where T: MAbsMaterial
    {
        /// <summary>
        /// The capsule as the database holds it; copies made through the copy constructor share
        /// this same reference.
        /// </summary>
        public SecCapsule<T>    OrgObj  { get; protected set; }
        /// <summary>
        /// Null when the capsule was null the last time it was set, or when copied from a
        /// descriptor whose edit copy was null.
        /// </summary>
        public T                EditObj { get; protected set; }

        /// <summary>
        /// Sets nothing, so both properties stay null; derived classes reach it through their own
        /// protected constructors that take the same attribute type.
        /// </summary>
        protected AbsObjDescr(CanonicalTargetAttribute ct) { }
        public AbsObjDescr(SecCapsule<T> c)
        {
            SetObject(c);
        }
        /// <summary>
        /// The copy shares the source's capsule but gets its own clone of the source's edit copy,
        /// so edits in one descriptor never reach the other; a null edit copy stays null.
        /// </summary>
        public AbsObjDescr(AbsObjDescr<T> c)
        {
            OrgObj  = c.OrgObj;
            if(c.EditObj != null)
                 EditObj = (T)c.EditObj.GetClone();
            else EditObj = null;
        }
        /// <summary>
        /// Any earlier edits are dropped. A null capsule gives a null edit copy; a non-null capsule
        /// must hold a material, since its Obj is cloned at once.
        /// </summary>
        public void SetObject(SecCapsule<T> c)
        {
            OrgObj  = c;
            if(OrgObj != null)
                 EditObj = (T)OrgObj.Obj.GetClone();
            else EditObj = null;
        }

        /// <summary>
        /// With no capsule this is false even when EditObj is set. Otherwise it is true when the
        /// original's Equals rejects the edit copy, and a null EditObj is passed straight to that
        /// Equals.
        /// </summary>
        public bool IsEdited
        {
            get
            {
                if(OrgObj == null) return false;
                return ! OrgObj.Obj.Equals(EditObj);
            }
        }
        /// <summary>
        /// Throws the edits away by cloning the original anew, the same rule SetObject uses but
        /// keeping the current capsule.
        /// </summary>
        public void SetToOriginal()
        {
            if(OrgObj != null)
                 EditObj = (T)OrgObj.Obj.GetClone();
            else EditObj = null;
        }

        /// <summary>
        /// The original builds the rows and is handed the edit copy to describe against; OrgObj
        /// must be set, or this throws.
        /// </summary>
        public void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
        {
            OrgObj.Obj.GetRepDescr(listrows, curtab, EditObj, true, true);
        }
        /// <summary>
        /// The edit copy's text wins over the capsule's; with neither set, object's own ToString
        /// gives the type name.
        /// </summary>
        public override string ToString()
        {
            if(EditObj != null)  return EditObj.ToString();
            if(OrgObj != null)   return OrgObj.ToString();
            return base.ToString();
        }
    }

    /// <summary>
    /// The only derived class here with a copy constructor; it serves the general insulation-layer
    /// database.
    /// </summary>
    [CanonicalTarget("384F39CD-93F3-41E3-8557-93D2EF9F91E6", Scope.Global)]
    public class MMGenInsLayersDescr : AbsObjDescr<MAbsInsLayer>, IPostRealize
    {
        protected MMGenInsLayersDescr(CanonicalTargetAttribute ct) : base(ct) {}
        /// <summary>
        /// The default object is read from MtrlCenter.Instance at construction, so the descriptor
        /// starts as an unedited clone of it.
        /// </summary>
        public MMGenInsLayersDescr() : base(MtrlCenter.Instance.GenInsLayersDB.DefObject) { }
        public MMGenInsLayersDescr(SecCapsule<MAbsInsLayer> m): base(m) { }
        public MMGenInsLayersDescr(MMGenInsLayersDescr m): base(m)    { }
        /// <summary>
        /// EditObj is kept, not re-cloned, so after this IsEdited compares it with the material of
        /// whatever capsule FilterObjectReference returned.
        /// </summary>
        public void PostRealizeAction()
        {
            OrgObj = MtrlCenter.Instance.GenInsLayersDB.FilterObjectReference(OrgObj);
        }
    }
    [CanonicalTarget("D2FD1429-9043-4515-BE86-8EBABCABFBD6", Scope.Global)]
    public class MMConvFormDescr : AbsObjDescr<MAbsInsLayer>, IPostRealize
    {
        protected MMConvFormDescr(CanonicalTargetAttribute ct) : base(ct) {}
        public MMConvFormDescr() : base(MtrlCenter.Instance.ConvFormDB.DefObject) { }
        public MMConvFormDescr(SecCapsule<MAbsInsLayer> m) : base(m) { } 
        public void PostRealizeAction()
        {
            OrgObj = MtrlCenter.Instance.ConvFormDB.FilterObjectReference(OrgObj);
        }
    }
    [CanonicalTarget("0788BD21-BC3C-4A61-85B6-7D7E1AA46348", Scope.Global)]
    public class MMCoolingPipeDescr : AbsObjDescr<MAbsInsLayer>, IPostRealize
    {
        protected MMCoolingPipeDescr(CanonicalTargetAttribute ct) : base(ct) {}
        public MMCoolingPipeDescr() : base(MtrlCenter.Instance.CoolingPipeDB.DefObject) { }
        public MMCoolingPipeDescr(SecCapsule<MAbsInsLayer> m) : base(m) { } 
        public void PostRealizeAction()
        {
            OrgObj = MtrlCenter.Instance.CoolingPipeDB.FilterObjectReference(OrgObj);
        }
    }
    [CanonicalTarget("3B4CBA28-C4EF-437F-A18E-31C5060317FB", Scope.Global)]
    public class MMCoveringDescr : AbsObjDescr<MAbsInsLayer>, IPostRealize
    {
        protected MMCoveringDescr(CanonicalTargetAttribute ct) : base(ct) {}
        public MMCoveringDescr() : base(MtrlCenter.Instance.CoveringDB.DefObject) { }
        public MMCoveringDescr(SecCapsule<MAbsInsLayer> m) : base(m) { } 
        public void PostRealizeAction()
        {
            OrgObj = MtrlCenter.Instance.CoveringDB.FilterObjectReference(OrgObj);
        }
    }
    /// <summary>
    /// Screed uses the ME non-hydrating type, not MAbsNonHydratingMaterial, and reads ScreedMEDB.
    /// </summary>
    [CanonicalTarget("2AF5A6B0-87E3-4AE7-BA65-5A3F83C8A159", Scope.Global)]
    public class MMScreedDescr : AbsObjDescr<MAbsNonHydratingMaterialME>, IPostRealize
    {
        protected MMScreedDescr(CanonicalTargetAttribute ct) : base(ct) {}
        public MMScreedDescr() : base(MtrlCenter.Instance.ScreedMEDB.DefObject) { }
        public MMScreedDescr(SecCapsule<MAbsNonHydratingMaterialME> m): base(m) { } 
        public void PostRealizeAction()
        {
            OrgObj = MtrlCenter.Instance.ScreedMEDB.FilterObjectReference(OrgObj);
        }
    }
    [CanonicalTarget("5D7C7B29-7975-4CC4-8B88-2DFF682E52ED", Scope.Global)]
    public class MMSLGlueMEDescr : AbsObjDescr<MAbsSLGlueME>, IPostRealize
    {
        protected MMSLGlueMEDescr(CanonicalTargetAttribute ct) : base(ct) {}
        public MMSLGlueMEDescr() : base(MtrlCenter.Instance.SLGlueMEDB.DefObject) { }
        public MMSLGlueMEDescr(SecCapsule<MAbsSLGlueME> m): base(m) { } 
        public void PostRealizeAction()
        {
            OrgObj = MtrlCenter.Instance.SLGlueMEDB.FilterObjectReference(OrgObj);
        }
    }
    [CanonicalTarget("B725258D-5719-42A2-82E7-C9673854CBFF", Scope.Global)]
    public class MMScreedPrimerMEDescr : AbsObjDescr<MAbsScreedPrimerME>, IPostRealize
    {
        protected MMScreedPrimerMEDescr(CanonicalTargetAttribute ct) : base(ct) {}
        public MMScreedPrimerMEDescr() : base(MtrlCenter.Instance.ScreedPrimerMEDB.DefObject) { }
        public MMScreedPrimerMEDescr(SecCapsule<MAbsScreedPrimerME> m): base(m) { } 
        public void PostRealizeAction()
        {
            OrgObj = MtrlCenter.Instance.ScreedPrimerMEDB.FilterObjectReference(OrgObj);
        }
    }
    [CanonicalTarget("3D122F20-D35F-4F0D-9E77-85F1928D3CE6", Scope.Global)]
    public class MMSurfaceLayerMEDescr : AbsObjDescr<MAbsSurfaceLayerME>, IPostRealize
    {
        protected MMSurfaceLayerMEDescr(CanonicalTargetAttribute ct) : base(ct) {}
        public MMSurfaceLayerMEDescr() : base(MtrlCenter.Instance.SurfaceLayerMEDB.DefObject) { }
        public MMSurfaceLayerMEDescr(SecCapsule<MAbsSurfaceLayerME> m): base(m) { } 
        public void PostRealizeAction()
        {
            OrgObj = MtrlCenter.Instance.SurfaceLayerMEDB.FilterObjectReference(OrgObj);
        }
    }
    [CanonicalTarget("9C26B90B-283C-41A5-A389-63C1512E6F89", Scope.Global)]
    public class MMNonRemoveFormDescr : AbsObjDescr<MAbsInsLayer>, IPostRealize
    {
        protected MMNonRemoveFormDescr(CanonicalTargetAttribute ct) : base(ct) {}
        public MMNonRemoveFormDescr() : base(MtrlCenter.Instance.NonRemoveFormDB.DefObject) { }
        public MMNonRemoveFormDescr(SecCapsule<MAbsInsLayer> m) : base(m) { } 
        public void PostRealizeAction()
        {
            OrgObj = MtrlCenter.Instance.NonRemoveFormDB.FilterObjectReference(OrgObj);
        }
    }
    /// <summary>
    /// Ground, insulation material, old concrete and steel share MAbsNonHydratingMaterial as their
    /// type but each reads its own database, so the descriptor's class alone decides where defaults
    /// and FilterObjectReference come from.
    /// </summary>
    [CanonicalTarget("5166AED6-F530-44BD-8E6C-F0A3A92A6E73", Scope.Global)]
    public class MMGroundDescr : AbsObjDescr<MAbsNonHydratingMaterial>, IPostRealize
    {
        protected MMGroundDescr(CanonicalTargetAttribute ct) : base(ct) {}
        public MMGroundDescr() : base(MtrlCenter.Instance.GroundDB.DefObject) { }
        public MMGroundDescr(SecCapsule<MAbsNonHydratingMaterial> m): base(m) { } 
        public void PostRealizeAction()
        {
            OrgObj = MtrlCenter.Instance.GroundDB.FilterObjectReference(OrgObj);
        }
    }
    [CanonicalTarget("6A9FF870-0141-46E9-AA6C-7F25BCB4D83C", Scope.Global)]
    public class MMInsMtrlDescr : AbsObjDescr<MAbsNonHydratingMaterial>, IPostRealize
    {
        protected MMInsMtrlDescr(CanonicalTargetAttribute ct) : base(ct) {}
        public MMInsMtrlDescr() : base(MtrlCenter.Instance.InsMtrlDB.DefObject) { }
        public MMInsMtrlDescr(SecCapsule<MAbsNonHydratingMaterial> m) : base(m) { } 
        public void PostRealizeAction()
        {
            OrgObj = MtrlCenter.Instance.InsMtrlDB.FilterObjectReference(OrgObj);
        }
    }
    [CanonicalTarget("07411091-72E2-4BAA-AC46-FD927256C9F5", Scope.Global)]
    public class MMOldCDescr : AbsObjDescr<MAbsNonHydratingMaterial>, IPostRealize
    {
        protected MMOldCDescr(CanonicalTargetAttribute ct) : base(ct) {}
        public MMOldCDescr() : base(MtrlCenter.Instance.OldConcreteDB.DefObject) { }
        public MMOldCDescr(SecCapsule<MAbsNonHydratingMaterial> m) : base(m) { } 
        /// <summary>
        /// Starts from the old-concrete database's heat default instead of DefObject; GetNewStress
        /// below takes the stress default the same way.
        /// </summary>
        public static MMOldCDescr GetNewHeat()
        {
            return new MMOldCDescr(MtrlCenter.Instance.OldConcreteDB.GetDefObjectHeat());
        }
        public static MMOldCDescr GetNewStress()
        {
            return new MMOldCDescr(MtrlCenter.Instance.OldConcreteDB.GetDefObjectStress());
        }
        public void PostRealizeAction()
        {
            OrgObj = MtrlCenter.Instance.OldConcreteDB.FilterObjectReference(OrgObj);
        }
    }
    [CanonicalTarget("D6990714-6E19-4D44-B056-21927135EBD5", Scope.Global)]
    public class MMSteelDescr : AbsObjDescr<MAbsNonHydratingMaterial>, IPostRealize
    {
        protected MMSteelDescr(CanonicalTargetAttribute ct) : base(ct) {}
        public MMSteelDescr() : base(MtrlCenter.Instance.SteelDB.DefObject) { }
        public MMSteelDescr(SecCapsule<MAbsNonHydratingMaterial> m): base(m) { } 
        public void PostRealizeAction()
        {
            OrgObj = MtrlCenter.Instance.SteelDB.FilterObjectReference(OrgObj);
        }
    }
    [CanonicalTarget("99D5122A-0496-4404-94FE-BF1370A24F51", Scope.Global)]
    public class MMClimateTownDescr : AbsObjDescr<MClimateTown>, IPostRealize
    {
        protected MMClimateTownDescr(CanonicalTargetAttribute ct) : base(ct) {}
        public MMClimateTownDescr() : base(MtrlCenter.Instance.ClimateTownDB.DefObject) { }
        public MMClimateTownDescr(SecCapsule<MClimateTown> m) : base(m) { } 
        public void PostRealizeAction()
        {
            OrgObj = MtrlCenter.Instance.ClimateTownDB.FilterObjectReference(OrgObj);
        }
    }
    [CanonicalTarget("C8DDE58C-1DA1-4112-B389-162EF672D941", Scope.Global)]
    public class MMWindDescr : AbsObjDescr<MWind>, IPostRealize
    {
        protected MMWindDescr(CanonicalTargetAttribute ct) : base(ct) {}
        public MMWindDescr() : base(MtrlCenter.Instance.WindDB.DefObject) { }
        public MMWindDescr(SecCapsule<MWind> m) : base(m) { } 
        public void PostRealizeAction()
        {
            OrgObj = MtrlCenter.Instance.WindDB.FilterObjectReference(OrgObj);
        }
    }
    /// <summary>
    /// Young concrete has no public parameterless constructor, so a new descriptor comes from
    /// GetNewHeat, GetNewMoist or GetNewStress, each starting from one of YoungConcreteDB's three
    /// defaults.
    /// </summary>
    [CanonicalTarget("F347B40E-DFBB-474E-98C3-98F99A2C6865", Scope.Global)]
    public class MMYCDescr : AbsObjDescr<MAbsYoungConcrete>, IPostRealize
    {
        protected MMYCDescr(CanonicalTargetAttribute ct) : base(ct) {}
        public MMYCDescr(SecCapsule<MAbsYoungConcrete> m): base(m) { } 
        public static MMYCDescr GetNewHeat()
        {
            return new MMYCDescr(MtrlCenter.Instance.YoungConcreteDB.GetDefObjectHeat());
        }
        public static MMYCDescr GetNewMoist()
        {
            return new MMYCDescr(MtrlCenter.Instance.YoungConcreteDB.GetDefObjectMoist());
        }
        public static MMYCDescr GetNewStress()
        {
            return new MMYCDescr(MtrlCenter.Instance.YoungConcreteDB.GetDefObjectStress());
        }
        /// <summary>
        /// Same capsule swap as the other classes, done against YoungConcreteDB.
        /// </summary>
        public void PostRealizeAction()
        {
            OrgObj = MtrlCenter.Instance.YoungConcreteDB.FilterObjectReference(OrgObj);
        }
    }
}
