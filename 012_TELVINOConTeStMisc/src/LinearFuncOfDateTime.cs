using System;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.Misc
{
    [CanonicalTarget("9A3E5C71-2D84-4B6F-8E19-C5F0A7B3D246")]
    public class LinearFuncOfDateTime : ConstFuncOfDateTime<double>
    {
        public override double this[DateTime x]
        {
            get
            {
                if (theData.Count == 0) return 0;
                // Same interpolation as the double version, on the time between the points;
                // values outside the range are held at the end values.
                if (x <= theData[0].X) return theData[0].Y;
                for (int i = 0; i < theData.Count - 1; i++)
                {
                    if (theData[i].X <= x && x <= theData[i + 1].X)
                    {
                        return theData[i].Y + (theData[i + 1].Y - theData[i].Y) *
                            (x - theData[i].X).TotalHours / (theData[i + 1].X - theData[i].X).TotalHours;
                    }
                }
                return theData[theData.Count - 1].Y;
            }
        }

        protected LinearFuncOfDateTime(CanonicalTargetAttribute ct)
            : base(ct) { }
        public LinearFuncOfDateTime(bool canchange = true)
            : base(canchange) { }
    }
}
