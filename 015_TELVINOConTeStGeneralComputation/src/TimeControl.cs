using System.Linq;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.GeneralComputation
{
    /// <summary>
    /// A factor that shrinks the step to StepDownFactor when a change occurs, then grows it back by
    /// IncrementFactor on each quiet step, capped at 1.
    /// </summary>
    internal class CGTimeDiscFactor
    {
        // Adjustion of non linear steps during variable time discretization

        public double StepDownFactor { get; private set; }
        public double IncrementFactor { get; private set; }
        public double CurFactor { get; private set; }

        public CGTimeDiscFactor(double stepdownfactor, double incrementfactor)
        {
            CurFactor = 1.0;
            StepDownFactor = stepdownfactor;
            IncrementFactor = incrementfactor;
        }

        public void CalcNextStep(bool change)
        {
            if (change)
            {
                CurFactor = StepDownFactor;
            }
            else
            {
                // Example: with 0.25 and 2, the factor runs 0.25, 0.5, 1, 1.
                CurFactor *= IncrementFactor;
                if (CurFactor > 1.0)
                    CurFactor = 1.0;
            }
        }

	}


    /// <summary>
    /// One part of a calculation step. Callers take step lengths from it until UsedLength reaches
    /// SeqLength.
    /// </summary>
    internal abstract class CGTimeStepSeqAbs
    {
        // A part of the calculation step (like: 0 - TimeEvFireHS) is discretized continuously e.g. with CGTimeStepSeqConst
        // This class determines step length and used steps length for one part and notifies differentiated criteria

        // Begin of Virtual Methods

        public abstract double GetNextStepLength();

        public virtual void SetPrevSeqLastStepLength(double dt) { /* Do nothing */ }

        // This method receives the discretization criteria value, which is then used by GetNextStepLength
        // to calculate the next step length when needed.
        // The criteria value is often called EulerMeasure hence the naming of this function.

        public virtual void SetMinEulerCriteria(double dt) { /* Do nothing unless overridden */ }

        public virtual void SetUsedStepLength(double length) { UsedLength += length; }

        // End of Virtual Methods

        // Length property

        public double SeqLength { get; private set; }
        public double UsedLength { get; private set; }
        /// <summary>
        /// Only the used length reported through SetUsedStepLength counts, so the last step may go
        /// past SeqLength.
        /// </summary>
        public bool HasMoreSteps { get { return SeqLength > UsedLength; } }

        // Specifies whether to calculate EulerMeasure or not

        public bool EvaluateEuler { get; protected set; }

        // Constructor

        public CGTimeStepSeqAbs(double maxlength)
        {
            SeqLength = maxlength;
            UsedLength = 0.0;
            EvaluateEuler = false;
        }
    }

    internal class CGTimeStepSeqConst : CGTimeStepSeqAbs
    {
        // Constant step length

        public double StepLength { get; private set; }

        public CGTimeStepSeqConst(double seqlength, double steplength)
            : base(seqlength)
        {
            StepLength = steplength;
        }

        // This sequence does not need discretization criteria so this method returns a constant

        public override double GetNextStepLength() { return StepLength; }

    }

    /// <summary>
    /// The step length follows the stability criterion as EulerFactor × CurEulerMeasure, capped at
    /// MaxStepLength.
    /// </summary>
    internal class CGTimeStepSeqEuler : CGTimeStepSeqAbs
    {
        // EulerStepCalc determines step sizes from Euler Kriterion simply as EulerFactor * EulerMeasure

        // Special properties. Here as public

        public double EulerFactor { get; private set; }

        public double MaxStepLength { get; private set; }

        public double CurEulerMeasure { get; private set; }

        public CGTimeStepSeqEuler(double seqlength, double eulerfactor, double maxstep)
            :base(seqlength)
        {
            EulerFactor = eulerfactor;
            MaxStepLength = maxstep;
            EvaluateEuler = true;
        }

        public override void SetMinEulerCriteria(double eulermeasure)
        {
            CurEulerMeasure = eulermeasure;
        }

        // Determine a step length by multiplying the Euler measure with the EulerFactor and limit it to MaxStepLength if necessary

        public override double GetNextStepLength()
        {
            double seqdt = EulerFactor * CurEulerMeasure;

            // This test also returns MaxStepLength when seqdt is NaN.
            if (!(seqdt < MaxStepLength))
                return MaxStepLength;

            return seqdt;
        }
    }
}
