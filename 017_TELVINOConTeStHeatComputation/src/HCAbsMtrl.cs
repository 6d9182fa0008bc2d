/*
 * Material properties for the heat computation: density, heat capacity and a conductivity that may
 * depend on te; the young-concrete subclass reports IsYoungConcrete true and adds functions of
 * temperature and te.
 */
namespace TELVINO.ConTeSt.HeatComputation
{
    public abstract class HCAbsMtrl
    {
        public abstract double Density { get; }
        public abstract double HeatConductivity(double te = 0.0);
        public abstract double HeatCapacitivity {  get; }
        public virtual bool IsYoungConcrete {  get { return false; } }
    }

    public abstract class HCAbsMtrlYC : HCAbsMtrl
    {
        public override bool IsYoungConcrete { get { return true; } }

        /// <summary>
        /// Returns the object that is later passed to GetFccRed as store.
        /// </summary>
        public abstract object AllocateStore();

        public abstract double Dte0 { get; }

        public abstract double GetDte(double T, TELVINO.ConTeSt.GeneralComputation.TimeSecondDouble dt, double te);
        public abstract double GetQ(double T, double te);
        public abstract double GetFcc(double te);
        public abstract double GetFccRed(double T1, double T2, double te0, double te1, double Fcc1, double Fcc2, object store);
    }
}
