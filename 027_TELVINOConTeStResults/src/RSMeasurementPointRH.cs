/*
 * Pairs one RH measurement point with the relative humidity and temperature computed at each of
 * its measurement times. The constructor stores the results and the point, then calls ScanValues
 * at once. ScanValues reads the results fields at each value's time and records one
 * RSMeasurementValueRH per measured value. An entry is valid only when both numbers were found.
 */
using System.Collections.Generic;

using TELVINO.ConTeSt;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.CastingDescription;

namespace TELVINO.ConTeSt.Results
{
    [CanonicalTarget("A4F997E5-B45D-48AB-B984-BD2699F523EE", Scope.Product)]
    public class RSMeasurementPointRH
    {
        public RSResults Results { get; private set; }

        public CDMeasurementPointRH MPoint { get; private set; }

        private List<RSMeasurementValueRH> Values;

        public IList<RSMeasurementValueRH> ListValues
        {
            get { return Values; }
        }

        /// <summary>
        /// Leaves Results, MPoint and the value list unset.
        /// </summary>
        protected RSMeasurementPointRH(CanonicalTargetAttribute ct)
        {
        }

        public RSMeasurementPointRH(RSResults res, CDMeasurementPointRH mp)
        {
            Results = res;
            MPoint = mp;
            Values = new List<RSMeasurementValueRH>();
            ScanValues();
        }

        /// <summary>
        /// Values is not cleared here, so each call appends one entry per measured value of MPoint.
        /// </summary>
        public void ScanValues()
        {
            foreach (var d in MPoint.ListValues)
            {
                double rh = double.NaN;
                double t = double.NaN;
                RRTimeGO rrtime = new RRTimeGO(d.Time);

                // Average reads the block's averaged field values, and Depth samples a single
                // point. Any other type leaves both values NaN and yields an invalid entry.
                switch (MPoint.MeasurementType)
                {
                    case CDMeasurementPointRH.MeasurementTypeEnum.Average:
                        rh = Results.RelativeHumidity.GetValue(MPoint.Block.Block, rrtime.RelTotalHours, RSMinMaxAveEnum.Ave);
                        t = Results.Temperature.GetValue(MPoint.Block.Block, rrtime.RelTotalHours, RSMinMaxAveEnum.Ave);
                        break;
                    case CDMeasurementPointRH.MeasurementTypeEnum.Depth:
                        FloatGeometry2D.GRect rect =  MPoint.Block.Block.BoundRect;
                        // The point lies on the block's vertical centre line, DepthMM / 1000 below
                        // the centre of its upper edge. For example, with the upper edge at y =
                        // 0.30 and DepthMM = 50, y = 0.25.
                        FloatGeometry2D.GPoint pos = new FloatGeometry2D.GPoint(rect.Center.X, rect.EdgeUpper.Center.Y - MPoint.DepthMM / 1000.0);
                        rh = Results.RelativeHumidity.GetValue(pos,
                            rrtime.RelTotalHours);
                        t = Results.Temperature.GetValue(pos,
                            rrtime.RelTotalHours);
                        break;
                }

                // A NaN in either value marks the whole entry invalid.
                if (double.IsNaN(rh) || double.IsNaN(t))
                    Values.Add(new RSMeasurementValueRH(d));
                else
                    Values.Add(new RSMeasurementValueRH(d, rh, t));
            }
        }


        /// <summary>
        /// Appends the description after a comma only when it has visible text.
        /// </summary>
        public override string ToString()
        {
            if (string.IsNullOrWhiteSpace(MPoint.DescrString))
                return MPoint.ToString();
            else
                return MPoint.ToString() + ", " + MPoint.DescrString;
        }
    }
}
