/*
 * Bundles, for one concrete mix, the water bath series with four helpers that work on them:
 * AdaptPrelFcc, a point selection, AdaptMat and AdaptRefFcc. It is the relay hub for CMMEvents:
 * each event goes to the mix and to the four helpers, except the one that sent it. Changes to
 * baths, points, import or point selection first raise a MatFccChanged event. In the mix-only
 * constructors the helpers receive only the mix; the point selection finds this object later
 * through the MixCreated event.
 */
using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
    [CanonicalTarget("3B8574D1-0391-426C-9C84-286A8ED3A015", Scope.Global)]
    public class MatFcc : ICMMEventHandler
    {
        #region Properties

        public List<WaterBath> ListWaterBath { get; private set; }

        public AdaptPrelFcc AdPrelFcc { get; private set; }
        public MatFccPointSelection APointSel { get; private set; }
        public AdaptMat AdMat { get; private set; }
        public AdaptRefFcc AdRefFcc { get; private set; }

        public ConcreteMix AMix { get; private set; }

        #endregion

        #region Constructors, Destructors

        protected MatFcc(CanonicalTargetAttribute ct) { }

        public MatFcc(ConcreteMix parent)
        {
            AMix = parent;
            ListWaterBath = new List<WaterBath>();
            AdPrelFcc = new AdaptPrelFcc(AMix);
            APointSel = new MatFccPointSelection(AMix);
            AdMat = new AdaptMat(AMix);
            AdRefFcc = new AdaptRefFcc(AMix);
        }

        /// <summary>
        /// Same as the mix-only constructor, but creates one WaterBath per definition, in
        /// definition order.
        /// </summary>
        public MatFcc(ConcreteMix parent, List<WaterBathDef> listdef)
        {
            AMix = parent;
            ListWaterBath = new List<WaterBath>();
            foreach (WaterBathDef wbs in listdef)
                ListWaterBath.Add(new WaterBath(wbs));
            AdPrelFcc = new AdaptPrelFcc(AMix); 
            APointSel = new MatFccPointSelection(AMix);
            AdMat = new AdaptMat(AMix);
            AdRefFcc = new AdaptRefFcc(AMix);
        }

        /// <summary>
        /// Clones the baths and rebuilds every helper from mf's helper, giving each this instance
        /// directly, so no MixCreated event is needed to link them.
        /// </summary>
        public MatFcc(ConcreteMix parent, MatFcc mf) 
        {
            AMix = parent;
            ListWaterBath = new List<WaterBath>();
            foreach (WaterBath wb in mf.ListWaterBath)
                ListWaterBath.Add(new WaterBath(wb));
            AdPrelFcc = new AdaptPrelFcc(AMix, this, mf.AdPrelFcc);
            APointSel = new MatFccPointSelection(AMix, this, mf.APointSel);
            AdMat = new AdaptMat(AMix, this, mf.AdMat);
            AdRefFcc = new AdaptRefFcc(AMix, this, mf.AdRefFcc);
        }

        /// <summary>
        /// Keeps the bath objects that match a definition, with their measurements, creates the
        /// missing ones and drops baths with no matching definition; the point selection indices
        /// are not rescanned here.
        /// </summary>
        public void SetNewWaterbaths(List<WaterBathDef> listdef)
        {
            List<WaterBath> newwb = new List<WaterBath>();
            foreach (WaterBathDef def in listdef)
            {
                WaterBath oldone = ListWaterBath.Find(w => w.IsADef(def));
                if (oldone != null)
                    newwb.Add(oldone);
                else
                    newwb.Add(new WaterBath(def));
            }
            ListWaterBath = newwb;
        }
        #endregion

        #region Methods

        /// <summary>
        /// The derived MatFccChanged event is handled and forwarded in full before the original
        /// event is forwarded. A helper that raises an event passes this instance as the source
        /// when it calls back, so it is not sent its own event again.
        /// </summary>
        public void HandleCMMEvent(CMMEvent e, ICMMEventHandler source)
        {
            switch (e.Type)
            { 
                case CMMEvent.EventType.WaterbathChanged:
                case CMMEvent.EventType.FccPointChanged:
                case CMMEvent.EventType.MFImportChanged:
                case CMMEvent.EventType.MFPointSelChanged:
                    HandleCMMEvent(new CMMEvent(CMMEvent.EventType.MatFccChanged), null);
                    break;
            }
            if (source != AMix)
                AMix.HandleCMMEvent(e, this);

            if (source != AdPrelFcc)
                AdPrelFcc.HandleCMMEvent(e, this);

            if (source != APointSel)
                APointSel.HandleCMMEvent(e, this);

            if (source != AdMat)
                AdMat.HandleCMMEvent(e, this);

            if (source != AdRefFcc)
                AdRefFcc.HandleCMMEvent(e, this);
        }

        /// <summary>
        /// Starts the import chain: the point selection rescans on MFImportChanged and then sends
        /// MFPointSelChanged back through this hub.
        /// </summary>
        public void ImportDataChanged()
        {
            HandleCMMEvent(new CMMEvent(CMMEvent.EventType.MFImportChanged), null);
        }

        #endregion
    }
}
