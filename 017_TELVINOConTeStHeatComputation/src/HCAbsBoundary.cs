/*
 * Heat-computation boundary: its boundary condition and whether it moves.
 */
namespace TELVINO.ConTeSt.HeatComputation
{
    public abstract class HCAbsBoundary
    {
        public HCBoundCond BC { get; set; }

        public abstract bool IsMoving {get;}
    }
}
