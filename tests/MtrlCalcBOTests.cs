/*
 * Runs the material-calculation documents end to end on synthetic measurements. The readings are
 * built from known parameter sets: Mat, Fcc, Hp, FccRedParam, Emp, A1f, A2f and FreeMovementParam.
 * They are fed into a ConcreteMix or a ConcreteMixMech, each fit is searched, and Near checks that
 * the known values come back within a relative tolerance. Several tests run fits in order, since
 * later steps such as heat, strength reduction and stress rest on earlier results or on parameters
 * marked known, and they check that ImportDataChanged, InvalidateRes or events clear the dependent
 * results. The static constructor sets up the serial context that RoundTrip uses. The settings
 * test redirects the private settings path and restores every default in its finally block.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using MDTYoungConcrete2013 = TELVINO.ConTeSt.Materials.MDTYoungConcrete2013;
using SerialContextInit = TELVINO.ConTeSt.MtrlCalcBO.SerialContextInit;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.MiscNum.Opt;
using TELVINO.ConTeSt.MtrlCalcBO;
using Xunit;

namespace TELVINO.ConTeSt.Tests
{
    // Material-calculation documents and their fits, on measurements made from known parameters.
    public class MtrlCalcBOTests
    {
        /// <summary>
        /// These are the known parameter sets that the synthetic strength, heat and maturity
        /// readings are made from, and that the fits are expected to recover.
        /// </summary>
        static readonly MatParam Mat = new MatParam(0, 1, 4500, 0.4);
        static readonly FccParam Fcc = new FccParam(45, 0.25, 0.6);
        static readonly HeatParam Hp = new HeatParam(350, 12, 1.6);
        /// <summary>
        /// Measuring hours for the water baths. The last one, 672 hours, is 28 days.
        /// </summary>
        static readonly double[] Hours = { 12, 24, 48, 72, 120, 168, 336, 672 };
        /// <summary>
        /// Reference casting time. All time-stamped creep, free-movement and stress rows are
        /// offsets from it.
        /// </summary>
        static readonly DateTime Cast = new DateTime(2020, 1, 1);

        /// <summary>
        /// A static constructor runs once, before the first test in the class, so the serial types
        /// are registered before RoundTrip needs them.
        /// </summary>
        static MtrlCalcBOTests() { SerialContextInit.Init(); }

        /// <summary>
        /// BackgroundWorker.ReportProgress throws unless WorkerReportsProgress is true, so each
        /// search gets a worker that allows progress reports.
        /// </summary>
        static BackgroundWorker Worker() => new BackgroundWorker { WorkerReportsProgress = true };
        static DoWorkEventArgs Args() => new DoWorkEventArgs(null);
        // A coarser start grid and a tighter stop, as the search-parameter dialog sets them.
        static void Grid(NLOptAutoSearchParams p, int steps, double maxerr) =>
            p.SetTo(new NLOptAutoSearchParams(p.MinX, p.MaxX, p.MinX.Select(x => steps).ToArray(), maxerr));
        /// <summary>
        /// The check uses a relative tolerance. For example, expected 45 with rel 0.02 accepts 44.1
        /// to 45.9. An expected value of 0 would demand an exact match.
        /// </summary>
        static void Near(double expected, double actual, double rel) =>
            Assert.True(Math.Abs(expected - actual) <= rel * Math.Abs(expected), $"expected {expected}, got {actual}");

        // Isothermal bath: strength at each hour from the equivalent age the maturity gives.
        static void FillBath(WaterBath wb, Func<double, double> fcc = null)
        {
            // The temperature has a row at hour 0 and one at each measuring hour, all at the
            // bath's target temperature. Each strength row evaluates the strength function at the
            // equivalent age Mat.Dte(T, h). The default function is Fcc.FccRef, and a caller's
            // function also receives that equivalent age.
            double T = wb.TargetTemp;
            var temp = new List<DoubleValueRow> { new DoubleValueRow(0.0, new[] { T }) };
            temp.AddRange(Hours.Select(h => new DoubleValueRow(h, new[] { T })));
            wb.Temp.SetNewRawList(temp, wb.Fcc);
            var f = Hours.Select(h => new DoubleValueRow(h, new[] { (fcc ?? (te => Fcc.FccRef(te)))(Mat.Dte(T, h)) })).ToList();
            wb.Fcc.SetNewRawList(f, wb.Temp);
        }

        static ConcreteMixStruct Struct(bool knownMat = false, bool knownFcc = false, bool knownHeat = false)
        {
            var s = new ConcreteMixStruct();
            // Drops the fourth water bath and the second semi-adiabatic test from the default
            // structure, so each mix built here has fewer of them.
            s.ListWaterBathDefs.RemoveAt(3);
            s.ListSemiAdDefs.RemoveAt(1);
            // Each flag marks its parameter group as known and stores the known set in the
            // structure.
            if (knownMat) { s.UsedMaturity = ConcreteMixStruct.UsedType.UTKnown; s.MaturityParams = Mat; }
            if (knownFcc) { s.UsedRefFcc = ConcreteMixStruct.UsedType.UTKnown; s.RefFccParams = Fcc; }
            if (knownHeat) { s.UsedHeat = ConcreteMixStruct.UsedType.UTKnown; s.HeatParams = Hp; }
            return s;
        }

        /// <summary>
        /// Each row is stamped at t0 plus the given hours and holds one value.
        /// </summary>
        static List<DoubleValueRow> Rows(DateTime t0, IEnumerable<double> hours, Func<double, double> v) =>
            hours.Select(h => new DoubleValueRow(t0.AddHours(h), new[] { v(h) })).ToList();

        /// <summary>
        /// Serialises through the shared csMtrlCalc context and reads the result back. The cast
        /// fails if the object read is not a T.
        /// </summary>
        static T RoundTrip<T>(object o)
        {
            var ms = new MemoryStream();
            var w = SerialContextInit.csMtrlCalc.CreateWriter(ms);
            w.WriteObject(o);
            w.Close();
            return (T)SerialContextInit.csMtrlCalc.CreateReader(new MemoryStream(ms.ToArray())).ReadObject();
        }

        [Fact]
        public void StrengthFitsRecoverPreliminaryMaturityAndReferenceParameters()
        {
            var mix = new ConcreteMix(Struct(), "m");
            var errs = new List<string>();
            // Before any data is imported the preliminary fit refuses to search and writes its
            // reasons into errs.
            Assert.False(mix.AMatFcc.AdPrelFcc.CanSearch(errs));
            Assert.NotEmpty(errs);

            mix.AMatFcc.ListWaterBath.ForEach(wb => FillBath(wb));
            // The import notice comes after the baths are filled, so the fits see the new
            // readings.
            mix.AMatFcc.ImportDataChanged();
            Assert.True(mix.AMatFcc.AdPrelFcc.CanSearch(errs));
            mix.AMatFcc.AdPrelFcc.Search(Worker(), Args());
            FccParam prel = mix.AMatFcc.AdPrelFcc.GetPrelFccParam();
            Near(Fcc.Fcc28d, prel.Fcc28d, 0.02);
            Near(Fcc.S, prel.S, 0.05);
            Near(Fcc.Ncc28d, prel.Ncc28d, 0.05);

            // Scanning uses every point at 20 degrees but only the first of the warmer baths.
            Assert.Equal(8 + 1 + 1, mix.AMatFcc.APointSel.GetUsedCount());
            // Every point is marked used before the maturity fit, which overrides the selection
            // checked just above.
            mix.AMatFcc.APointSel.ListPoints.ForEach(p => p.Used = true);
            Assert.True(mix.AMatFcc.AdMat.CanSearch(errs));
            mix.AMatFcc.AdMat.Search(Worker(), Args());
            MatParam mp = mix.AMatFcc.AdMat.GetMatParam();
            Near(Mat.ThetaRef, mp.ThetaRef, 0.03);
            Near(Mat.Kappa3, mp.Kappa3, 0.1);

            Assert.True(mix.AMatFcc.AdRefFcc.CanSearch(errs));
            mix.AMatFcc.AdRefFcc.Search(Worker(), Args());
            FccParam rf = mix.AMatFcc.AdRefFcc.GetRefFccParam();
            Near(Fcc.Fcc28d, rf.Fcc28d, 0.02);
            Near(Fcc.S, rf.S, 0.05);
            Near(Fcc.Ncc28d, rf.Ncc28d, 0.05);

            // New imported data invalidates the maturity fit that rests on it.
            mix.AMatFcc.ImportDataChanged();
            // The preliminary strength fit is cleared along with the maturity fit.
            Assert.False(mix.AMatFcc.AdMat.Valid(null));
            Assert.False(mix.AMatFcc.AdPrelFcc.Valid(null));

            // The gradients of the fits equal difference quotients.
            const double d = 1e-6;
            // Central differences with step 1e-6 must match the analytic derivatives to a relative
            // 1e-4.
            Near((new FccParam(45 + d, 0.25, 0.6).Tst() - new FccParam(45 - d, 0.25, 0.6).Tst()) / (2 * d), Fcc.DTstDFcc28d(), 1e-4);
            Near((new FccParam(45, 0.25 + d, 0.6).Tst() - new FccParam(45, 0.25 - d, 0.6).Tst()) / (2 * d), Fcc.DTstDS(), 1e-4);
            Near((Fcc.FccRef(4 + d) - Fcc.FccRef(4 - d)) / (2 * d), Fcc.DFccRefDte(4), 1e-4);
        }

        // Semi-adiabatic test: the concrete temperature that makes the evaluated heat equal W(te)
        // at every reading, losing heat to 20 degree air at the cooling coefficient k.
        static void FillSemiAd(SemiAd sa, Heat h, double k)
        {
            // rc is density times heat capacity divided by 1000. te is the equivalent age
            // accumulated so far and dw the heat lost so far, both carried from one 2-hour step to
            // the next.
            double rc = h.Density * h.HeatCap / 1000.0, T0 = 20, te = 0, dw = 0;
            var rows = new List<SemiAdValueRow> { new SemiAdValueRow(0.0, new[] { T0 }, new[] { 20.0 }) };
            double Tp = T0;
            for (double t = 2; t <= 200; t += 2)
            {
                double Ti = Tp, tei = te, dwi = dw;
                // Fixed-point iteration for each step. The step's temperature Ti sets the midpoint
                // Tm, Tm gives the new equivalent age and the heat loss, and these give Ti again
                // as T0 + (W(te) * CemHalt - loss) / rc. The loop runs 100 times for every step.
                for (int it = 0; it < 100; it++)
                {
                    double Tm = (Tp + Ti) / 2;
                    tei = te + Mat.Dte(Tm, 2);
                    // Heat is lost only while the midpoint is above the 20-degree air, at the rate
                    // rc * k * (Tm - 20) over the 2 hours.
                    dwi = dw + (Tm > 20 ? rc * k * (Tm - 20) * 2 : 0);
                    Ti = T0 + (Hp.W(tei) * h.CemHalt - dwi) / rc;
                }
                rows.Add(new SemiAdValueRow(t, new[] { Ti }, new[] { 20.0 }));
                // The converged step becomes the start of the next step.
                Tp = Ti; te = tei; dw = dwi;
            }
            sa.Hardening.SetNewRawList(rows);
            // Cooling: a spurious first reading, the decay, a late reading past the 7-day window.
            double A = sa.Hardening.MaxTempConcrete - 20 + 10;
            // The decay starts 10 degrees above the peak excess, at 20 + A*e^(-kt). The first row
            // at 99 and the last at 300 hours do not follow this curve.
            var cool = new List<SemiAdValueRow> { new SemiAdValueRow(0.0, new[] { 99.0 }, new[] { 20.0 }) };
            for (double t = 2; t <= 200; t += 2)
                cool.Add(new SemiAdValueRow(t, new[] { 20 + A * Math.Exp(-k * t) }, new[] { 20.0 }));
            cool.Add(new SemiAdValueRow(300.0, new[] { 60.0 }, new[] { 20.0 }));
            sa.Cooling.SetNewRawList(cool);
        }

        [Fact]
        public void HeatFitUsesFilteredCoolingAndRecoversHeatParameters()
        {
            var mix = new ConcreteMix(Struct(knownMat: true), "h");
            SemiAd sa = mix.AHeat.ListSemiAd[0];
            var errs = new List<string>();
            Assert.False(mix.AHeat.AdHeat.CanSearch(errs));
            // With no readings the heat fit reports exactly two reasons.
            Assert.Equal(2, errs.Count);

            FillSemiAd(sa, mix.AHeat, 0.02);
            // Unfiltered, the odd first and last readings pull the coefficient more than 0.002
            // away from 0.02. After FilterCooling it matches to a relative 1e-6.
            Assert.True(Math.Abs(sa.Cooling.CoolCoeff - 0.02) > 0.002);
            sa.FilterCooling();
            Near(0.02, sa.Cooling.CoolCoeff, 1e-6);
            mix.AHeat.ImportDataChanged();
            Assert.True(mix.AHeat.AdHeat.CanSearch(errs));
            // Three starts per parameter and a stop error of 0.01 keep the heat search short.
            Grid(mix.AHeat.AdHeat.AParams, 3, 0.01);
            mix.AHeat.AdHeat.Search(Worker(), Args());
            HeatParam hp = mix.AHeat.AdHeat.GetHeatParam();
            Near(Hp.Wu, hp.Wu, 0.02);
            Near(Hp.Time1, hp.Time1, 0.05);
            Near(Hp.Kappa1, hp.Kappa1, 0.05);
            // The fit's gradient in Time1 equals a difference quotient.
            Near((new HeatParam(350, 12 + 1e-6, 1.6).W(24) - new HeatParam(350, 12 - 1e-6, 1.6).W(24)) / 2e-6, Hp.DWDTime1(24), 1e-4);
        }

        [Fact]
        public void StrengthReductionFitRecoversDropAndGivesYoungConcreteData()
        {
            var frp = new FccRedParam(0.15, 38, 3, 50, 2.5);
            // The reduction parameters are given the heat parameters before any drop is evaluated.
            frp.CalcDeltaRef(Hp);
            var mix = new ConcreteMix(Struct(true, true, true), "r");
            foreach (WaterBath wb in mix.AMatFcc.ListWaterBath)
            {
                // Drop accumulated node by node with the midpoint rule, as the fit evaluates it.
                double T = wb.TargetTemp, drop = 0, tep = 0;
                var dropAt = new Dictionary<double, double>();
                foreach (double h in Hours)
                {
                    // tm is the midpoint in equivalent age between this reading and the previous
                    // one, with the first interval starting at 0. The drop grows by GTemp(T) *
                    // GTime(tm) * DalfaDte(tm) * Δte.
                    double te = Mat.Dte(T, h), tm = (te + tep) / 2;
                    drop += frp.GTemp(T) * frp.GTime(tm) * Hp.DalfaDte(tm) * (te - tep);
                    // The key is the equivalent age. FillBath computes Mat.Dte(T, h) in the same
                    // way for the same bath and hour, so its lookups find these exact keys.
                    dropAt[te] = drop;
                    tep = te;
                }
                // Each strength reading is the reference strength minus the reduction caused by
                // the drop accumulated up to that age.
                FillBath(wb, te => Fcc.FccRef(te) - frp.FccRed(dropAt[te], Fcc));
            }
            mix.AMatFcc.ImportDataChanged();
            AdaptFccRed ad = mix.AFccRed.AdFccRed;
            // Both kappa parameters are locked at their true values, so only the other reduction
            // parameters are fitted.
            ad.LockKappaTemp = true; ad.KappaTempLocked = 3;
            ad.LockKappaTime = true; ad.KappaTimeLocked = 2.5;
            var errs = new List<string>();
            Assert.True(ad.CanSearch(errs));
            Grid(ad.AParams, 3, 0.001);
            ad.Search(Worker(), Args());
            FccRedParam r = ad.GetFccRedParam();
            Near(0.15, r.DMaxDrop28d, 0.03);
            Near(38, r.TempD, 0.03);
            Near(50, r.TimeD, 0.05);

            var mdt = new MDTYoungConcrete2013();
            // Every fit and known set copies its result into the young-concrete data object, and
            // each call is expected to return true.
            Assert.True(mix.AMatFcc.AdMat.GetRes(mdt) && mix.AMatFcc.AdRefFcc.GetRes(mdt)
                && mix.AHeat.AdHeat.GetRes(mdt) && ad.GetRes(mdt));
            Assert.Equal(Mat.ThetaRef, mdt.ThetaRef);
            Assert.Equal(Fcc.Fcc28d, mdt.Fcc28d);
            // The heat value Wu is stored in Wc multiplied by 1000.
            Assert.Equal(Hp.Wu * 1000, mdt.Wc);
            Assert.Equal(mix.AHeat.CemHalt, mdt.CemCont);
            Assert.Equal(r.TempD, mdt.TempD);
        }

        [Fact]
        public void DocumentsSaveOpenAndConvertBetweenMixAndMech()
        {
            var mix = new ConcreteMix(Struct(), "doc");
            mix.AMatFcc.ListWaterBath.ForEach(wb => FillBath(wb));
            mix.AMatFcc.ImportDataChanged();
            mix.AMatFcc.AdPrelFcc.Search(Worker(), Args());
            double fcc28 = mix.AMatFcc.AdPrelFcc.GetPrelFccParam().Fcc28d;

            var back = RoundTrip<ConcreteMix>(mix);
            Assert.Equal("doc", back.MixName);
            // Bath index 2 still has one strength row for each of the eight measuring hours.
            Assert.Equal(8, back.AMatFcc.ListWaterBath[2].Fcc.Count);
            Assert.Equal(fcc28, back.AMatFcc.AdPrelFcc.GetPrelFccParam().Fcc28d);
            // The opened document is wired: new data invalidates its fit and marks it dirty.
            back.SetSaved();
            back.AMatFcc.ImportDataChanged();
            Assert.False(back.AMatFcc.AdPrelFcc.Valid(null));
            Assert.True(back.Dirty);

            // Import into the mechanical program keeps the strength data and adds creep ages.
            var mech = new ConcreteMixMech(mix);
            // The mechanical document exposes one structure object through both properties.
            Assert.Same(mech.AStructure, mech.AMechStructure);
            Assert.Equal(fcc28, mech.AMatFcc.AdPrelFcc.GetPrelFccParam().Fcc28d);
            mech.ACreep.ListAges[0].AveStorageTemp = 23;
            var mechBack = RoundTrip<ConcreteMixMech>(mech);
            Assert.Equal(2, mechBack.ACreep.ListAges.Count);
            Assert.Equal(23, mechBack.ACreep.ListAges[0].AveStorageTemp);
            // After reading, the free-movement part points back to the new document object.
            Assert.Same(mechBack, mechBack.AFreeMovement.AMix);

            // A new document takes the structure dialog's copy, "not used" mechanics included.
            var notUsed = new ConcreteMixMechStruct(Struct()) { UsedMech = ConcreteMixStruct.UsedType.UTNotUsed };
            // The "not used" choice survives a second copy through the ConcreteMixMechStruct copy
            // constructor.
            var res = new List<string>();
            new ConcreteMixMech(new ConcreteMixMechStruct(notUsed), "n").AStress.AdStr.GetRes(res);
            // With mechanics not used, the stress result is a single fixed line.
            Assert.Equal("Spänning: ej använd", res.Single());

            // Export writes a plain mix again.
            object exported = RoundTrip<object>(new ConcreteMix(mechBack));
            // Building a ConcreteMix from the mechanical document writes an object that reads back
            // as a plain ConcreteMix.
            Assert.IsType<ConcreteMix>(exported);
            Assert.Equal(8, ((ConcreteMix)exported).AMatFcc.ListWaterBath[0].Fcc.Count);
        }

        [Fact]
        public void SaveAsDefaultIsReadBackAtNextStart()
        {
            // The global defaults are saved here so the finally block can restore them.
            ConcreteMixStruct oldMix = ConcreteMixStruct.DefMix;
            ConcreteMixMechStruct oldMech = ConcreteMixMechStruct.DefMixMech;
            string dir = Path.Combine(Path.GetTempPath(), "mcs" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string oldPriv = ExecEnvData.Instance.PrivSetPath;
            // Settings are written under a fresh temporary folder, so the real private settings
            // are not touched.
            ExecEnvData.Instance.PrivSetPath = dir;
            try
            {
                MtrlCalcSettings.Init(ExecEnvData.Instance);
                MtrlCalcMechSettings.Init(ExecEnvData.Instance);
                var s = new ConcreteMixStruct(oldMix) { UsedHeat = ConcreteMixStruct.UsedType.UTKnown, HeatParams = Hp };
                s.ListWaterBathDefs.Add(new WaterBathDef("X", 65));
                ConcreteMixStruct.DefMix = s;
                Assert.True(MtrlCalcSettings.Save());
                var m = new ConcreteMixMechStruct(oldMech) { UsedMech = ConcreteMixStruct.UsedType.UTNotUsed };
                ConcreteMixMechStruct.DefMixMech = m;
                Assert.True(MtrlCalcMechSettings.Save());

                // The defaults are reset to the old objects before Init, so the values checked
                // below can come only from the saved files.
                ConcreteMixStruct.DefMix = oldMix;
                ConcreteMixMechStruct.DefMixMech = oldMech;
                MtrlCalcSettings.Init(ExecEnvData.Instance);
                MtrlCalcMechSettings.Init(ExecEnvData.Instance);
                // A default-constructed structure takes its values from DefMix as reloaded from
                // the file.
                var fresh = new ConcreteMixStruct();
                Assert.Equal(ConcreteMixStruct.UsedType.UTKnown, fresh.UsedHeat);
                Assert.Equal(Hp.Wu, fresh.HeatParams.Wu);
                Assert.Equal(65, fresh.ListWaterBathDefs.Last().TargetTemp);
                Assert.Equal(ConcreteMixStruct.UsedType.UTNotUsed, ConcreteMixMechStruct.DefMixMech.UsedMech);
            }
            finally
            {
                ConcreteMixStruct.DefMix = oldMix;
                ConcreteMixMechStruct.DefMixMech = oldMech;
                ExecEnvData.Instance.PrivSetPath = oldPriv;
                foreach (string f in new[] { @"\Calc.dat", @"\CalcMech.dat" })
                    File.Delete(dir + f);
                Directory.Delete(dir, true);
            }
        }

        static readonly EmodulusParam Emp = new EmodulusParam(35, 0.3, 0.5, 3 / 24.0);
        static readonly AFuncParam A1f = new AFuncParam(1, 65, 2, 0.5, 3 / 24.0);
        static readonly AFuncParam A2f = new AFuncParam(5, 23, 3, 0.4, 3 / 24.0);
        static readonly double[] CreepAges = { 2, 4, 7, 14, 28 };
        /// <summary>
        /// Reading times in days after full load, from the moment of loading up to 30 days.
        /// </summary>
        static readonly double[] LoadDays = { 0, 0.001, 0.01, 0.1, 0.5, 1, 3, 10, 30 };

        // Creep test at each age: one loaded specimen with its unloaded twin at 20 degrees.
        static ConcreteMixMech CreepMix()
        {
            var str = new ConcreteMixMechStruct(Struct(true, true, true));
            // Strength reduction is switched off for the mechanical tests.
            str.UsedFccRed = ConcreteMixStruct.UsedType.UTNotUsed;
            str.ListCreepAgeDefs.Clear();
            // One creep age definition for each age in CreepAges replaces the defaults.
            foreach (double a in CreepAges) str.ListCreepAgeDefs.Add(new CreepAgeDef("", a, 1, 0, false));
            var mech = new ConcreteMixMech(str, "c");
            Creep c = mech.ACreep;
            foreach (CreepAge age in c.ListAges)
            {
                age.CastingTime = Cast;
                age.UseAveStorageTemp = true;
                age.UseAveTestingTemp = true;
                CreepLoadedSample ls = age.LoadedSampleList[0];
                DateTime tl = Cast.AddDays(age.TargetAge);
                // E, a1 and a2 are the known values at the specimen's age. The load gives a stress
                // of 20.
                double E = Emp.E(age.TargetAge), a1 = A1f.A(age.TargetAge), a2 = A2f.A(age.TargetAge), sigma = 20;
                // The compliance is zero before DeltaTime0d. After that it is 1000/E plus a1 per
                // decade of time, and from DeltaTime1d on a2 per decade. The two branches meet at
                // DeltaTime1d.
                Func<double, double> J = t => t < c.DeltaTime0d ? 0 : t <= c.DeltaTime1d
                    ? 1000 / E + a1 * Math.Log10(t / c.DeltaTime0d)
                    : 1000 / E + a1 * Math.Log10(c.DeltaTime1d / c.DeltaTime0d) + a2 * Math.Log10(t / c.DeltaTime1d);
                // A first import with three gauges, then the one gauge used.
                ls.SetNewRawList(LoadDays.Select(d => new DoubleValueRow(tl.AddDays(d), new double[3])).ToList());
                // Rows takes hours while J takes days, hence d * 24 and h / 24. The displacement
                // is measuring length times stress times compliance, divided by 1000.
                ls.SetNewRawList(Rows(tl, LoadDays.Select(d => d * 24), h => ls.MeasuringLength * sigma * J(h / 24) / 1000));
                ls.TimeFullLoad = tl;
                // The force is constant at stress times area from loading to 720 hours, which
                // covers the last reading at 30 days.
                ls.SetNewForceList(Rows(tl, new double[] { 0, 720 }, h => sigma * ls.CrossSectionArea));
                // The unloaded twin shows no movement, so the loaded readings are pure creep and
                // elastic strain.
                ls.Unloaded.SetNewRawList(Rows(tl, new double[] { 0, 720 }, h => 0));
            }
            return mech;
        }

        [Fact]
        public void CreepFitsRecoverEModulusAValuesAndAFunctions()
        {
            ConcreteMixMech mech = CreepMix();
            Creep c = mech.ACreep;
            // A copy of the mix keeps the specimens' readings.
            CreepLoadedSample ls = c.ListAges[0].LoadedSampleList[0], copy = new ConcreteMixMech(mech).ACreep.ListAges[0].LoadedSampleList[0];
            // The copied mix keeps all nine loaded readings and the unloaded twin's rows.
            Assert.Equal(LoadDays.Length, copy.RawMappedList.Count);
            Assert.Equal(ls.Unloaded.RawMappedList.Count, copy.Unloaded.RawMappedList.Count);
            var errs = new List<string>();
            Assert.True(c.CanAdapt(errs), string.Join("; ", errs));
            // The E-modulus search waits for the prepared creep data; an edit asks for it again.
            Assert.False(c.AEmod.CanSearch(errs));
            // The E-modulus fit refuses to search before PrepareForAdapt and accepts after it.
            c.PrepareForAdapt();
            Assert.True(c.AEmod.CanSearch(errs));
            Assert.Equal(CreepAges[1], c.ListAges[1].LoadedSampleList[0].Age, 6);
            // Preparation gives each specimen an age of 4 days and an E equal to the known E(4).
            Near(Emp.E(4), c.ListAges[1].LoadedSampleList[0].EModulus, 1e-6);

            Grid(c.AEmod.AParams, 4, 0.01);
            c.AEmod.Search(Worker(), Args());
            EmodulusParam ep = c.AEmod.GetEmodulusParam();
            Near(Emp.ERef, ep.ERef, 0.01);
            Near(Emp.Se, ep.Se, 0.03);

            // The A-values stay invalid after the E-modulus fit until their own search runs. That
            // search takes no worker.
            Assert.False(c.AValues.Valid(null));
            Assert.True(c.AValues.CanSearch(errs));
            c.AValues.Search();
            for (int i = 0; i < CreepAges.Length; i++)
            {
                AdaptAVAge av = c.AValues.ListAges[i];
                Near(A1f.A(CreepAges[i]), av.A1, 0.03);
                Near(A2f.A(CreepAges[i]), av.A2, 0.03);
            }

            foreach (AdaptAFunc af in new[] { c.AA1Func, c.AA2Func })
            {
                Assert.True(af.CanSearch(errs));
                Grid(af.AParams, 4, 0.001);
                af.Search(Worker(), Args());
                // The known function is chosen by reference, according to which fit is running.
                AFuncParam p = af.GetAFuncParam(), known = af == c.AA1Func ? A1f : A2f;
                foreach (double a in CreepAges) Near(known.A(a), p.A(a), 0.03);
            }
            // Relaxation spectra: stiffness at loading is E of that age, and it relaxes.
            Assert.True(c.ARelax.CanSearch(errs));
            c.ARelax.Search();
            RelaxData r = c.ARelax.Relax;
            double[] emu = new double[r.NumberOfMu], ex = new double[r.NumberOfMu];
            // Skip(1) leaves out the first age in the relaxation data.
            foreach (double age in r.Ages.Skip(1))
            {
                // At 1e-9 after loading the effective stiffness must be within 5% of E. At 10 it
                // must have relaxed below 90% of E.
                Near(ep.E(age), r.EEff(age, 1e-9, ref emu, ref ex), 0.05);
                Assert.True(r.EEff(age, 10, ref emu, ref ex) < 0.9 * ep.E(age));
            }
            // Logged or average storage temperature give one equivalent age, te0 (hours) included.
            CreepAge ca = c.ListAges[0];
            mech.AStructure.MaturityParams = new MatParam(6, 1, 4500, 0.4);
            double teAve = ca.GetTe(Cast.AddDays(2));
            ca.UseAveStorageTemp = false;
            // A logged constant 20 degrees over 120 hours replaces the average storage
            // temperature. Preparing again must give the same equivalent age to 9 decimals.
            ca.StorageTemp.SetNewRawList(Rows(Cast, new double[] { 0, 120 }, h => 20));
            ca.PrepareForAdapt();
            Assert.Equal(teAve, ca.GetTe(Cast.AddDays(2)), 9);
            // A new E-modulus fit invalidates the A-values and the A-functions resting on them.
            c.AEmod.InvalidateRes();
            // Clearing the E-modulus result also clears the A-values and the A-functions that rest
            // on them.
            Assert.False(c.AValues.Valid(null));
            Assert.False(c.AA1Func.Valid(null));
            ca.ImportDataChanged();
            // After new import data the E-modulus fit needs preparation again.
            Assert.False(c.AEmod.CanSearch(errs));
        }

        static void FillFreeMovement(FreeMovement fm, FreeMovementParam known)
        {
            fm.CastingTime = Cast;
            fm.StartTime = Cast.AddHours(10);
            foreach (FreeMovementSample smp in fm.AutogenDefSamples.Concat(fm.AutogenDefTempSamples))
            {
                bool heated = fm.AutogenDefTempSamples.Contains(smp);
                // The heated sample follows a half sine up to a 35-degree peak at 48 hours, where
                // sin(π/2) = 1. After that it decays towards 20 degrees with a 48-hour time
                // constant, and the curve is continuous at the peak.
                Func<double, double> T = h => !heated ? 20 : h <= 48 ? 20 + 15 * Math.Sin(Math.PI * h / 96) : 20 + 15 * Math.Exp(-(h - 48) / 48);
                var temps = new List<DoubleValueRow>();
                var disp = new List<DoubleValueRow>();
                double te = 0, te0 = 0, Tmax = 0;
                for (int h = 0; h <= 480; h += 2)
                {
                    // Equivalent age builds up over each 2-hour step at the mean of the step's end
                    // temperatures.
                    if (h > 0) te += Mat.Dte((T(h) + T(h - 2)) / 2, 2);
                    temps.Add(new DoubleValueRow(Cast.AddHours(h), new[] { T(h) }));
                    // Readings start at StartTime, 10 hours after casting. te0 and the temperature
                    // at 10 hours are the zero point for the strains.
                    if (h < 10) continue;
                    if (h == 10) te0 = te;
                    double dT = T(h) - T(10);
                    Tmax = Math.Max(Tmax, dT);
                    // Strain is the shrinkage since start plus AlfaH times the highest temperature
                    // rise so far, plus AlfaC times the fall below that peak. Heating is thus
                    // weighed by AlfaH and cooling by AlfaC.
                    double eps = known.EpsFi(te) - known.EpsFi(te0) + known.AlfaH * Tmax + known.AlfaC * (dT - Tmax);
                    disp.Add(new DoubleValueRow(Cast.AddHours(h), new[] { eps * smp.MeasuringLength }));
                }
                smp.Temperature.SetNewRawList(temps);
                smp.SetNewRawList(disp);
            }
        }

        // Free movement: an isothermal sample and one heated to a peak and cooled again.
        [Fact]
        public void FreeMovementFitRecoversShrinkageAndExpansion()
        {
            var known = new FreeMovementParam(4, 3, 0.8, -120, 10, 10);
            var mech = new ConcreteMixMech(new ConcreteMixMechStruct(Struct(true)), "f");
            FreeMovement fm = mech.AFreeMovement;
            var errs = new List<string>();
            // Before readings are imported the free-movement fit refuses to search and gives
            // reasons.
            Assert.False(fm.Adfm.CanSearch(errs));
            Assert.NotEmpty(errs);
            FillFreeMovement(fm, known);
            fm.ImportDataChanged();
            Assert.True(fm.CanAdapt(errs));
            fm.PrepareForAdapt();
            Assert.True(fm.Adfm.CanSearch(errs));
            // Two starts per parameter keep the six-parameter grid small.
            Grid(fm.Adfm.AParams, 2, 0.05);
            fm.Adfm.Search(Worker(), Args());
            FreeMovementParam p = fm.Adfm.GetFreeMovementParam();
            Near(known.TimeS1, p.TimeS1, 0.03);
            Near(known.EthaSH, p.EthaSH, 0.03);
            Near(known.EpsSU, p.EpsSU, 0.03);
            Near(known.AlfaH, p.AlfaH, 0.02);
        }

        // Restrained stress test: "measured" stress is simulated with a known alfa_ct on the mix's
        // own fitted creep and free movement.
        [Fact]
        public void StressFitRecoversAlfaCtFromSimulatedRestrainedTest()
        {
            // The creep and free-movement fits run first, because the stress simulation below
            // depends on them.
            ConcreteMixMech mech = CreepMix();
            Creep c = mech.ACreep;
            c.PrepareForAdapt();
            Grid(c.AEmod.AParams, 4, 0.01);
            c.AEmod.Search(Worker(), Args());
            c.AValues.Search();
            c.AA1Func.Search(Worker(), Args());
            c.AA2Func.Search(Worker(), Args());
            c.ARelax.Search();
            FreeMovement fm = mech.AFreeMovement;
            FillFreeMovement(fm, new FreeMovementParam(4, 3, 0.8, -120, 10, 10));
            fm.PrepareForAdapt();
            Grid(fm.Adfm.AParams, 2, 0.05);
            fm.Adfm.Search(Worker(), Args());

            StressSample smp = mech.AStress.Sample;
            AdaptStress ad = mech.AStress.AdStr;
            smp.CastingTime = Cast;
            // 85 readings, every 2 hours up to 168 hours.
            var hours = Enumerable.Range(0, 85).Select(i => 2.0 * i).ToList();
            // Temperature rises from 20 to 40 over 24 hours. It then falls 35 degrees over 96
            // hours to 5 at 120 hours, and Math.Max holds it at 5 after that.
            smp.Temperature.SetNewRawList(Rows(Cast, hours, h => h <= 24 ? 20 + 20 * h / 24 : Math.Max(5, 40 - 35 * (h - 24) / 96)));
            smp.UseFailureForceManual = true;
            smp.FailureForceManualTime = Cast.AddHours(168);
            // A manual failure force at 168 hours, which the test expects as the fit's StopTime.
            smp.FailureForceManual = 2.5 * smp.CrossSectionArea * 1000;
            // Zero force at first, so the sample can be prepared before the stress is simulated.
            smp.Force.SetNewRawList(Rows(Cast, hours, h => 0));
            var errs = new List<string>();
            Assert.True(smp.CanPrepare(errs));
            smp.PrepareForAdapt();
            StressSimulation sim = ad.GetStressSim();
            // Simulates with AlfaCT 0.7. This is the value the fit must recover.
            Assert.True(sim.ComputeStress(new StressParam(0.7, 0, 0, smp.Fct28d, 1), 0));
            Assert.True(sim.ResStress.Data.Max(p => p.Y) > 1, "the cooling must pull the specimen into tension");
            // The force rows are the simulated stress with the sign flipped and scaled by area *
            // 1000, the same scaling as the manual failure force.
            smp.Force.SetNewRawList(Rows(Cast, hours, h => -sim.ResStress[h] * smp.CrossSectionArea * 1000));
            smp.ImportDataChanged();
            // The sample is re-imported and prepared again, so the fit uses the force rows built
            // from the simulation.
            smp.PrepareForAdapt();
            Assert.Equal(168, ad.StopTime);
            Assert.True(ad.CanSearch(errs));
            Grid(ad.AParams, 4, 0.001);
            ad.Search(Worker(), Args());
            // The fitted AlfaCT must be within 2% of 0.7.
            Near(0.7, ad.GetStressParam().AlfaCT, 0.02);
        }

        // Control curve: the mix's young-concrete data go into 024's wall and its heat computation.
        [Fact]
        public void TempControlCurveComesFromHeatComputationOfWall()
        {
            var str = new ConcreteMixMechStruct(Struct(true, true, true));
            str.UsedFccRed = ConcreteMixStruct.UsedType.UTNotUsed;
            var mech = new ConcreteMixMech(str, "t");
            FreeMovementTempCtrlCurve tc = mech.AFreeMovement.TempCtrlCurve;
            // The wall computation covers 7 days.
            tc.TimeLengthd = 7;
            var errs = new List<string>();
            // The steps run in order: CanCompute, PreCompute, the computation itself, then
            // PostCompute. Each must succeed before the curve is valid.
            Assert.True(tc.CanCompute(errs));
            Assert.True(tc.PreCompute());
            Assert.True(tc.Problem.ComputeWithoutFeedback(), string.Join("; ", tc.Problem.Errors));
            Assert.True(tc.PostCompute());
            Assert.True(tc.IsValid);
            var d = tc.TempCtrlCurve.Data;
            // The first point equals the casting temperature to 0 decimals.
            Assert.Equal(tc.CastingTemp, d[0].Y, 0);
            Assert.True(d.Max(p => p.Y) > tc.CastingTemp + 5, "hydration heats the wall");
            Assert.True(d.Last().Y < d.Max(p => p.Y), "and it cools towards the air");
            // A new heat description makes the curve stale.
            mech.AHeat.HandleCMMEvent(new CMMEvent(CMMEvent.EventType.HeatChanged), null);
            Assert.False(tc.IsValid);
        }
    }
}
