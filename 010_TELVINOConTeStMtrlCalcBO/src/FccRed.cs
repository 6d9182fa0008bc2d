/*
 * Pairs a ConcreteMix with an AdaptFccRed and relays CMMEvents between them. HandleCMMEvent passes
 * each event to whichever of the two did not send it, so an event from one reaches only the other,
 * and one from elsewhere reaches both.
 */
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
    [CanonicalTarget("F7B174D3-DFD8-4B19-9260-377AB23558BB")]
    public class FccRed : ICMMEventHandler
    {
        public ConcreteMix AMix { get; private set; }
        public AdaptFccRed AdFccRed { get; private set; }

        protected FccRed(CanonicalTargetAttribute ct)
        {
        }


        public FccRed(ConcreteMix mix)
        {
            AMix = mix;
            AdFccRed = new AdaptFccRed(AMix);
        }

        public FccRed(ConcreteMix mix, MatFcc mf, FccRed fr)
        {
            AMix = mix;
            AdFccRed = new AdaptFccRed(AMix, mf, this, fr.AdFccRed);
        }

        public void HandleCMMEvent(CMMEvent e, ICMMEventHandler source)
        {
            if (source != AMix)
                AMix.HandleCMMEvent(e, this);
            if (source != AdFccRed)
                AdFccRed.HandleCMMEvent(e, this);
        }
    }
}
