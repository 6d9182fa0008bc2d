/*
 * Static relations between relative humidity fi, temperature in Celsius and Kr, plus saturation
 * vapour pressure and content, their temperature derivatives, and viscosity. KrOfFiT and FiOfKrT
 * are inverses of the same expression, with Kr capped at the value for fi 0.11 at 20.
 */
using System;
using System.Linq;

namespace TELVINO.ConTeSt.HeatMoistComputation
{
	public class NonIsoThermal
	{
		/// <summary>
		/// Cap for Kr; KrOfFiT returns it for fi below 0.01 and never returns anything larger.
		/// </summary>
		private static double MaxKr = KrOfFiTNoCheck(0.11, 20);
		public static double TKelvin( double TCelcius )
		{
			return TCelcius + 273.15;
		}
		public static double TCelcius ( double TKelvin )
		{
			return TKelvin - 273.15;
		}
		protected static double KrOfFiTNoCheck( double fi, double TCelcius )
		{
			const double a = 0.0738;
			const double bd = 460;
			double T = 1 - 0.0024 * TCelcius;
			double res = -Math.Log(fi) * bd * TKelvin(TCelcius) / 2 / (a * T);
			return res;
		}
		public static double KrOfFiT ( double fi, double TCelcius )
		{
			if (fi < 0.01) return MaxKr;
			double res = KrOfFiTNoCheck(fi, TCelcius);
			return Math.Min(MaxKr, res);
		}
		public static double FiOfKrT ( double kr, double TCelcius )
		{
			const double a = 0.0738;
			const double bd = 460;
			double T = 1 - 0.0024 * TCelcius;
			// Solves KrOfFiTNoCheck for fi, so FiOfKrT(KrOfFiTNoCheck(fi, T), T) returns fi.
			double res = Math.Exp( -kr / bd / TKelvin(TCelcius) * 2 * (a * T) );
			return res;
		}
		public static double Ps( double TCelcius )
		{
			return Math.Exp(23.5771 - 4042.9 / (TKelvin(TCelcius) - 37.58));
		}
		public static double dPsdT( double TCelcius )
		{
			return Ps(TCelcius) * 4042.9 / (TKelvin(TCelcius)-37.58) / (TKelvin(TCelcius)-37.58);
		}
		public static double Vs (double TCelcius )
		{
			return Ps(TCelcius) / 461.4964 / TKelvin(TCelcius);
		}
		public static double dVsdT ( double TCelcius )
		{
			// Derivative of Ps/(461.4964*TK) with respect to temperature, using the quotient rule.
			return (dPsdT(TCelcius)  * TKelvin(TCelcius) - Ps(TCelcius)) / 461.4964 / TKelvin(TCelcius) / TKelvin(TCelcius);
		}
		public static double Visc ( double TCelcius )
		{
			return 2.414e-5 * Math.Pow(10,247.8/(TKelvin(TCelcius)-140));
		}
		public static double FiOfVT ( double v, double TCelcius )
		{
			return v / Vs(TCelcius);
		}
		public static double[] FiOfVT ( double[] v, double[] TCelcius, double count )
		{
			double[] res = new double[v.Length];
			// Only the first count entries are filled; the rest of the array stays 0.
			for ( int i = 0; i < count; i++ )
				res[i] = FiOfVT(v[i], TCelcius[i]);
			return res;
		}
		public static double VOfFiT( double fi, double TCelcius )
		{
			return fi * Vs(TCelcius);
		}
    }
}
