/*
 * Groups a concrete mix, a stress sample and an AdaptStress part, and relays events between them.
 * The sample and AdaptStress part are created with this object as their owner.
 */
using System;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
    [CanonicalTarget("1F8C821F-E832-4668-9EE9-11B618579A0E", Scope.Concrete)]
    public class StressEtc : ICMMEventHandler
    {
        public ConcreteMixMech AMix { get; private set; }
        public StressSample Sample { get; private set; }
        public AdaptStress AdStr { get; private set; }

        protected StressEtc(CanonicalTargetAttribute ct) 
        {
            AdStr = new AdaptStress(this);
        }

        public StressEtc(ConcreteMixMech mix) 
        {
            AMix = mix;
            Sample = new StressSample(this);
            AdStr = new AdaptStress(this);
        }

        /// <summary>
        /// The sample and AdaptStress part are rebuilt from those of s but tied to this object.
        /// AMix is the mix passed in, not the one from s.
        /// </summary>
        public StressEtc(StressEtc s, ConcreteMixMech mix) 
        {
            AMix = mix;
            Sample = new StressSample(s.Sample, this);
            AdStr = new AdaptStress(this, s.AdStr);
        }

        #region ICMMEventHandler Member

        public void HandleCMMEvent(CMMEvent e, ICMMEventHandler source)
        {
            switch (e.Type)
            {
                case CMMEvent.EventType.ElProgramsChanged:
                case CMMEvent.EventType.ElProgramChanged:
                case CMMEvent.EventType.ElProgramValuesChanged:
                    // Program changes are first turned into a StressChanged event, dispatched
                    // through this same method with no source so all three parts receive it,
                    // before the original event goes on.
                    HandleCMMEvent(new CMMEvent(CMMEvent.EventType.StressChanged), null);
                    break;
            }
            // Each part except the one the event came from gets the event, with this object as the
            // source.
            if (source != AMix)
                AMix.HandleCMMEvent(e, this);
            if (source != Sample)
                Sample.HandleCMMEvent(e, this);
            if (source != AdStr)
                AdStr.HandleCMMEvent(e, this);
        }

        #endregion

        public void ImportDataChanged()
        {
            HandleCMMEvent(new CMMEvent(CMMEvent.EventType.SImportChanged), null);
        }
    }
}
