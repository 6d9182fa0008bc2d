/*
 * Three event controllers compare a block's result ratios with a user limit: strain ratio,
 * crack-safety stress ratio and stress ratio. Each constructor names its result spec after the
 * block and the requirement, looks up the results block and the computation block by the block's
 * mesh block, and registers the limit as a requirement level on the shared results. IsFulFilled
 * turns true once the watched ratio strictly exceeds the limit while the block is awake, so it
 * marks the event happening, not the limit being kept. Equality compares the limit, the results
 * block and, where present, the average flag.
 */
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.GeneralComputation;
using TELVINO.ConTeSt.PLSComputation;
using TELVINO.ConTeSt.Results;

namespace TELVINO.ConTeSt.PLSComputation
{
    internal class PCReqStrainRatioCtrl : GCAbsReqOneEvent
    {
        private double MaxLevelStrainRatio;
        private RSBlock RBlock;
        private PCBlock HBlock;
        private bool IsAverage;


        public PCReqStrainRatioCtrl(CDReqStrainRatio req, CDBlock bl, PCPLSComp hc)
            : base(new RSDoubleBasedStringSpec(bl.Block.Name.Name + ": " + req.ResultName, RSSourceCompTypeEnum.Stress, false), hc.Results)
        {
            MaxLevelStrainRatio = req.StrainRatio;
            IsAverage = req.IsAverage;

            // Both lookups key on the same mesh block, which links the results view and the
            // computation block of one block.
            RBlock = hc.Results.Mesh.BlockMapping[bl.Block];
            HBlock = hc.BlockMapping[bl.Block];

            hc.Results.AddReqLevels(new RSReqLevel(bl.Block.Name.Name + ": " + req.ReqLevelName, MaxLevelStrainRatio, RSResultValueTypeEnum.StrainRatio));
        }

        public override bool IsFulFilled(double t)
        {
            // Average mode compares the block's average strain ratio, otherwise its maximum; a
            // ratio equal to the limit does not count. For example, limit 0.7 and maximum 0.75 on
            // an awake block gives true.
            return (MaxLevelStrainRatio < (IsAverage ? RBlock.AveStrainRatio : RBlock.MaxStrainRatio)) && HBlock.IsAwake;
        }

        /// <summary>
        /// HBlock is left out, so two controllers with the same limit, results block and mode are
        /// equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is PCReqStrainRatioCtrl)
            {
                PCReqStrainRatioCtrl o = (PCReqStrainRatioCtrl)obj;

                if (MaxLevelStrainRatio != o.MaxLevelStrainRatio) return false;
                if (RBlock != o.RBlock) return false;
                if (IsAverage != o.IsAverage) return false;

                return true;
            }

            return false;
        }
        /// <summary>
        /// A constant hash gives every controller the same hash code, so equal controllers always
        /// hash alike, as Equals requires.
        /// </summary>
        public override int GetHashCode()
        {
            return 0;
        }
    }
    internal class PCReqCrackSafetyCtrl : GCAbsReqOneEvent
    {
        private double MaxLevelStressRatio;
        private RSBlock RBlock;
        private PCBlock HBlock;

        public PCReqCrackSafetyCtrl(CDReqCrackSafety req, CDBlock bl, PCPLSComp hc)
            : base(new RSDoubleBasedStringSpec(bl.Block.Name.Name + ": " + req.ResultName, RSSourceCompTypeEnum.Stress, false), hc.Results)
        {
            MaxLevelStressRatio = req.StressRatio;

            RBlock = hc.Results.Mesh.BlockMapping[bl.Block];
            HBlock = hc.BlockMapping[bl.Block];

            hc.Results.AddReqLevels(new RSReqLevel(bl.Block.Name.Name + ": " + req.ReqLevelName, MaxLevelStressRatio, RSResultValueTypeEnum.StressRatio));
        }

        public override bool IsFulFilled(double t)
        {
            // Crack safety always uses the maximum stress ratio; there is no average mode.
            return (MaxLevelStressRatio < RBlock.MaxStressRatio) && HBlock.IsAwake;
        }

        public override bool Equals(object obj)
        {
            if (obj is PCReqCrackSafetyCtrl)
            {
                PCReqCrackSafetyCtrl o = (PCReqCrackSafetyCtrl)obj;

                // With no average flag, the limit and the results block alone decide equality.
                if (MaxLevelStressRatio != o.MaxLevelStressRatio) return false;
                if (RBlock != o.RBlock) return false;

                return true;
            }
            return false;
        }
        public override int GetHashCode()
        {
            return 0;
        }
    }
    internal class PCReqStressRatioCtrl : GCAbsReqOneEvent
    {
        private double MaxLevelStressRatio;
        private RSBlock RBlock;
        private PCBlock HBlock;
        private bool IsAverage;


        public PCReqStressRatioCtrl(CDReqStressRatio req, CDBlock bl, PCPLSComp hc)
            : base(new RSDoubleBasedStringSpec(bl.Block.Name.Name + ": " + req.ResultName, RSSourceCompTypeEnum.Stress, false), hc.Results)
        {
            MaxLevelStressRatio = req.StressRatio;
            IsAverage = req.IsAverage;

            RBlock = hc.Results.Mesh.BlockMapping[bl.Block];
            HBlock = hc.BlockMapping[bl.Block];

            hc.Results.AddReqLevels(new RSReqLevel(bl.Block.Name.Name + ": " + req.ReqLevelName, MaxLevelStressRatio, RSResultValueTypeEnum.StressRatio));
        }

        public override bool IsFulFilled(double t)
        {
            // Same rule as the strain controller, applied to the average or maximum stress ratio.
            return (MaxLevelStressRatio < (IsAverage ? RBlock.AveStressRatio : RBlock.MaxStressRatio)) && HBlock.IsAwake;
        }

        public override bool Equals(object obj)
        {
            if (obj is PCReqStressRatioCtrl)
            {
                PCReqStressRatioCtrl o = (PCReqStressRatioCtrl)obj;

                if (MaxLevelStressRatio != o.MaxLevelStressRatio) return false;
                if (RBlock != o.RBlock) return false;
                if (IsAverage != o.IsAverage) return false;

                return true;
            }

            return false;
        }
        public override int GetHashCode()
        {
            return 0;
        }
    }
}
