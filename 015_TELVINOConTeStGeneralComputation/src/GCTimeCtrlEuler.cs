/*
 * Picks simulation time steps by taking the smallest of three candidates: the current step
 * sequence's length scaled by the event-reduction factor, a temperature controller's step and a
 * moisture controller's step. The steps run in order through a list of sequences. Callers add
 * sequences with AddSeqConst or AddSeqEuler and then call InitSimulation. After that they call
 * GetNextStep repeatedly, which advances CurTimeSec and moves on to the next sequence when the
 * current one is used up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace TELVINO.ConTeSt.GeneralComputation
{
    public class GCTimeCtrlEuler
    {
        private GCTimeCtrl TimeCtrlTemp;
        private GCTimeCtrl TimeCtrlMoist;
        private List<CGTimeStepSeqAbs> TimeSeqCtrl;

        private CGTimeDiscFactor DiscEventReduction;

        private int CurSeq;
        public bool BoundCondChanged;

        public bool CanSimulate { get { return TimeSeqCtrl.Count > 0; } }
        public bool EvaluateEuler { get { return TimeSeqCtrl[CurSeq].EvaluateEuler; } }

        internal double CurTimeSec { get; private set; }
        internal double MaxTimeSec { get; private set; }
        internal bool HasMoreSteps { get; private set; }
        internal double UsedStepLength { get; private set; }

        /// <summary>
        /// Reused buffer for the three candidate step lengths that GetNextStep compares.
        /// </summary>
        private double[] dtx = new double[3];
        public GCTimeCtrlEuler()
        {
            TimeSeqCtrl = new List<CGTimeStepSeqAbs>();
            CurSeq = 0;
            CurTimeSec = 0.0;
            UsedStepLength = 0.0;
            HasMoreSteps = false;
            DiscEventReduction = new CGTimeDiscFactor(1.0, 1.0);
            TimeCtrlTemp = new GCTimeCtrl(GCTimeCtrl.InitTypeDef.InitTemp);
            TimeCtrlMoist = new GCTimeCtrl(GCTimeCtrl.InitTypeDef.InitEuler);
        }

        public void ClearSeqList()
        {
            TimeSeqCtrl.Clear();
        }
        public void AddSeqConst(double seqlength, double steplength)
        {
            TimeSeqCtrl.Add(new CGTimeStepSeqConst(seqlength, steplength));
        }
        public void AddSeqEuler(double seqlength, double eulerfactor, double maxsteplength)
        {
            TimeSeqCtrl.Add(new CGTimeStepSeqEuler(seqlength, eulerfactor, maxsteplength));
        }
        public void SetDiscEventReduction(double redfactor, double incfactor)
        {
            DiscEventReduction = new CGTimeDiscFactor(redfactor, incfactor);
        }
        /// <summary>
        /// Needs at least one sequence (see CanSimulate), because it indexes entry 0 directly. It
        /// rebuilds both controllers and rewinds to the first sequence. MaxTimeSec becomes the sum
        /// of all sequence lengths. DiscEventReduction is not reset here.
        /// </summary>
        public void InitSimulation()
        {
            TimeCtrlTemp = new GCTimeCtrl(GCTimeCtrl.InitTypeDef.InitTemp);
            TimeCtrlMoist = new GCTimeCtrl(GCTimeCtrl.InitTypeDef.InitEuler);
            
            CurSeq = 0;
            CurTimeSec = 0.0;
            UsedStepLength = 0.0;
            TimeSeqCtrl[CurSeq].SetPrevSeqLastStepLength(UsedStepLength);
            HasMoreSteps = TimeSeqCtrl[CurSeq].HasMoreSteps;
            MaxTimeSec = 0.0;
            TimeSeqCtrl.ForEach(tsc => { MaxTimeSec += tsc.SeqLength; });

        }
        public void SetCastingOn()
        {
            TimeCtrlTemp.SetCastingOn();
        }
        public void SetCastingOff()
        {
            TimeCtrlTemp.SetCastingOff();
        }
        public void SetMinEulerCriteria(double eulermeasure)
        {
            TimeSeqCtrl[CurSeq].SetMinEulerCriteria(eulermeasure);
        }
        /// <summary>
        /// Callers must stop once HasMoreSteps is false, because TimeSeqCtrl[CurSeq] is indexed
        /// without a bounds check. The moisture controller's casting state is set anew from
        /// wakeupmoist on every call.
        /// </summary>
        public double GetNextStep(double curtime, bool boundcondchange, bool wakeupmoist, bool haseventatstart, double? nextevent)
        {
            if(boundcondchange)
                TimeCtrlTemp.HTCChanged();
            if(wakeupmoist)
                TimeCtrlMoist.SetCastingOn();
            else
                TimeCtrlMoist.SetCastingOff();
            if(haseventatstart)
                TimeCtrlMoist.HTCChanged();


            DiscEventReduction.CalcNextStep(BoundCondChanged | wakeupmoist);
            dtx[0] = TimeSeqCtrl[CurSeq].GetNextStepLength() * DiscEventReduction.CurFactor;
            dtx[1] = TimeCtrlTemp.GetNextStep().Seconds;
            dtx[2] = TimeCtrlMoist.GetNextStep().Seconds;
            double mindt = dtx.Min();
            // The step is at least 450 seconds unless the event adjustment below shortens it.
            mindt = Math.Max(450, mindt);

            // If the step would land within 10% of the next event, it is set to end exactly at
            // that event. The step can therefore shrink below 450 seconds or stretch by up to 10%.
            // For example, with CurTimeSec 1000, mindt 500 and nextevent 1520: 1000 + 550 ≥ 1520,
            // so the step becomes 520.
            if(nextevent.HasValue && (CurTimeSec + (mindt * 1.1)) >= nextevent.Value)
            {
                mindt = nextevent.Value - CurTimeSec;
                UsedStepLength = mindt;
                CurTimeSec = nextevent.Value;
            }
            else
            {
                UsedStepLength = mindt;
                CurTimeSec += UsedStepLength;
            }
            TimeSeqCtrl[CurSeq].SetUsedStepLength(UsedStepLength);
            HasMoreSteps = TimeSeqCtrl[CurSeq].HasMoreSteps;
            // When the current sequence is used up, the next one starts from the last step length.
            // Past the final sequence, HasMoreSteps stays false.
            if(!HasMoreSteps)
            {
                CurSeq++;
                if(CurSeq < TimeSeqCtrl.Count)
                {
                    TimeSeqCtrl[CurSeq].SetPrevSeqLastStepLength(UsedStepLength);
                    HasMoreSteps = TimeSeqCtrl[CurSeq].HasMoreSteps;
                }
            }
            return UsedStepLength;
        }

    }

}
