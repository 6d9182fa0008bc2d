/*
 * Turns concrete-casting requirements into controllers that the heat computation polls with the
 * current time to see whether a requirement is now met. Each constructor looks up the result block
 * and the heat block for the requirement's block, stores a target value, and registers a labelled
 * level with the results. The maturity and strength controllers compare the block's average or
 * minimum result against the target. The boundary-class and surface controllers sample weighted
 * points inside mesh elements and keep per-point state, refreshed from the result caches on every
 * call, so each call adds on the time since the one before. Every controller reports false while
 * its heat block is not Awake.
 */
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.GeneralComputation;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.Mesh;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.HeatComputation
{
    /// <summary>
    /// One-event controller that fires once a block's maturity reaches the required value.
    /// </summary>
    class HCReqMaturityCtrl : GCAbsReqOneEvent
    {
        /// <summary>
        /// Target maturity taken from the requirement; it is also the level registered with the
        /// results.
        /// </summary>
        double Reqte;
        RSBlock RBlock;
        HCBlock HBlock;
        bool IsAverage;

        /// <summary>
        /// RBlock and HBlock are looked up from the same description block, so the result block and
        /// the heat block always refer to one block.
        /// </summary>
        public HCReqMaturityCtrl(CDReqMaturity req, CDBlock bl, HCHeatComp hc)
            : base(new RSDoubleBasedStringSpec(bl.Block.Name.Name + ": " + req.ToString(), RSSourceCompTypeEnum.Heat, true), hc.Results)
        {
            Reqte = req.Maturity;
            IsAverage = req.IsAverage;
            RBlock = hc.Results.Mesh.BlockMapping[bl.Block];
            HBlock = hc.BlockMapping[bl.Block];

            // Registers the target as a maturity level labelled with the block name, so results
            // can show the requirement.
            hc.Results.AddReqLevels(
                            new RSReqLevel(bl.Block.Name.Name + ": " + req.ReqLevelName,
                                           Reqte, RSResultValueTypeEnum.Maturity));
        }

        /// <summary>
        /// The time argument is not used; the result comes only from the block's current maturity
        /// and state.
        /// </summary>
        public override bool IsFulFilled(double t)
        {
            // IsAverage picks the block value to test. With a target of 500, an average of 520 and
            // a minimum of 480, the average requirement passes and the minimum one fails.
            return Reqte <= (IsAverage ? RBlock.AveMaturity : RBlock.MinMaturity) &&
                    HBlock.State == HCBlock.BlockStateType.Awake;
        }

        /// <summary>
        /// HBlock is not compared because it comes from the same block as RBlock.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is HCReqMaturityCtrl)
            {
                HCReqMaturityCtrl hrem = (HCReqMaturityCtrl)obj;
                if (Reqte != hrem.Reqte) return false;
                if (RBlock != hrem.RBlock) return false;
                if (IsAverage != hrem.IsAverage) return false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns one constant, so any two instances that Equals treats as equal share a hash
        /// code.
        /// </summary>
        public override int GetHashCode()
        {
            return 0;
        }
    }

    /// <summary>
    /// One-event controller that fires once a block's strength reaches ReqFcc; its three
    /// constructors differ only in how the target and label are built.
    /// </summary>
    class HCReqStrengthCtrl : GCAbsReqOneEvent
    {
        double ReqFcc;
        RSBlock RBlock;
        HCBlock HBlock;
        bool IsAverage;

        /// <summary>
        /// Takes the target strength and the average-or-minimum choice straight from the
        /// requirement.
        /// </summary>
        public HCReqStrengthCtrl(CDReqStrength req,CDBlock bl, HCHeatComp hc)
            : base(new RSDoubleBasedStringSpec(bl.Block.Name.Name + ": " + req.ToString(), RSSourceCompTypeEnum.Heat, true), hc.Results)
        {
            ReqFcc = req.Strength;
            IsAverage = req.IsAverage;
            RBlock = hc.Results.Mesh.BlockMapping[bl.Block];
            HBlock = hc.BlockMapping[bl.Block];

            hc.Results.AddReqLevels(
                            new RSReqLevel(bl.Block.Name.Name + ": " + req.ReqLevelName,
                                           ReqFcc, RSResultValueTypeEnum.Strength));
        }

        /// <summary>
        /// The target is the strength-class strength, and the caller chooses average or minimum
        /// with ave, which also picks the suffix added to the label.
        /// </summary>
        public HCReqStrengthCtrl(CDReqStrengthClass req, CDBlock bl, bool ave, HCHeatComp hc)
            : base(new RSDoubleBasedStringSpec(bl.Block.Name.Name + ": " + req.ToString() + (ave ? Xlator.XI("436c25aa-44b0-4b72-9aa8-50aab2e286de", " (medel)") : Xlator.XI("b22d703b-5cac-468b-b209-2d2adca8a2b2", " (min)")), RSSourceCompTypeEnum.Heat, true), hc.Results)
        {
            ReqFcc = req.StrengthClass.Strength;
            IsAverage = ave;
            RBlock = hc.Results.Mesh.BlockMapping[bl.Block];
            HBlock = hc.BlockMapping[bl.Block];
            

            hc.Results.AddReqLevels(
                            new RSReqLevel(bl.Block.Name.Name + ": " + req.ReqLevelName,
                                           ReqFcc, RSResultValueTypeEnum.Strength));
        }

        /// <summary>
        /// Needs the block to have a strength-class requirement, because both the label and the
        /// target are built from that class strength.
        /// </summary>
        public HCReqStrengthCtrl(CDReqPercentOfFinStrength req, CDBlock bl, HCHeatComp hc)
            :
			base(new RSDoubleBasedStringSpec(bl.Block.Name.Name + ": " + req.GetFullReqName(bl.Reqs.ReqStrengthClass.StrengthClass.Strength), RSSourceCompTypeEnum.Heat, true), hc.Results)
        {
            // The target is the given percentage of the block's class strength.
            ReqFcc = req.Percent / 100 * bl.Reqs.ReqStrengthClass.StrengthClass.Strength;
            IsAverage = req.IsAverage;
            RBlock = hc.Results.Mesh.BlockMapping[bl.Block];
            HBlock = hc.BlockMapping[bl.Block];


            hc.Results.AddReqLevels(
                new RSReqLevel(bl.Block.Name.Name + ": " + req.ReqLevelName,
                               ReqFcc, RSResultValueTypeEnum.Strength));
        }

        /// <summary>
        /// Same test as for maturity, on the block's average or minimum strength, and only while
        /// the block is Awake.
        /// </summary>
        public override bool IsFulFilled(double t)
        {
            return ReqFcc <= (IsAverage ? RBlock.AveStrength : RBlock.MinStrength) &&
                    HBlock.State == HCBlock.BlockStateType.Awake;
        }

        public override bool Equals(object obj)
        {
            if (obj is HCReqStrengthCtrl)
            {
                HCReqStrengthCtrl hrem = (HCReqStrengthCtrl)obj;
                if (ReqFcc != hrem.ReqFcc) return false;
                if (RBlock != hrem.RBlock) return false;
                if (IsAverage != hrem.IsAverage) return false;
                return true;
            }
            return false;
        }

        public override int GetHashCode()
        {
            return 0;
        }
    }

    /// <summary>
    /// One-event controller for a boundary class of a block boundary, judged on weighted sampling
    /// points near that boundary.
    /// </summary>
    class HCReqBdClassCtrl : GCAbsReqOneEvent
    {
        /// <summary>
        /// Maps each mesh element that holds a sampling point to that point's weight and running
        /// history.
        /// </summary>
        Dictionary<RSLoCoTri2D, PointData> Points;
        RSBlock RBlock;
        HCBlock HBlock;
        RSResults Results;
        double ReqFcc;
        /// <summary>
        /// The block boundary this controller was built for, and the only field Equals compares.
        /// </summary>
        CDBlockBound CBB;

        public MBoundClass BdClass { get; set; }

        /// <summary>
        /// The sampling definition makes weighted points for the boundary, and each point is tied
        /// to the mesh element of the block that holds it.
        /// </summary>
        public HCReqBdClassCtrl(CDReqBdClass req,CDBlockBound bb, HCHeatComp hc)
            : base(new RSDoubleBasedStringSpec(bb.TheBoundary.Block.Name.Name + ":" + bb.TheBoundary.Name.Name + ": " + req.ToString(), RSSourceCompTypeEnum.Heat, true), hc.Results)
        {
            CBB = bb;

            RBlock = hc.Results.Mesh.BlockMapping[bb.TheBoundary.Block];
            HBlock = hc.BlockMapping[bb.TheBoundary.Block];
            BdClass = req.Class;

            // Point weights later act as the weights of the strength average in IsFulFilled.
            Dictionary<GPoint, double> pts = req.SamplingDef.GeneratePointWeightList(bb);

            Points = new Dictionary<RSLoCoTri2D, PointData>();
            foreach (KeyValuePair<GPoint, double> wp in pts)
            {
                RSLoCoTri2D loco = null;
                // First is used for its side effect: the predicate stores the element's local
                // coordinates in loco and stops at the first match. If no element holds the point,
                // First throws InvalidOperationException.
                RBlock.ListElements.First(x => (loco = x.GetLoCoTest(wp.Key)) != null);
                Points[loco] = new PointData(wp.Value);
            }
            Results = hc.Results;

            // Starts from the full class strength of the boundary's block, which the switch below
            // then scales.
            ReqFcc = hc.Descr.BlockMapping[bb.TheBoundary.Block].Reqs.ReqStrengthClass.StrengthClass.Strength;
            // The boundary-class target is a fraction of the block's strength class. For 30:
            // class 2 needs 10.5, class 3 15, class 4 21. Any other class keeps the full
            // strength.
            switch(BdClass.BdClass)
            {
              
                case MBoundClass.BdClassType.BdClass2:
                    ReqFcc *= 0.35;
                    break;
                case MBoundClass.BdClassType.BdClass3:
                    ReqFcc *= 0.5;
                    break;
                case MBoundClass.BdClassType.BdClass4:
                    ReqFcc *= 0.7;
                    break;
            }
        }

        /// <summary>
        /// Points are updated before the Awake check so their time-above-limit keeps counting even
        /// while the block is not Awake.
        /// </summary>
        public override bool IsFulFilled(double t)
        {
            // Each point reads temperature and strength from the result caches at its element's
            // local coordinates.
            foreach (KeyValuePair<RSLoCoTri2D, PointData> kvp in Points)
            {
                kvp.Value.Update(kvp.Key.Get(Results.Temperature.Cache), kvp.Key.Get(Results.Strength.Cache), t);
            }
            if(HBlock. State != HCBlock.BlockStateType.Awake) return false;

            double sumwfcc = 0;
            double sumw = 0;

            if(this.BdClass.BdClass == MBoundClass.BdClassType.BcClass1)
            {
                // Class 1 passes only when every sampling point has spent at least 12
                // time units at or above TempLimit. It ignores strength and ReqFcc.
                return !(Points.Any(x=>x.Value.TimeAboveLimit < 12));
            }

            // Builds the weighted average strength over all points.
            foreach (KeyValuePair<RSLoCoTri2D, PointData> p in Points)
            {
                p.Value.CollectFcc(ref sumwfcc, ref sumw);
            }
            
            // With no points, sumw is zero and the NaN quotient makes the comparison false.
            return sumwfcc / sumw >= ReqFcc;
        }

        public override bool Equals(object obj)
        {
            if(obj is HCReqBdClassCtrl)
            {
                HCReqBdClassCtrl hrem = (HCReqBdClassCtrl)obj;
                if (CBB != hrem.CBB) return false;
              
                return true;
            }
            return false;
        }

        public override int GetHashCode()
        {
            return 0;
        }

        /// <summary>
        /// information to compute time with tempoerature above limit values
        /// for one integration point
        /// </summary>
        class PointData
        {
            /// <summary>
            /// Weight from the sampling definition, used in the weighted strength average.
            /// </summary>
            public double Weight { get; private set; }

            /// <summary>
            /// Accumulated time at or above TempLimit, in the same units as the time passed to
            /// Update.
            /// </summary>
            public double TimeAboveLimit { get; set; }

            /// <summary>
            /// Temperature and time from the previous accepted update; LastTime starts as NaN to
            /// mark that there is none yet.
            /// </summary>
            double LastTemp, LastTime;

            public double Fcc { get; set; }

            /// <summary>
            /// Temperature at or above which time is counted.
            /// </summary>
            readonly double TempLimit = 5;


            public PointData(double w)
            {
                this.Weight = w;
                TimeAboveLimit = 0;
                Fcc = 0;
                TimeAboveLimit = 0;
                LastTime = double.NaN;
            }

            /// <summary>
            /// Adds this point's share to the running sums that the caller divides to get the
            /// weighted average.
            /// </summary>
            public void CollectFcc(ref double sumwfcc, ref double sumw)
            {
                sumwfcc += Fcc * Weight;
                sumw += Weight;
            }

   
            /// <summary>
            /// Adds the time spent at or above TempLimit since the last update, using linear
            /// interpolation when the temperature crosses the limit, then stores the new values.
            /// </summary>
            public void Update( double temp, double fcc, double time)
            {
                

                // Samples with a NaN value are skipped without moving LastTime, so the next valid
                // sample covers the whole gap.
                if (double.IsNaN(fcc) || double.IsNaN(temp))
                    return;
                if (!double.IsNaN(LastTime))
                {
                    // On the first valid sample LastTime is NaN, so nothing is added and only the
                    // values are stored.
                    if(LastTemp >=TempLimit)
                    {
                        if(temp >= TempLimit)
                        {
                            TimeAboveLimit += (time - LastTime);

                        }
                        else
                        {
                            // Falling through the limit counts only the part before the crossing.
                            // From 8 to 2 over 4 time units, 4 * (8 - 5) / (8 - 2) = 2 is added.
                            TimeAboveLimit += (time - LastTime) * (LastTemp - TempLimit) / (LastTemp - temp);
                            
                        }
                    }
                    else
                    {
                        if(temp >= TempLimit)
                        {
                            // Rising through the limit counts only the part after the crossing.
                            // From 3 to 7 over 4 time units, 4 * (7 - 5) / (7 - 3) = 2 is added;
                            // if both values are below the limit nothing is added.
                            TimeAboveLimit += (time - LastTime) * (temp - TempLimit) / (temp - LastTemp);
                        }
                    }
                }
                // Strength always follows the latest valid sample, with no interpolation.
                Fcc = fcc;
                LastTime = time;
                LastTemp = temp;
            }
        }
    }

    /// <summary>
    /// Two-event controller for a boundary surface: the first event needs a start strength, the
    /// second a stop strength or a time limit.
    /// </summary>
    class HCReqSurfaceCtrl : GCAbsReqTwoEvents
    {
        Dictionary<RSLoCoTri2D, PointData> Points;
        RSBlock RBlock;
        HCBlock HBlock;
        RSResults Results;
        double ReqFccStart;
        double ReqFccStop;
        /// <summary>
        /// Time after the first event at which the second event fires even if ReqFccStop is not
        /// reached.
        /// </summary>
        double MaxTime;
        CDBlockBound CBB;


        /// <summary>
        /// The two specs label the start and the stop event; the sampling points are built the same
        /// way as for the boundary class.
        /// </summary>
        public HCReqSurfaceCtrl(CDReqBdGlatt req, CDBlockBound bb, HCHeatComp hc)
            : base (new RSDoubleBasedStringSpec(bb.TheBoundary.Block.Name.Name + ":" + bb.TheBoundary.Name.Name + ": " + Xlator.XI("5d067601-5d2e-40d9-a3e3-64def3920325", "Glättning startar"), RSSourceCompTypeEnum.Heat, true), 
                    new RSDoubleBasedStringSpec(bb.TheBoundary.Block.Name.Name + ":" + bb.TheBoundary.Name.Name + ": " + Xlator.XI("4720aa89-a700-468e-a1a6-5451813e8e9d", "Glättning slutar"), RSSourceCompTypeEnum.Heat, true),
                   hc.Results)
        {
            CBB = bb;
            RBlock = hc.Results.Mesh.BlockMapping[bb.TheBoundary.Block];
            HBlock = hc.BlockMapping[bb.TheBoundary.Block];

            ReqFccStart = req.StartStrength;
            ReqFccStop = req.StopStrength;
            MaxTime = req.MaxTime;

            Dictionary<GPoint, double> pts = req.SamplingDef.GeneratePointWeightList(bb);

            Points = new Dictionary<RSLoCoTri2D, PointData>();
            foreach (KeyValuePair<GPoint, double> wp in pts)
            {
                RSLoCoTri2D loco = null;
                RBlock.ListElements.First(x => (loco = x.GetLoCoTest(wp.Key)) != null);
                Points[loco] = new PointData(wp.Value);
            }
            Results = hc.Results;

        }

   

        /// <summary>
        /// Fires when the weighted average strength of the points reaches ReqFccStart while the
        /// block is Awake.
        /// </summary>
        public override bool IsFulFilled1(double t)
        {
            foreach (KeyValuePair<RSLoCoTri2D, PointData> kvp in Points)
            {
                // Only strength is refreshed here; this PointData keeps no temperature history.
                kvp.Value.Update(kvp.Key.Get(Results.Strength.Cache));
            }
            if (HBlock.State != HCBlock.BlockStateType.Awake) return false;

            double sumwfcc = 0;
            double sumw = 0;
            foreach (KeyValuePair<RSLoCoTri2D, PointData> p in Points)
            {
                p.Value.CollectFcc(ref sumwfcc, ref sumw);
            }


            return sumwfcc / sumw >= ReqFccStart;
        }

        /// <summary>
        /// Updates and averages as the first event does, but against the stop strength.
        /// </summary>
        public override bool IsFulFilled2(double t)
        {
            foreach (KeyValuePair<RSLoCoTri2D, PointData> kvp in Points)
            {
                kvp.Value.Update(kvp.Key.Get(Results.Strength.Cache));
            }
            if (HBlock.State != HCBlock.BlockStateType.Awake) return false;

            double sumwfcc = 0;
            double sumw = 0;
            foreach (KeyValuePair<RSLoCoTri2D, PointData> p in Points)
            {
                p.Value.CollectFcc(ref sumwfcc, ref sumw);
            }


            // Also fires once t reaches FFTime1 from the base class plus MaxTime. With FFTime1 at
            // 10 and MaxTime at 6, it fires at t = 16 even if the strength is still low.
            return (sumwfcc / sumw >= ReqFccStop) || (t >= FFTime1 + MaxTime);
        }

        /// <summary>
        /// Two surface controllers are equal when they refer to the same block boundary.
        /// </summary>
        public override bool Equals(object obj)
        {
            if(obj is HCReqSurfaceCtrl)
            {
                HCReqSurfaceCtrl hrem= (HCReqSurfaceCtrl)obj;
                if (CBB != hrem.CBB) return false;
         
                return true;
            }
            return false;
        }

        public override int GetHashCode()
        {
            return 0;
        }

        /// <summary>
        /// strength information for one integration point
        /// </summary>
        class PointData
        {
            public double Weight { get; private set; }
          
            public double Fcc { get; set; }

            

            public PointData(double w)
            {
                this.Weight = w;
              
                Fcc = 0;
            }

            public void CollectFcc(ref double sumwfcc, ref double sumw)
            {
                sumwfcc += Fcc * Weight;
                sumw += Weight;
            }


            /// <summary>
            /// A NaN strength keeps the previous value, so the average uses the last valid strength
            /// of that point.
            /// </summary>
            public void Update(double fcc)
            {


                if (double.IsNaN(fcc))
                    return;

                Fcc = fcc;

            }
        }
    }
}
