/*
 * Pairs one DoubleValueRow with its CreepLoadedSample, so grid columns can bind to the row's data
 * through Row and to per-row highlight flags on the wrapper itself.
 */
using TELVINO.ConTeSt.MtrlCalcBO;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF
{
    public class CreepForceRowProxy
    {
        public CreepLoadedSample LoadedSample {get; private set;}
        public DoubleValueRow Row { get; private set; }

        public bool IsTimeZeroLoad { get; set; }
        public bool IsTimeFullLoad { get; set; }

        public CreepForceRowProxy(CreepLoadedSample ls, DoubleValueRow row)
        {
            LoadedSample = ls;
            Row = row;
        }

        public bool IsPartOfForceAve
        {
            get
            {
                // The window is inclusive at both ends: with start 10 and stop 20, a RealTime of
                // 20 counts as part of the average.
                return LoadedSample.ForceAveStartTime <= Row.RealTime &&
                       Row.RealTime <= LoadedSample.ForceAveStopTime;
            }
        }
    }
}
