/*
 * Holds one measurement point in a block, placed either at a depth in millimetres or as an
 * average, together with the values recorded there. AddValue keeps the values in time order by
 * sorting after every insert. CheckForComputation tests the depth against the block height, and
 * ToString builds the label from the block and the placement.
 */
using System;
using System.Collections.Generic;

using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.CastingDescription
{
    [CanonicalTargetAttribute("CC1F5C40-BB54-41C0-8F59-2C26A75D94A0", Scope.Home)]
    public class CDMeasurementPointRH
    {
        #region Declarations

        [CanonicalTargetAttribute("70804BE6-79C1-410C-8C3B-A036DD27B57A", Scope.Home)]
        public enum MeasurementTypeEnum { Depth, Average }

        #endregion

        #region Properties

        /// <summary>
        /// The block this point belongs to. It is set only by the public constructor and is used
        /// both for the depth check and for the label.
        /// </summary>
        public CDBlock Block { get; private set; }
        /// <summary>
        /// ListValues returns this same list, not a copy. Changes made through ListValues do not go
        /// through the sorting that AddValue does.
        /// </summary>
        List<CDMeasurementValueRH> Values;

        public string DescrString { get; set; }
        public MeasurementTypeEnum MeasurementType { get; set; }
        public double DepthMM { get; set; }

        public IList<CDMeasurementValueRH> ListValues { get { return Values; } }

        #endregion

        #region Constructors and initialization

        
        /// <summary>
        /// Sets nothing, so Block and Values stay null until assigned.
        /// </summary>
        protected CDMeasurementPointRH(CanonicalTargetAttribute cta)
        {}

        public CDMeasurementPointRH(CDBlock b)
        {
            Block = b;
            DescrString = "";
            MeasurementType = MeasurementTypeEnum.Depth;
            // Default depth of 40, which the depth check divides by 1000 before comparing it with
            // the block height.
            DepthMM = 40;
            Values = new List<CDMeasurementValueRH>();
        }
        #endregion

        public void AddValue(CDMeasurementValueRH v)
        {
            Values.Add(v);
            // Sorting after each insert keeps the values in ascending Time order. For example,
            // adding a later value and then an earlier one leaves the earlier value first.
            Values.Sort((x, y) => x.Time.CompareTo(y.Time));
        }

        public void DeleteValue(CDMeasurementValueRH v)
        {
            // CDMeasurementValueRH does not override Equals, so Remove matches only this same
            // instance. A value that is not in the list leaves it unchanged.
            Values.Remove(v);
        }

        public void CheckForComputation(List<string> errors)
        {
            if (MeasurementType == MeasurementTypeEnum.Depth)
            {
                double h = Block.Block.BoundRect.Height; ;
                // Only Depth points are checked. The default 40 becomes 0.04, so a block whose
                // bounding rectangle is 0.04 high or less gets an error.
                if (DepthMM/1000 >= h)
                {
                    errors.Add(String.Format("{0} : {1}", Block.ToString(), Xlator.X("Mätpunkt (djup) utanför blocket")));
                }
            }

        }

        public override string ToString()
        {
            switch (MeasurementType)
            {
                case MeasurementTypeEnum.Average:
                    return this.Block.ToString() + Xlator.X(": medel");
                case MeasurementTypeEnum.Depth:
                    return this.Block.ToString() + ": " + VariableHandler.DepthMillimeter.Name + " " + VariableHandler.DepthMillimeter.FormatWithUnit(this.DepthMM);
            }
            // Reached only for an enum value outside the two cases.
            return base.ToString();
        }
    }
}
