/*
 * Holds a sorption matrix: the Kr breakpoints split both axes into cells, and M[j,i] gives a
 * density for adsorption cell j and desorption cell i. The water content for a sorption history is
 * the integral of M over rectangles set by the history's steps, scaled by MulFact. Derivatives
 * with respect to fi, vapour content and temperature are one-sided finite differences of that
 * integral. A lookup table from water content to Kr is built on first use.
 */
using TELVINO.ConTeSt.Misc;
using System;
using System.Linq;

namespace TELVINO.ConTeSt.HeatMoistComputation
{
	public class HMCSorpMatrix
	{
		const double dFi = 0.001;
		const double dT = 0.01;
		double MulFact { get; set; }
		double[] Kr;
		double[,] M;
		LinearFuncOfDouble KrOfWeInDesorp;
		public HMCSorpMatrix( double[] kr, double[,] m, double mulfact = 1.0)
		{
			Kr = kr;
			M = m;
			MulFact = mulfact;
		}
		public HMCSorpMatrix(HMCSorpMatrix sm )
		{
			Kr = (double[])sm.Kr.Clone();
			M = (double[,])sm.M.Clone();
			MulFact = sm.MulFact;
		}
		/// <summary>
		/// Blends two matrices and folds each one's MulFact into M, so the result uses MulFact 1;
		/// Kr and the matrix size come from sm1 only.
		/// </summary>
		public HMCSorpMatrix( double f1, HMCSorpMatrix sm1, double f2, HMCSorpMatrix sm2 )
		{
			MulFact = 1.0;
			Kr = (double[])sm1.Kr.Clone();
			int n = Kr.Length - 1;
			M = new double[n,n];
			for ( int i = 0; i < n; i++ ) {
				for ( int j = 0; j < n; j++ ) {
					M[i,j] = f1 * sm1.M[i,j] * sm1.MulFact + f2 * sm2.M[i,j] * sm2.MulFact;
				}
			}
		}
		/// <summary>
		/// Adds density times the overlap area of the rectangle with each cell. Example: Kr
		/// {0,1,2}, M[0,0]=3, krd 0.5 to 1, kra 0 to 1 gives 3*0.5*1=1.5.
		/// </summary>
		public double Integrate( double krd1, double krd2, double kra1, double kra2 )
		{
			double res = 0;
			int n = Kr.Length;
			for ( int i = 0; i < n - 1; i++ ) {
				for ( int j = 0; j < n - 1; j++ ) {
					if ( M[j,i] <= 0 || krd1 >= Kr[i+1] || krd2 <= Kr[i] || kra1 >= Kr[j+1] || kra2 <= Kr[j])
						continue;
					double fd1 = Math.Max(krd1,Kr[i]);
					double fd2 = Math.Min(krd2,Kr[i+1]);
					double fa1 = Math.Max(kra1,Kr[j]);
					double fa2 = Math.Min(kra2,Kr[j+1]);
					res += M[j,i] * (fd2-fd1) * (fa2-fa1);
				}
			}
			return res;
		}
		public double WeMax {
			get {
				return MulFact * Integrate(Kr[0], Kr.Last(), Kr[0], Kr.Last());
			}
		}
		public double WeOfHist( HMCSorpHistory hist )
		{
			// Starts from the full integral; the first step removes the region below its Kr,
			// desorption steps remove further strips and adsorption steps add them back.
			double res = Integrate(Kr[0],Kr.Last(),Kr[0],Kr.Last());
			for ( int i = 0; i < hist.Steps.Count; i++ ) {
				if ( i == 0) {
					res -= Integrate(Kr[0], hist.Steps[i].Kr, Kr[0],Kr.Last());
					continue;
				}
				if ( hist.Steps[i].Des)
					res -= Integrate(Kr[0], hist.Steps[i].Kr, hist.Steps[i-1].Kr, Kr.Last());
				else
					res += Integrate(Kr[0], hist.Steps[i-1].Kr, hist.Steps[i].Kr, Kr.Last());
			}

			return MulFact * res;
		}

		public (double DWeDT, double DWeDTInt) TranspOfHist( HMCSorpHistory hist )
		{
			double seldk = hist.CurV / NonIsoThermal.Vs(hist.CurTemp);
			// The ratio is capped at 1 so its log is never positive.
			if ( seldk > 1)
				seldk= 1;
			double DWeDT = (WeOfHist(hist) / NonIsoThermal.Visc(hist.CurTemp)) / hist.CurV * NonIsoThermal.TKelvin(hist.CurTemp);
			double DWeIntDT = (WeOfHist(hist) / NonIsoThermal.Visc(hist.CurTemp)) * (Math.Log(seldk) - (NonIsoThermal.TKelvin(hist.CurTemp) / NonIsoThermal.Vs(hist.CurTemp)) * NonIsoThermal.dVsdT(hist.CurTemp));
			return (DWeDT,DWeIntDT);
		}
		public double DWeDFi ( HMCSorpHistory hist )
		{
			HMCSorpHistory hcalc = new HMCSorpHistory(hist);
			// The difference is taken in the direction of the current process, desorption or
			// adsorption.
			if ( hist.IsDes ) {
				hcalc.MoveToFiT(hist.CurFi - dFi, hist.CurTemp);
				return - ( WeOfHist(hcalc) - WeOfHist(hist) ) / dFi;
			}
			hcalc.MoveToFiT(hist.CurFi + dFi, hist.CurTemp);
			return ( WeOfHist(hcalc) - WeOfHist(hist) ) / dFi;
		}

		public double DWeDV ( HMCSorpHistory hist )
		{
			return DWeDFi(hist) / NonIsoThermal.Vs(hist.CurTemp);
		}
		public double DWeDT ( HMCSorpHistory hist )
		{
			HMCSorpHistory hcalc = new HMCSorpHistory(hist);
			if ( hist.IsDes ) {
				// Vapour content is held fixed while the temperature is shifted, so fi changes
				// through Vs.
				hcalc.MoveToFiT(hist.CurV / NonIsoThermal.Vs(hist.CurTemp+dT), hist.CurTemp + dT);
				return ( WeOfHist(hcalc) - WeOfHist(hist) ) / dT;
			}
			hcalc.MoveToFiT(hist.CurV / NonIsoThermal.Vs(hist.CurTemp-dT), hist.CurTemp - dT);
			return -( WeOfHist(hcalc) - WeOfHist(hist) ) / dT;
		}
		/// <summary>
		/// Tabulates water content at each Kr breakpoint from a fresh history moved there, then
		/// sorts the table before lookups.
		/// </summary>
		void SetupForKrOfWe()
		{
			KrOfWeInDesorp = new LinearFuncOfDouble(true);
			HMCSorpHistory h = new HMCSorpHistory();
			for ( int i = 0; i < Kr.Length; i++ ) {
				h.MoveToKr(Kr[i]);
				KrOfWeInDesorp.AddChange(WeOfHist(h), Kr[i]);
			}
			KrOfWeInDesorp.Sort();
		}

		public double GetFiOfWeTInDesorp ( double we, double TCelcius )
		{
			// Built once on first call and then reused.
			if ( KrOfWeInDesorp == null )
				SetupForKrOfWe();
			double krd = KrOfWeInDesorp[we];
			return NonIsoThermal.FiOfKrT(krd, TCelcius);
		}
	}
}
