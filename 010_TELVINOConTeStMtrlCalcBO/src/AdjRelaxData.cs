using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
/// <summary>
/// Adjusts a given relaxation function, increasing or decreasing the
/// relaxation by specified a factor.
/// </summary>
class AdjRelaxData
{
  //-	OrgRelax		: the relaxation to be adjusted
  //-	AdjFactor		: the correction factor to be applied

  private RelaxData OrgRelax;

  public double AdjFactor { get; private set; }

  public int NumberOfAges { get { return OrgRelax.NumberOfAges; } }
  public double[] Ages { get { return OrgRelax.Ages; } }

  public int NumberOfMu { get { return OrgRelax.NumberOfMu; } }
  public double[] Tau { get { return OrgRelax.Tau; } }

  public AdjRelaxData(RelaxData orgrel, double adjfact) {
    OrgRelax = orgrel;
    AdjFactor = adjfact;
  }

  /// <summary>
  /// Only the stiffness values are scaled; ages and relaxation times are passed through unchanged
  /// from the wrapped data.
  /// </summary>
  public double Emu(int time, int age) {
    return AdjFactor * OrgRelax.Emu[time, age];
  }

  public double EEff(double age, double dt, ref double[] eemu, ref double[] exptau) {
    double eff = OrgRelax.EEff(age, dt, ref eemu, ref exptau);
    // The per-unit values written into eemu are scaled in place as well, so the caller sees
    // adjusted values in both the return and the array.
    for (int i = 0; i < eemu.Length; i++) eemu[i] *= AdjFactor;
    return AdjFactor * eff;
  }

  public void GetStrings(List<string> ls) {
    //-	ls		: gets the strings
    //------
    //> get the description of the relaxation;
    var tf = new VarDefDG("", "", x => true, "", 5); //> default number text format for relaxation data
    ls.Add(string.Format("Antal åldrar={0}", Ages.Length));
    ls.Add(string.Format("Antal enheter={0}", Tau.Length));
    ls.Add(string.Format("RelTime1={0}", VariableHandler.Tau.FormatWithUnit(Tau[0])));
    var sb = new System.Text.StringBuilder();
    for (int i = 0; i < Ages.Length; i++) sb.Append(tf.Format(Ages[i]) + " ");
    ls.Add(string.Format("Ages ({0}): {1}", VariableHandler.Age.Unit, sb.ToString()));
    ls.Add(string.Format("Justerad relaxation:"));
    for (int i=0; i < NumberOfAges; i++) {
      sb.Clear();
      // Emu is indexed unit first and age second, so each output row lists all units for one age.
      for (int j = 0; j < NumberOfMu; j++) sb.Append(tf.Format(Emu(j, i)) + " ");
      ls.Add(sb.ToString());
    }
  }

