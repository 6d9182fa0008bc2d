using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.Misc
{
    /// <summary>
    /// Playing speed of an exported animation in simulated hours per second of video. The
    /// available speeds are the static SelectionList; a stored speed equals the list entry with
    /// the same HoursPerSec, so it can be selected again after reading.
    /// </summary>
    [CanonicalTarget("0C5D3E2A-6B1F-4E8D-9A47-2F3B6C8D1E54", Scope.Session)]
    public class AnimationSpeed
    {
        public static List<AnimationSpeed> SelectionList { get; private set; }

        static AnimationSpeed()
        {
            SelectionList = new List<AnimationSpeed>();
            foreach (double hps in new double[] { 1, 2, 4, 6, 12, 24, 48 })
                SelectionList.Add(new AnimationSpeed(hps));
        }

        public double HoursPerSec { get; private set; }

        //+=============================================
        //| Constructors
        //+=============================================

        protected AnimationSpeed(CanonicalTargetAttribute cta) { }

        public AnimationSpeed(double hourspersec)
        {
            HoursPerSec = hourspersec;
        }

        //+=============================================
        //| Public overrides
        //+=============================================
        public override int GetHashCode()
        {
            return HoursPerSec.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("{0:F0} h/s", HoursPerSec);
        }

        public override bool Equals(Object obj)
        {
            if (obj is AnimationSpeed)
                return HoursPerSec == ((AnimationSpeed)obj).HoursPerSec;
            else
                return false;
        }
    }
}
