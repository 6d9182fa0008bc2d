/*
 * Holds five parameters and turns them into a strength reduction, with an analytic derivative for
 * each parameter. GTemp and GTime are the same curve, exp(-(x/ref)^-kappa), one over temperature
 * and one over time. CalcDeltaRef integrates GTime against the heat model's DalfaDte over 28 days
 * and caches the result with its TimeD and KappaTime derivatives. FccRed and the DFccRed methods
 * divide a caller-supplied deltadrop by that cached DeltaRef, so CalcDeltaRef has to run after any
 * parameter change and before them. The enum fixes the order used in plain double vectors such as
 * FormatShort's.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Materials;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
	[CanonicalTarget("634AB7CB-379B-4B6C-9CAF-27173FFBB862", Scope.All)]
	public class FccRedParam
	{
		// Position of each parameter in the search vector.
		public enum ParIndex { DMaxDrop28d, TempD, KappaTemp, TimeD, KappaTime }

		// Beskrivning: Maximal Fc minskning i 28d.
		// Unit: -
		// Stdvalue: 0.2,
		public double DMaxDrop28d { get; private set; }

		// Beskrivning: Temperatur som ger maximal reduktionseffekt.
		// Unit: C
		// Stdvalue: 35,
		public double TempD { get; private set; }

		// Beskrivning: Kurvstorhet för temperatureffekten.
		// Unit: -
		// Stdvalue: 1,
		public double KappaTemp { get; private set; }

		// Beskrivning: Referenstid.
		// Unit: h
		// Stdvalue: 40,
		public double TimeD { get; private set; }

		// Beskrivning: Kurvstorhet för tidseffekten.
		// Unit: -
		// Stdvalue: 1,
		public double KappaTime { get; private set; }

		
		/// <summary>
		/// Set only by CalcDeltaRef: the 28-day weighted integral and its partial derivatives. They
		/// stay 0 until it runs.
		/// </summary>
		public double DeltaRef { get; private set; }
		public double DDeltaRefDTimeD { get; private set; }
		public double DDeltaRefDKappaTime { get; private set; }

		/// <summary>
		/// Leaves every parameter and DeltaRef at 0.
		/// </summary>
		protected FccRedParam(CanonicalTargetAttribute ct)
		{
		}

		public FccRedParam(double delta = 0.2, double tempd = 35,
			double kappatemp = 1.0,
			double timed = 40.0,
			double kappatime = 1.0)
		{
			DMaxDrop28d = delta;
			TempD = tempd;
			KappaTemp = kappatemp;
			TimeD = timed;
			KappaTime = kappatime;
		}

		/// <summary>
		/// Copies only the five parameters, so DeltaRef and its derivatives start at 0 and
		/// CalcDeltaRef must run on the copy.
		/// </summary>
		public FccRedParam(FccRedParam p)
		{
			DMaxDrop28d = p.DMaxDrop28d;
			TempD = p.TempD;
			KappaTemp = p.KappaTemp;
			TimeD = p.TimeD;
			KappaTime = p.KappaTime;
		}

		/// <summary>
		/// Leaves DeltaRef and its derivatives as they were, so they no longer match the new TimeD
		/// and KappaTime until CalcDeltaRef runs again.
		/// </summary>
		public void SetTo(FccRedParam p)
		{
			DMaxDrop28d = p.DMaxDrop28d;
			TempD = p.TempD;
			KappaTemp = p.KappaTemp;
			TimeD = p.TimeD;
			KappaTime = p.KappaTime;
		}

		public override string ToString()
		{
			return string.Format("DMaxDrop28d={0} " +
				"TempD={1} " +
				"KappaTemp={2} " +
				"TimeD={3} " +
				"KappaTime={4}",
			VariableHandler.DMaxDrop28d.FormatWithUnit(DMaxDrop28d),
			VariableHandler.TempD.FormatWithUnit(TempD),
			VariableHandler.KappaTemp.FormatWithUnit(KappaTemp),
			VariableHandler.TimeD.FormatWithUnit(TimeD),
			VariableHandler.KappaTime.FormatWithUnit(KappaTime));
		}

		/// <summary>
		/// x must hold at least five values in ParIndex order.
		/// </summary>
		public static string FormatShort(double[] x)
		{
			return string.Format("DMaxDrop28d={0} " +
				"TempD={1} " +
				"KappaTemp={2} " +
				"TimeD={3} " +
				"KappaTime={4}",
			VariableHandler.DMaxDrop28d.FormatWithUnit(x[0]),
			VariableHandler.TempD.FormatWithUnit(x[1]),
			VariableHandler.KappaTemp.FormatWithUnit(x[2]),
			VariableHandler.TimeD.FormatWithUnit(x[3]),
			VariableHandler.KappaTime.FormatWithUnit(x[4]));
		}

		public void GetStrings(List<string> ls)
		{
			ls.Add(string.Format("DMaxDrop28d={0}", VariableHandler.DMaxDrop28d.FormatWithUnit(DMaxDrop28d)));
			ls.Add(string.Format("TempD={0}", VariableHandler.TempD.FormatWithUnit(TempD)));
			ls.Add(string.Format("KappaTemp={0}", VariableHandler.KappaTemp.FormatWithUnit(KappaTemp)));
			ls.Add(string.Format("TimeD={0}", VariableHandler.TimeD.FormatWithUnit(TimeD)));
			ls.Add(string.Format("KappaTime={0}", VariableHandler.KappaTime.FormatWithUnit(KappaTime)));
		}

		public void GetMDT(MDTYoungConcrete2013 mdt)
		{
			mdt.DMaxDrop28 = DMaxDrop28d;
			mdt.TempD = TempD;
			mdt.KappaTemp = KappaTemp;
			mdt.TimeD = TimeD;
			mdt.KappaTime = KappaTime;
		}

		/// <summary>
		/// At T = TempD the value is exp(-1) ≈ 0.368 for any KappaTemp. With KappaTemp = 1 and
		/// TempD = 35, T = 70 gives exp(-0.5) ≈ 0.607. For positive KappaTemp it rises toward 1 as
		/// T grows and falls toward 0 as T nears 0.
		/// </summary>
		public double GTemp(double T)
		{
			return Math.Exp(-Math.Pow(T / TempD, -KappaTemp));
		}

		public double DGTempDTempD(double T)
		{
			// Chain rule on u = T/TempD: d(-u^-k)/du = k·u^(-k-1) and du/dTempD = -T/TempD², and
			// the product is multiplied by GTemp.
			return -GTemp(T) * KappaTemp * T * Math.Pow(T / TempD, -KappaTemp - 1) / (TempD * TempD);
		}

		public double DGTempDKappaTemp(double T)
		{
			// d(-u^-k)/dk = u^-k·ln u. The sign flips where T crosses TempD because ln u changes
			// sign there.
			return GTemp(T) * Math.Pow(T / TempD, -KappaTemp) * Math.Log(T / TempD);
		}

		public double GTime(double te)
		{
			return Math.Exp(-Math.Pow(te / TimeD, -KappaTime));
		}

		/// <summary>
		/// Same forms as the temperature derivatives, with te, TimeD and KappaTime in place of T,
		/// TempD and KappaTemp.
		/// </summary>
		public double DGTimeDTimeD(double te)
		{
			return -GTime(te) * KappaTime * te * Math.Pow(te / TimeD, -KappaTime - 1) / (TimeD * TimeD);
		}

		public double DGTimeDKappaTime(double te)
		{
			return GTime(te) * Math.Pow(te / TimeD, -KappaTime) * Math.Log(te / TimeD);
		}

		public void CalcDeltaRef(HeatParam HParams)
		{
			// Calc DeltaRef
			DeltaRef = 0.0;
			DDeltaRefDTimeD = 0.0;
			DDeltaRefDKappaTime = 0.0;
			// Midpoint rule with 1 h steps: 672 steps cover 0 to 28·24 h and sample at 0.5, 1.5,
			// …, 671.5 h, so GTime is never evaluated at te = 0.
			const double deltatime = 1.0;
			double time = 0.0;
			while (time < 28 * 24)
			{
				DeltaRef +=       GTime(time + 0.5 * deltatime) * HParams.DalfaDte(time + 0.5 * deltatime) * deltatime;
				// Each derivative is summed by the same rule, so it is the exact derivative of the
				// discrete DeltaRef.
				DDeltaRefDTimeD +=   DGTimeDTimeD(time + 0.5 * deltatime) * HParams.DalfaDte(time + 0.5 * deltatime) * deltatime;
				DDeltaRefDKappaTime +=    DGTimeDKappaTime(time + 0.5 * deltatime) * HParams.DalfaDte(time + 0.5 * deltatime) * deltatime;
				time += deltatime;
			}
		}

		public double FccRed(double deltadrop, FccParam fp)
		{
			// When deltadrop equals DeltaRef the reduction is DMaxDrop28d·Fcc28d, for example 0.2
			// × 40 = 8. Half of DeltaRef gives 4.
			return (deltadrop / DeltaRef) * DMaxDrop28d * fp.Fcc28d;
		}

		public double DFccRedDDMaxDrop28d(double deltadrop, FccParam fp)
		{
			return (deltadrop / DeltaRef) * fp.Fcc28d;
		}

		public double DFccRedDTempD(double ddeltadropdtempd, FccParam fp)
		{
			// DeltaRef depends only on the time parameters, so the TempD and KappaTemp derivatives
			// just scale the caller's derivative of deltadrop.
			return ddeltadropdtempd / DeltaRef * DMaxDrop28d * fp.Fcc28d;
		}

		public double DFccRedDKappaTemp(double ddeltadropdkappatemp, FccParam fp)
		{
			return ddeltadropdkappatemp / DeltaRef * DMaxDrop28d * fp.Fcc28d;
		}

		public double DFccRedDTimeD(double deltadrop, double ddeltadropdtimed, FccParam fp)
		{
			// Quotient rule, because both deltadrop and DeltaRef depend on TimeD. The KappaTime
			// derivative below works the same way.
			return (ddeltadropdtimed * DeltaRef - deltadrop * DDeltaRefDTimeD) / (DeltaRef * DeltaRef) * DMaxDrop28d * fp.Fcc28d;
		}

		public double DFccRedDKappaTime(double deltadrop, double ddeltadropdkappatime, FccParam fp)
		{
			return (ddeltadropdkappatime * DeltaRef - deltadrop * DDeltaRefDKappaTime) / (DeltaRef * DeltaRef) * DMaxDrop28d * fp.Fcc28d;
		}
	}
}
