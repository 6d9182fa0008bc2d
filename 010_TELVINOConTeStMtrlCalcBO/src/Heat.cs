/*
 * Groups the heat-related data of one concrete mix: SemiAd entries, an AdaptHeat object, and
 * density, heat capacity and CemHalt values, which the first two constructors set to 2350, 1000
 * and 380. It relays CMMEvents between the mix and the AdaptHeat, skipping whichever of them sent
 * the event. Material composition, chemistry and proportion changes are turned into an extra
 * HeatChanged event first.
 */
using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
    [CanonicalTarget("869AF387-F043-4AEA-9D9F-0BD9C969F6BC", Scope.Global)]

    public class Heat : ICMMEventHandler
    {
        #region Properties

        public List<SemiAd> ListSemiAd { get; private set;}
        public AdaptHeat AdHeat { get; private set; }

        public ConcreteMix AMix { get; private set; }

        public double Density { get; set; }
        public double HeatCap { get; set; }
        public double CemHalt { get; set; }

        #endregion

        #region Constructors, Destructors

        protected Heat(CanonicalTargetAttribute ct) { }

        /// <summary>
        /// The AdaptHeat gets only the mix here, while the copy constructor also passes this Heat
        /// and the source's AdaptHeat.
        /// </summary>
        public Heat(ConcreteMix mix)
        {
            AMix = mix;
            ListSemiAd = new List<SemiAd>();
            AdHeat = new AdaptHeat(AMix); 
            Density = 2350;
            HeatCap = 1000;
            CemHalt = 380;
        }

        public Heat(ConcreteMix mix, List<SemiAdDef> listdef)
        {
            AMix = mix;
            ListSemiAd = new List<SemiAd>();
            foreach (SemiAdDef sad in listdef)
                ListSemiAd.Add(new SemiAd(sad));
            AdHeat = new AdaptHeat(AMix);
            Density = 2350;
            HeatCap = 1000;
            CemHalt = 380;
        }

        /// <summary>
        /// Builds a copy that belongs to another mix: the SemiAd entries are cloned, the scalars
        /// copied, and the AdaptHeat rebuilt against the new mix and this instance from h's
        /// AdaptHeat.
        /// </summary>
        public Heat(ConcreteMix mix, Heat h)
        {
            AMix = mix;
            ListSemiAd = new List<SemiAd>();
            foreach (SemiAd sad in h.ListSemiAd)
                ListSemiAd.Add(new SemiAd(sad));
            AdHeat = new AdaptHeat(AMix, this, h.AdHeat);
            Density = h.Density;
            HeatCap = h.HeatCap;
            CemHalt = h.CemHalt;
        }


        /// <summary>
        /// Rebuilds the list in listdef order. Entries that already match a definition are kept as
        /// the same objects with their state, the others are created new, and entries with no
        /// matching definition are dropped.
        /// </summary>
        public void SetNewSemiAds(List<SemiAdDef> listdef)
        {
            List<SemiAd> newhyd = new List<SemiAd>();
            foreach (SemiAdDef def in listdef)
            {
                SemiAd oldone = ListSemiAd.Find(w => w.IsADef(def));
                if (oldone != null)
                    newhyd.Add(oldone);
                else
                    newhyd.Add(new SemiAd(def));
            }
            ListSemiAd = newhyd;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Material changes first raise HeatChanged through this same method with no source, so it
        /// reaches both the mix and the AdaptHeat before the original event does. Skipping the
        /// sender stops an event from bouncing straight back to it.
        /// </summary>
        public void HandleCMMEvent(CMMEvent e, ICMMEventHandler source)
        {
            switch (e.Type)
            {
                case CMMEvent.EventType.MCompChanged:
                case CMMEvent.EventType.MCompChemChanged:
                case CMMEvent.EventType.MProportChanged:
                    HandleCMMEvent(new CMMEvent(CMMEvent.EventType.HeatChanged), null);
                    break;
            }
            if (source != AMix)
                AMix.HandleCMMEvent(e, this);

            if (source != AdHeat)
                AdHeat.HandleCMMEvent(e, this);
        }

        /// <summary>
        /// Both helpers announce a change as an event with no source, so the mix and the AdaptHeat
        /// both receive it.
        /// </summary>
        public void ImportDataChanged()
        {
            HandleCMMEvent(new CMMEvent(CMMEvent.EventType.HImportChanged), null);
        }

        public void CutOffChanged()
        {
            HandleCMMEvent(new CMMEvent(CMMEvent.EventType.HCutOffChanged), null);
        }




        #endregion
    }
}