  public void OutFileLL(StreamWriter sw) {
    var tf = new VarDefDG("", "", x => true, "", 5); //> default number text format for relaxation data
    sw.Write(NumberOfAges.ToString() + " ");
    sw.Write(NumberOfMu.ToString() + " ");
    // The solver input expects two more numbers on this line; fixed values are written.
    sw.WriteLine("0.005 0.125");                        //> hardcoded dummy item
    //-- Åldrar
    for (int i = 0; i < Ages.Length; i++) sw.Write(tf.Format(Ages[i]) + " ");
    sw.WriteLine();
    //-- Relaxation
    for (int i = 0; i < NumberOfAges; i++) {
      for (int j = 0; j < NumberOfMu; j++) sw.Write(tf.Format(Emu(j, i)) + " ");
      sw.WriteLine();
    }
  }
}

  /// <summary>
  /// Class with all parameters necessary to compute the stresses due to hydration of concrete.
  /// </summary>
  [CanonicalTarget("687567F7-F32A-479C-B12A-172A4FFFB081", Scope.All)]
  public class StressSimulation
  {
    public MatParam MParam { get; private set; }
    public HeatParam HParam { get; private set; }
    public FccParam FParam { get; private set; }
    public FccRedParam FRParam { get; private set; }
    public RelaxData Relax { get; private set; }
    public FreeMovementParam FMParam { get; private set; }
    public StressParam SParam { get; private set; }
    public List<Point3DofD> CompList { get; private set; }            //> item 1: time point, item 2: temperature in degress Centigrade,
                                                                      //         item 3: maturity in degress Celcius * hours
    public int MaxTIndex { get; private set; }                        //> index to item in CompList with maximum temperature
    public LinearFuncOfDouble ResStress { get; private set; }         //> the computed stress. All times are in absolute hours.
    public string CSCSBaseFileName;
    protected StressSimulation(CanonicalTargetAttribute ct) { } //> Help for deserialization

    public StressSimulation(MatParam mp, HeatParam hp, FccParam fp, FccRedParam frp, RelaxData relax,
      FreeMovementParam fmp, LinearFuncOfDouble temp)
    {
      //> make own copies of all parameters
      MParam = new MatParam(mp);
      HParam = new HeatParam(hp);
      FParam = new FccParam(fp);
      FRParam = new FccRedParam(frp);
      Relax = new RelaxData(relax);
      FMParam = new FreeMovementParam(fmp);
      Prepare(temp);
    }
    public StressSimulation(StressSimulation p)
    {
      //> make own copies of all parameters
      MParam = new MatParam(p.MParam);
      HParam = new HeatParam(p.HParam);
      FParam = new FccParam(p.FParam);
      FRParam = new FccRedParam(p.FRParam);
      Relax = new RelaxData(p.Relax);
      FMParam = new FreeMovementParam(p.FMParam);
      SParam = p.SParam == null ? null : new StressParam(p.SParam);
      CompList = new List<Point3DofD>();
      p.CompList.ForEach(x => CompList.Add(new Point3DofD(x)));
      MaxTIndex = p.MaxTIndex;
      ResStress = p.ResStress == null ? null : new LinearFuncOfDouble(p.ResStress, null);
    }

    #region Auxiliary functions

    private void Prepare(LinearFuncOfDouble temp)
    {
      //- temp             : temperature from heat computation.
      //---------
      //> prepare a list of time/temperature points
      CompList = new List<Point3DofD>();
      // The time steps start at 0.1 h and grow by 0.5 % each step, giving fine resolution early
      // on, where hydration changes fast, and coarser steps later; e.g. the second step is 0.1005
      // h.
      double xm = temp.Data[0].X;
      double ddx = 0.1;
      double dmat = MParam.Dte0;
      double ta = temp[xm];
      double xend = temp.Data[temp.Data.Count - 1].X;
      // Each point stores time, temperature, maturity and the reference cubic strength at that
      // maturity, in that order.
      CompList.Add(new Point3DofD(xm, ta, dmat, FParam.FccRef(dmat)));
      int mtind = 0;
      MaxTIndex = mtind;
      double Tmax = ta; double xold = xm; double tall = ta;
      xm += ddx;
      while (xm < xend) {
        ta = temp[xm];
        // Maturity grows by integrating over the interval at its mean temperature, starting from
        // the initial value Dte0.
        dmat += MParam.Dte((ta + tall) / 2, xm-xold);
        CompList.Add(new Point3DofD(xm, ta, dmat, FParam.FccRef(dmat)));
        ++mtind;
        // Strict greater-than keeps the first index when the maximum temperature occurs more than
        // once.
        if (ta > Tmax) { Tmax = ta; MaxTIndex = mtind; }
        xold = xm; tall = ta;
        //> adjust the length of the time interval
        ddx *= 1.005;
        //> set
        xm += ddx;
      }
      // The loop stops once the time would pass the last temperature point, so one last point is
      // added at or beyond xend, and the list always reaches the end of the temperature record.
      ta = temp[xm];
      dmat += MParam.Dte((ta + tall) / 2, xm - xold);
      CompList.Add(new Point3DofD(xm, ta, dmat, FParam.FccRef(dmat)));
    }

    private double DtStress(double T, double dt)
    {
      //- T              : temperature (average over a time interval)
      //- dt             : length of the time interval
      //------
      //> NOTE. All time intervals must be ched agance min and max lengths somewhere at the input stage.
      //>       We do not test that here again. Consequently NO TEST IS MADE HERE WHETHER dt is too small/large.
      const double ea = 5000.0;             //> constant
      const double invT0 = 1.0 / (20.0 + 273.0);
      // At -10 °C or colder no hydration is counted, so the equivalent time increment is zero.
      if (T <= -10.0) return 0.0;           //> zero; No hydration
      // Arrhenius-type factor with reference 20 °C: at 20 °C the result equals dt, and warmer
      // temperatures give more equivalent time.
      return dt * Math.Exp(ea * (invT0 - 1.0 / (T + 273.0)));
    }

    private double Fct(double fcc)
    {
      //- fcc           : cubic strength access current maturity
      //------
      //> simple power law for strength:  Fct(t) = Fct28d * (FCC(t)/Fcc28d)^(2/3)
      return SParam.Fct28d * Math.Pow(fcc / FParam.Fcc28d, 2.0 / 3.0);
    }

    private double GammaEl(double tekv, double tfresh, double telast)
    {
      //- tekv          : current equivalent age (unit: hour)
      //- tfresh        : time to reach green strength (unit: hour)
      //- telast        : time to reach 50 % mature
      //-------
      if (tekv < tfresh + 0.001) return 0.0;
      if (tekv >= telast) return 1.0;
      return (tekv - tfresh) / (telast - tfresh);
    }
    #endregion

    public bool ComputeStress(StressParam sp, int cnr)
    {
      //- sp          : nonnegative parameters for computation.
      //- cnr       : temporary file name from 100. Some old version file names are always used,
      //             increased with the current number of computations, to avoid deleted exe file unloading problem.
      //-------
      return ComputeStressOwn(sp);
    }

    public bool ComputeStressOwn(StressParam sp)
    {
      //- sp          : nonnegative parameters for computation.
      //-------
      const double compclose = 1.0e-6;
      SParam = sp;
      // The stress curve is rebuilt from scratch on every call, and SParam is replaced by sp, so
      // the object keeps the result of the latest parameter set.
      ResStress = new LinearFuncOfDouble(true);
      double sigmaold = 0.0, sigmahere = 0.0, epstot_old = 0.0, epstot_here;
      var argr = new AdjRelaxData(Relax, sp.AdjRelaxFactor);
      var eemu = new double[argr.NumberOfMu];
      var expinvmu = new double[argr.NumberOfMu];
      var sumeffmu = new double[argr.NumberOfMu];
      for (int i=0; i < argr.NumberOfMu; i++) sumeffmu[i] = 0.0;

      // The first point is always zero stress; the loop begins at 1 because each step works on the
      // interval from point i-1 to point i.
      ResStress.Append(CompList[0].X, 0.0);
      for (int i=1; i< CompList.Count; i++) {
        double age_old = CompList[i - 1].X;
        double age_here = CompList[i].X;
        double deltat = age_here - age_old;                                       //>  (unit: h)
        double Told = CompList[i - 1].Y1;
        double Therenew = CompList[i].Y1;
        double deltaT = Therenew - Told;                                          //>  (unit: Celsius degrees)
        double Thavg = (Therenew+Told) / 2.0;                                     //> average temperature over the time interval
        // Each point carries its maturity in Y2 (hours), so the geometric mean of the two
        // neighbouring maturities divided by 24 gives the equivalent age in days that the
        // relaxation data is indexed by.
        double tekv_old = Math.Sqrt(CompList[i].Y2 * CompList[i - 1].Y2) / 24.0;  //> equivalent age at start of time interval (unit: d).
        //> --- compute current strength at all points ---
        sigmahere = Fct(CompList[i].Y3);
        double sigmacur = (sigmaold + sigmahere) / 2.0;             //> average strength in the time interval
        //> --- compute incremental strain
        if (CompList[i-1].Y2 < FParam.TimeFresh) {
          //> unhartened
          sigmaold = sigmahere;
          // AddChange is used here but Append for hardened steps, so the stress list keeps exactly
          // one point per CompList point; the ResStress.Data[i-1] lookups depend on that
          // one-to-one indexing.
          ResStress.AddChange(age_here, 0.0);
        }
        else {
          //> hardened concrete. All unit conversions are done at this stage for all relevant quantities.
          double eeff = argr.EEff(tekv_old, DtStress(Thavg, deltat/24.0), ref eemu, ref expinvmu);
          // EEff works in the relaxation data's own units; the modulus and each per-unit modulus
          // are both scaled by 1e3 so the stress increments match the strain scale used below.
          eeff *= 1.0e+3;                                           //> convert to [GPa]
          for (int i8 = 0; i8 < argr.NumberOfMu; i8++) eemu[i8] *= 1.0e+3;
          // The free thermal and shrinkage strains come in microstrain and are turned into strain
          // by the 1e-6 factor.
          double depstotT = FMParam.DEpsT(deltaT, deltaT >= 0) * 1.0e-6;
          epstot_here = FMParam.EpsFi(CompList[i].Y2) * 1.0e-6;
          // Shrinkage is given as a total strain at the current maturity, so the increment is the
          // difference from the previous hardened step.
          double depstotFi = epstot_here - epstot_old;
          double sigguess;
          // The starting guess takes the sign of the last stress increment, so the iteration
          // begins on the side the stress was already moving; with fewer than three stored points,
          // or a flat step, a tiny positive guess is used instead.
          if (i>2) sigguess = Math.Sign(ResStress.Data[i-1].Y - ResStress.Data[i - 2].Y) *1.0e-6;
          else sigguess = 1.0e-10;
          if (sigguess == 0.0) sigguess = 1.0e-10;
          // Offset by 1e30 so the convergence test fails on the first pass and the loop body
          // always runs at least once.
          double sigguessold = sigguess+1.0e+30;
          int count = 0;
          double del = 0.0;
          double gamma = 1.0;
          // Stops either when two successive increments differ by at most 1e-6 or after 20 passes;
          // a non-converged increment after 20 passes is still accepted below.
          while ( (Math.Abs(sigguessold - sigguess) > compclose) && (count < 20)) {
            //> iterate until sufficiently converged
            ++count;
            //---- compute incremental strain, total
            //     Compute strain increment for thermal including if necessary shrinkage strain
            double depsilonsigT = SParam.DEpsilonT0(depstotT, deltaT, ResStress.Data[i-1].Y + sigguess/2.0, sigmacur, tekv_old);
            //     Compute strain increment for free and including if necessary internal temperature induced strain
            double depsilonsigFi = SParam.DEpsilonFi0(depstotFi, deltaT, ResStress.Data[i-1].Y + sigguess/2.0, sigmacur, tekv_old);
            // Unlike the strain terms, gamma is evaluated at the end-of-step stress, the previous
            // value plus the full guessed increment.
            gamma = SParam.Gamma(ResStress.Data[i-1].Y + sigguess, sigguess, sigmahere);
            double depsilon = depsilonsigT + depsilonsigFi;
            //     Modification of computed strain in early age
            if (tekv_old <= 0.5)
              depsilon *= GammaEl(tekv_old, FParam.TimeFresh, 0.5);
            //---- compute total relaxed stress
            del = depsilon;
            double sigincrel = gamma * eeff;
            sigincrel *= -del;
            // Each relaxation unit gives back part of its stored stress, a fraction (1 - exp
            // factor) of sumeffmu per step, which lowers the increment.
            for (int i8 = 0; i8 < argr.NumberOfMu; i8++) sigincrel -= gamma * sumeffmu[i8] * (1.0 - expinvmu[i8]);
            //---
            sigguessold = sigguess;
            sigguess = sigincrel;
          }//while()
          //---- now apply final corrections
          sigmaold = sigmahere;
          epstot_old = epstot_here;
          ResStress.Append(age_here, ResStress.Data[i - 1].Y + sigguess);
          // The per-unit stored stresses are updated only once the step is final, using the gamma
          // and strain of the last pass, so the next interval starts from the converged state.
          for (int i8 = 0; i8 < argr.NumberOfMu; i8++) sumeffmu[i8] += gamma * (eemu[i8] * (-del) - sumeffmu[i8] * (1.0 - expinvmu[i8]));
        }//else
      }//for(m)
      return true;
    }

    private bool ComputeStressConStre(StressParam sp, int cnr)
    {
      //- sp          : nonnegative parameters for computation.
      //- cnr       : temporary file name from 100. Some old version file names are always used,
      //             increased with the current number of computations, to avoid deleted exe file unloading problem.
      //-------
      SParam = sp;
      ResStress = new LinearFuncOfDouble(true);
      // The main input file must be written in full before the solver starts; if any input file
      // cannot be created, no process is run.
      if (!CSCSOutMainFile(cnr)) return false;        //> write main file (but no end_job terminator)
      //> run Constre
      Process ccs = Process.Start(new ProcessStartInfo("\"" + ExecEnvData.Instance.ExecPathTools + "\\" + "Constre3.exe\"", 
        "\"" + CSCSBaseFileName + ".ics\"") {
        WindowStyle = ProcessWindowStyle.Hidden, CreateNoWindow = true, UseShellExecute = false,
        WorkingDirectory = System.IO.Path.GetTempPath(), RedirectStandardInput = false, RedirectStandardOutput = false, RedirectStandardError = false
      });
      // Waits in one-second steps up to about 20 seconds; if the solver is still running after
      // that, the result is reported as failed and nothing is read.
      int count = 0;      //> note: we wait for a maximal period of 20 seconds. Usually the computation is done after less than 5 seconds.
      do {
        ccs.WaitForExit(1000);
        ++count;
      } while (count < 20 && !ccs.HasExited);
      return ccs.HasExited && CSCSInResFiles(CSCSBaseFileName + ".c00", CSCSBaseFileName + ".c01");
    }

    private bool CSCSOutMainFile(int cnr)
    {
      //- cnr       : part of the specification of the file's base name
      //-------
      //> specify the temporary work area for stress computation
      CSCSBaseFileName = System.IO.Path.GetTempPath() + "YoungConLL" + cnr.ToString();
      //> NOTE: to avoid file locking problem file creation is attempted for some time, usually succeeding after one or two attempts
      StreamWriter sw = null;
      int count = 0;
      do {
        // Creation is retried up to 500 times with a 2 ms pause, since the file may still be held
        // by an earlier run.
        try { sw = File.CreateText(CSCSBaseFileName + ".ics"); }
        catch (Exception) { Thread.Sleep(2); ++count; }
      } while (sw == null && count < 500);
      bool ok;
      if (sw != null) {
        ok = true;
        //> Write the parts that may be generalized later; now we just use the same values always
        sw.WriteLine("//general");
        // Fixed control values for the solver; the line after is the base name, which the solver
        // uses for its result files.
        sw.WriteLine("20 0.1 100 0.001 5 1 0");
        sw.WriteLine(CSCSBaseFileName);
        sw.WriteLine("//materials");
        sw.WriteLine("1");          //> no materials different from concrete
        sw.WriteLine("1 1");        //> surface and drop material is material nr one
        sw.WriteLine("0 0 0");      //> no shrinkage and temperature induced stresses of nonconcrete materials
        sw.WriteLine("0.000 2 1");
        sw.WriteLine("0.200");
        sw.WriteLine("0 0");
        sw.WriteLine("0 0");
        sw.WriteLine("0 0");
        sw.WriteLine("0 0");
        sw.WriteLine("//thickness");
        sw.WriteLine(CSCSBaseFileName + ".thi");
        if (!CSCSOutThickFile(CSCSBaseFileName + ".thi")) ok = false;
        sw.WriteLine("//temperature");
        sw.WriteLine(CSCSBaseFileName + ".tem");
        if (!CSCSOutTempFile(CSCSBaseFileName + ".tem")) ok = false;
        sw.WriteLine("//maturity");
        sw.WriteLine(CSCSBaseFileName + ".mat");
        if (!CSCSOutMatFile(CSCSBaseFileName + ".mat")) ok = false;
        sw.WriteLine("//resilience");
        sw.WriteLine(CSCSBaseFileName + ".rsl");
        if (!CSCSOutResilFile(CSCSBaseFileName + ".rsl")) ok = false;
        sw.WriteLine("//rotational restraint");
        sw.WriteLine(CSCSBaseFileName + ".rot");
        if (!CSCSOutRotFile(CSCSBaseFileName + ".rot")) ok = false;
        sw.WriteLine("//axial restraint");
        sw.WriteLine(CSCSBaseFileName + ".axi");
        if (!CSCSOutTransFile(CSCSBaseFileName + ".axi")) ok = false;
        sw.WriteLine("//additional");
        sw.WriteLine(CSCSBaseFileName + ".add");
        if (!CSCSOutAddFile(CSCSBaseFileName + ".add")) ok = false;
        //> main material data
        sw.WriteLine("//material data");
        sw.Write("0.18 ");
        sw.Write(VariableHandler.AlfaH.Format(FMParam.AlfaH * 1.0e-6) + " ");
        sw.Write(VariableHandler.AlfaC.Format(FMParam.AlfaC * 1.0e-6) + " ");
        sw.Write(VariableHandler.ThetaRef.Format(MParam.ThetaRef) + " ");
        sw.Write(VariableHandler.Kappa3.Format(MParam.Kappa3) + " ");
        sw.WriteLine("5000");
        var argr = new AdjRelaxData(Relax, SParam.AdjRelaxFactor);
        argr.OutFileLL(sw);
        //> general LL model data
        sw.WriteLine("3");      //> constant information
        sw.Write(VariableHandler.Fcc.Format(FParam.Fcc28d)+ " ");
        sw.Write(VariableHandler.s.Format(FParam.S) + " ");
        sw.Write(VariableHandler.TimeFresh.Format(FParam.TimeFresh) + " ");
        sw.Write(VariableHandler.TimeSurf.Format(FParam.TimeSurf) + " ");
        sw.Write(VariableHandler.N_set.Format(FParam.NSurf) + " ");
        sw.Write(VariableHandler.Ncc28d.Format(FParam.Ncc28d) + " ");
        sw.Write(VariableHandler.Fcc_set.Format(FParam.FccSurf) + " ");
        //> free movement parameters
        sw.Write(VariableHandler.TempD.Format(FRParam.TempD) + " ");
        sw.Write(VariableHandler.KappaTemp.Format(FRParam.KappaTemp) + " ");
        sw.Write(VariableHandler.TimeD.Format(FRParam.TimeD) + " ");
        sw.Write(VariableHandler.KappaTime.Format(FRParam.KappaTime) + " ");
        sw.Write(VariableHandler.DMaxDrop28d.Format(FRParam.DMaxDrop28d) + " ");
        //>  20080609: New data, parameters of the power law
        sw.Write(VariableHandler.t1.Format(HParam.Time1) + " ");
        sw.WriteLine(VariableHandler.Kappa1.Format(HParam.Kappa1) + " ");
        //> calculation of stress development data
        sw.Write(VariableHandler.Fct.Format(SParam.Fct28d) + " ");
        sw.Write(VariableHandler.Fcc.Format(FParam.Fcc28d) + " ");
        sw.Write(VariableHandler.Beta1.Format(2.0/3.0) + " ");
        sw.Write(VariableHandler.AlfaCT.Format(SParam.AlfaCT) + " ");
        sw.Write(VariableHandler.RhoT.Format(SParam.RhoT) + " ");
        sw.WriteLine(VariableHandler.RhoFi.Format(SParam.RhoFi) + " ");
        //> shrinkage movement parameters
        sw.Write("2 ");   //> constant information
        sw.Write(VariableHandler.EpsSU.Format(0.0) + " ");
        sw.Write(VariableHandler.TimeSHR1.Format(0.5*FMParam.TimeS0) + " ");
        sw.Write(VariableHandler.TimeSHR1.Format(FMParam.TimeS0) + " ");
        sw.Write(VariableHandler.EpsSU.Format(FMParam.EpsSU * 1.0e-6) + " ");
        sw.Write(VariableHandler.ThetaSHR.Format(FMParam.TimeS1) + " ");
        sw.WriteLine(VariableHandler.EthaSH.Format(FMParam.EthaSH) + " ");
        //> time to be used
        sw.WriteLine("//time");
        // The solver gets the same time points as the internal computation, so both results share
        // one time grid.
        sw.WriteLine(CompList.Count);
        for (int i = 0; i < CompList.Count; i++) {
          sw.WriteLine(VariableHandler.TimeRelNoRound.Format(CompList[i].X));
        }
        //> complete; close file
        sw.Close();
        return ok;
      }
      return false;
    }

    private bool CSCSOutThickFile(string fn)
    {
      StreamWriter sw = null;
      int count = 0;
      do {
        try { sw = File.CreateText(fn); }
        catch (Exception) { Thread.Sleep(2); ++count; }
      } while (sw == null && count < 500);
      if (sw != null) {
        sw.WriteLine("1");                    //> no different layers
        sw.WriteLine("1 2 0.000 0.200");      //> only the elements belonging to the number one layer exists
        sw.WriteLine("0.700 0.0");            //> thickness 0.7m, height (linear) 0.0m
        sw.WriteLine("0.700 0.0");
        sw.Close();
        return true;
      }
      return false;
    }

    private bool CSCSOutTempFile(string fn)
    {
      //- fn        : write using name fn (full with path)
      //-------
      StreamWriter sw = null;
      int count = 0;
      do {
        try { sw = File.CreateText(fn); }
        catch (Exception) { Thread.Sleep(2); ++count; }
      } while (sw == null && count < 500);
      if (sw != null) {
        sw.WriteLine("1");                    //> no different layers
        sw.WriteLine("1 2 0.000 0.200");      //> only the elements belonging to the number one layer exists
        for (int i=0; i < CompList.Count; i++) {
          sw.WriteLine(VariableHandler.TimeRelNoRound.Format(CompList[i].X));
          // Temperature is written twice per time, once for each of the two element boundaries of
          // the single layer.
          string ss = VariableHandler.T.Format(CompList[i].Y1);
          sw.WriteLine(ss);
          sw.WriteLine(ss);
        }
        sw.Close();
        return true;
      }
      return false;
    }

    private bool CSCSOutMatFile(string fn)
    {
      //- fn        : write using name fn (full with path)
      //-------
      StreamWriter sw = null;
      int count = 0;
      do {
        try { sw = File.CreateText(fn); }
        catch (Exception) { Thread.Sleep(2); ++count; }
      } while (sw == null && count < 500);
      if (sw != null) {
        sw.WriteLine("1");                    //> no different layers
        sw.WriteLine("1 2 0.000 0.200");      //> only the elements belonging to the number one layer exists
        for (int i = 0; i < CompList.Count; i++) {
          sw.WriteLine(VariableHandler.TimeRelNoRound.Format(CompList[i].X));
          string ss = VariableHandler.teh.Format(CompList[i].Y2);
          sw.WriteLine(ss);
          sw.WriteLine(ss);
        }
        sw.Close();
        return true;
      }
      return false;
    }

    private bool CSCSOutResilFile(string fn)
    {
      //- fn        : write using name fn (full with path)
      //-------
      StreamWriter sw = null;
      int count = 0;
      do {
        try { sw = File.CreateText(fn); }
        catch (Exception) { Thread.Sleep(2); ++count; }
      } while (sw == null && count < 500);
      if (sw != null) {
        sw.WriteLine("1");                    //> no different layers
        sw.WriteLine("1 2 0.000 0.200");      //> only the elements belonging to the number one layer exists
        sw.WriteLine("0");                    //> backstrain type: let program compute
        sw.WriteLine("1.000");                //> "resilience" computation factor
        sw.WriteLine("1.000");
        sw.Close();
        return true;
      }
      return false;
    }

    private bool CSCSOutTransFile(string fn)
    {
      //- fn        : write using name fn (full with path)
      //-------
      StreamWriter sw = null;
      int count = 0;
      do {
        try { sw = File.CreateText(fn); }
        catch (Exception) { Thread.Sleep(2); ++count; }
      } while (sw == null && count < 500);
      if (sw != null) {
        sw.WriteLine("0.0 1.000");            //>no restraint in axial direction
        sw.Close();
        return true;
      }
      return false;
    }

    private bool CSCSOutRotFile(string fn)
    {
      //- fn        : write using name fn (full with path)
      //-------
      StreamWriter sw = null;
      int count = 0;
      do {
        try { sw = File.CreateText(fn); }
        catch (Exception) { Thread.Sleep(2); ++count; }
      } while (sw == null && count < 500);
      if (sw != null) {
        sw.WriteLine("0.0 1.000");            //>no restraint in rotational direction
        sw.Close();
        return true;
      }
      return false;
    }

    private bool CSCSOutAddFile(string fn)
    {
      //- fn        : write using name fn (full with path)
      //-------
      StreamWriter sw = null;
      int count = 0;
      do {
        try { sw = File.CreateText(fn); }
        catch (Exception) { Thread.Sleep(2); ++count; }
      } while (sw == null && count < 500);
      if (sw != null) {
        sw.WriteLine("0");
        sw.Close();
        return true;
      }
      return false;
    }

    private bool CSCSInResFiles(string fnstruct, string fnstress)
    {
      //- fnstruct   : name of file with z-coordinates of the structure
      //- fnstress   : name of file with stress at the z-coordinates
      //------
      ParseStringInput psi = null;
      ParseStringInput stressi = null;
      string readstr = null;
      int count = 0;
      do {
        try { readstr = File.ReadAllText(fnstruct); psi = new ParseStringInput(readstr); }
        catch (Exception) { Thread.Sleep(2); ++count; }
      } while (readstr == null && count < 500);
      if (readstr == null) return false;
      readstr = null; count = 0;
      do {
        try { readstr = File.ReadAllText(fnstress); stressi = new ParseStringInput(readstr); }
        catch (Exception) { Thread.Sleep(2); ++count; }
      } while (readstr == null && count < 500);
      if (readstr == null) return false;
      try {
        int numblock = psi.GetInt();
        for (int i=0; i < numblock; i++) {
          int nnf = psi.GetInt();
          for (int j=0; j < nnf; j++) {
            psi.GetDouble(false);
            psi.GetDouble(false);
          }
        }
        int nel = psi.GetInt();
        for (int i=0; i < nel; i++) {
          // Each element record has eight numbers, skipped here; only the element count is needed.
          for (int j = 0; j < 8; j++) psi.GetDouble(false);
        }
        int ntimes = psi.GetInt();
        for (int i = 0; i < ntimes; i++) {
          double curtim = psi.GetDouble(false);
          double stress = 0.0;
          // The reported stress is the mean over all elements at each time; with zero elements
          // this divides by zero.
          for (int j = 0; j < nel; j++) stress += stressi.GetDouble(false);
          stress /= nel;
          ResStress.Append(curtim, stress);
        }
        return true;
      }
      catch (Exception) { }
      return false;
    }
  }

}
