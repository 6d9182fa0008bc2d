/*
 * Integrates maturity and strength along a measured temperature series for one young-concrete
 * material, producing two piecewise-linear curves over the time values of the series.
 */
using TELVINO.ConTeSt.GeneralComputation;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Results;

namespace TELVINO.ConTeSt.HeatComputation
{
  // Hjälpklass för att beräkna resultaten
    internal class HCMeasurementChannel
    {
      public LinearFuncOfDouble ResMaturity { get; private set; }
      public LinearFuncOfDouble ResStrength { get; private set; }

      public HCMeasurementChannel(ConstFuncOfDouble<double> temp, HCAbsMtrlYC mtrl)
      {
        ResMaturity = new LinearFuncOfDouble(true);
        ResStrength = new LinearFuncOfDouble(true);

        // An empty series leaves both curves empty, and a single point gives only the start
        // values.
        if (temp.Data.Count == 0) return;

        object store = mtrl.AllocateStore();
        double Dum = mtrl.Dte0;
        double Fcc = 0;
        double Fccd = 0;
        double t0 = temp.Data[0].Y;
        double tm0 = temp.Data[0].X;
        double t0x = t0;
        double Dumx = Dum;
        double Fccx = Fcc;
        double tm0x = tm0;
        // The starting maturity Dte0 is clamped at zero for the first point.
        ResMaturity.AddChange(tm0, Dum >0 ? Dum : 0);
        ResStrength.AddChange(tm0, Fcc);

        if (temp.Data.Count < 2) return;

        for (int i = 1; i < temp.Data.Count; i++)
        {
          double tm = temp.Data[i].X;
          double t1 = temp.Data[i].Y;

          // Each interval adds maturity for its mean temperature over its length; for example, 20
          // and 30 degrees from 0 to 2 h use 25 degrees for 2 h. The reduced strength uses the
          // previous and new values together with the material's store.
          Dum += mtrl.GetDte((t1 + t0) / 2.0, (TimeHourDouble)(tm - tm0), Dum);
          Fcc = mtrl.GetFcc(Dum);
          Fccd = mtrl.GetFccRed(t0, t1, Dumx, Dum, Fccx, Fcc, store);

          ResMaturity.AddChange(tm, Dum);
          ResStrength.AddChange(tm, Fccd);

          t0 = t1;
          Dumx = Dum;
          Fccx = Fcc;
          tm0 = tm;
        }
      }
    }
}
