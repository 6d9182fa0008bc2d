/*
 * Represents one concrete mix as the root of an event network. It owns a ConcreteMixStruct and
 * three calculation parts (MatFcc, Heat, FccRed), and each part gets a back reference to the mix.
 * Every CMMEvent reaching HandleCMMEvent may mark the mix dirty, and is then relayed to each part
 * except the one that sent it, so a part raising an event through the mix does not get it back.
 * Dirty tracking tells listeners through DirtyNotify and ChangedNotify, and SetSaved clears the
 * flag.
 */
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Serialization;
using System.Collections.Generic;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
    [CanonicalTarget("2613D8F9-2A19-4C64-8BFA-B8A7C7252C28", Scope.Assembly | Scope.Public)]
    public class ConcreteMix : ICMMEventHandler
    {
        public string MixName { get; set; }

        /// <summary>
        /// True from construction until SetSaved is called; the copy constructor takes the source's
        /// value instead.
        /// </summary>
        public bool Dirty { get; private set; }
        [CanonicalExclude]
        public Notifies.NotifyNoArgs DirtyNotify { get; set; }
        [CanonicalExclude]
        public Notifies.NotifyNoArgs ChangedNotify { get; set; }

        public ConcreteMixStruct AStructure { get; protected set; }
        public MatFcc AMatFcc { get; private set; }
        public Heat AHeat { get; private set; }
        public FccRed AFccRed { get; private set; }

        public string Notes { get; set; }

        public List<string> Errors { get; private set; }
        public List<string> Messages { get; private set; }

        /// <summary>
        /// Initialises only Notes and the two lists; MixName, AStructure and the three parts are
        /// left null.
        /// </summary>
        protected ConcreteMix(CanonicalTargetAttribute ct)
        {
            Notes = "";
            Errors = new List<string>();
            Messages = new List<string>();
        }

        public ConcreteMix(string name = "")
        {
            MixName = name;
            // A fresh ConcreteMixStruct takes its values from ConcreteMixStruct.DefMix once that
            // exists, so a new mix starts from the shared defaults.
            AStructure = new ConcreteMixStruct();
            AMatFcc = new MatFcc(this);
            AHeat = new Heat(this);
            AFccRed = new FccRed(this);
            Dirty = true;
            // MixCreated is not in HandleCMMEvent's dirty list, so this only relays the event to
            // the three parts; Dirty is already true.
            HandleCMMEvent(new CMMEvent(CMMEvent.EventType.MixCreated), null);
            Notes = "";
            Errors = new List<string>();
            Messages = new List<string>();
        }

        public ConcreteMix(ConcreteMixStruct str, string name = "")
        {
            MixName = name;
            // The given structure is kept by reference, not copied, and the parts are built from
            // its water bath and semi-ad lists.
            AStructure = str;
            AMatFcc = new MatFcc(this, str.ListWaterBathDefs);
            AHeat = new Heat(this, str.ListSemiAdDefs);
            AFccRed = new FccRed(this);
            Dirty = true;
            HandleCMMEvent(new CMMEvent(CMMEvent.EventType.MixCreated), null);
            Notes = "";
            Errors = new List<string>();
            Messages = new List<string>();
        }

        public ConcreteMix(ConcreteMix cm)
        {
            MixName = cm.MixName;
            // Unlike the struct constructor, this copies the structure and each part and rebinds
            // them to the new mix; FccRed is given the new MatFcc rather than the source's.
            AStructure = new ConcreteMixStruct(cm.AStructure);
            AMatFcc = new MatFcc(this, cm.AMatFcc);
            AHeat = new Heat(this, cm.AHeat);
            AFccRed = new FccRed(this, AMatFcc, cm.AFccRed);
            Dirty = cm.Dirty;
            HandleCMMEvent(new CMMEvent(CMMEvent.EventType.MixCreated), null);
            Notes = cm.Notes;
            Errors = new List<string>();
            // Errors and Messages are copied into new lists, so later additions to either mix do
            // not affect the other.
            cm.Errors.ForEach((s) => { Errors.Add(s); });
            Messages = new List<string>();
            cm.Messages.ForEach((s) => { Messages.Add(s); });
        }

        /// <summary>
        /// A null source means the event started here, so every part receives it.
        /// </summary>
        public virtual void HandleCMMEvent(CMMEvent e, ICMMEventHandler source)
        {
            // Changes of the listed kinds mark the mix dirty before the event is relayed, so
            // DirtyNotify and ChangedNotify run before the parts handle it.
            switch (e.Type)
            {
                case CMMEvent.EventType.MFRefFccAdapChanged:
                case CMMEvent.EventType.MFMatAdapChanged:
                case CMMEvent.EventType.HeatChanged:
                case CMMEvent.EventType.RedFccChanged:
                case CMMEvent.EventType.StructureChanged:
                case CMMEvent.EventType.CreepChanged:
                case CMMEvent.EventType.CimpSettingChanged:
                case CMMEvent.EventType.CimpChanged:
                case CMMEvent.EventType.CImportChanged:
                    SetDirty();
                    break;
            }
            if (source != AMatFcc)
            {
                AMatFcc.HandleCMMEvent(e, this);
            }
            if (source != AHeat)
            {
                AHeat.HandleCMMEvent(e, this);
            }
            if (source != AFccRed)
            {
                AFccRed.HandleCMMEvent(e, this);
            }
        }

        /// <summary>
        /// The parts get the new lists first, so when StructureChanged reaches them they already
        /// hold them.
        /// </summary>
        public void SetNewStructure(ConcreteMixStruct str)
        {
            AStructure = str;
            AMatFcc.SetNewWaterbaths(str.ListWaterBathDefs);
            AHeat.SetNewSemiAds(str.ListSemiAdDefs);
            HandleCMMEvent(new CMMEvent(CMMEvent.EventType.StructureChanged), null);
        }

        public void SetDirty()
        {
            // DirtyNotify fires only on the clean-to-dirty transition. ChangedNotify fires on
            // every call, including when the mix was already dirty.
            if (!Dirty)
            {
                Dirty = true;
                if (null != DirtyNotify) { DirtyNotify(); }
            }
            if (null != ChangedNotify) { ChangedNotify(); }
        }

        public void SetSaved()
        {
            // Clears the flag without calling either notifier, so the next SetDirty fires
            // DirtyNotify again.
            Dirty = false;
        }
    }
}
