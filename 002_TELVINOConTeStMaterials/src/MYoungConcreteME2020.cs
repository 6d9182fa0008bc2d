/*
 * Holds one young-concrete material: lab data (density, heat capacity, a heat-conductivity
 * function), classification (binder, strength, consistence and exposure class, Dmax, CO2
 * equivalent), a long list of numeric model coefficients, and sorption and transport matrix
 * tables. Scalar setters write only while CanChange is true and otherwise throw
 * ChangingWriteProtectedException. Constructors either fill fixed defaults or unpack a positional
 * parameter array, and SetTo rebuilds the contents from another instance for the copy constructor
 * and GetClone. HasSameParameters compares every stored value. The report overrides write
 * classification rows and key values, optionally beside an edited version, and Fcc28d is derived
 * from factFcc and Fcc28DFactor.
 */
namespace TELVINO.ConTeSt.Materials {
	using System;
	using System.Collections.Generic;

	using TELVINO.ConTeSt.Misc;
	using TELVINO.ConTeSt.MiscNoSer;
	using TELVINO.ConTeSt.Serialization;

	[CanonicalTarget("5114FE34-B1D3-4C29-9CEC-45034F255AC1")]
	public class MYoungConcreteME2020 : MAbsYoungConcrete {

		#region private variables

		// general (what you get from the laboratory)
		private double density;
		private double heatCapacitivity;
		/// <summary>
		/// Set only by constructors and SetTo; the HeatConductivity property hands out this object
		/// itself, so callers change its points rather than replace it.
		/// </summary>
		private LinearFuncOfDouble heatConductivity;
		// ME-vida
		private MBinderClass binderClass;
		private MStrengthClass strengthClass;
		private double vct;
		private MConsistenceClass conClass;
		/// <summary>
		/// Built from Vct in each default-filling constructor, so it must be created after Vct is
		/// assigned; SetTo rebuilds it through the MExpClassComb constructor that takes m's value.
		/// </summary>
		private MExpClassComb expClass;
		/// <summary>
		/// Reports leave Dmax out when it is 0 or negative.
		/// </summary>
		private int dmax;
		/// <summary>
		/// co2Equ is compared and copied whatever hasCO2Equ holds, but reports print it only when
		/// hasCO2Equ is true.
		/// </summary>
		private double co2Equ;
		private bool hasCO2Equ;

		//general
		private double cemCont;
		//fixed
		//of cement
		private double thetaRef;
		private double kappa3;
		//of water
		private double factAdj;
		private double factSat;
		private double kappaSat;
		private double krnc;
		private double factSpeed;
		private double kappaSpeed;
		//of hydration
		//tau
		private double factStart;
		private double tauStart;
		//alfamax
		private double alfaMax;
		//Wn
		private double wnMax;
		//q
		private double qMax;
		private double kappaQ;
		//fixed
		private double factFcc;
		private double kappaFcc;

		//q - HAS NO_FUNCTION
		private double qnMax;
		/// <summary>
		/// The qn group (qnMax, kappaQn, factFccn, kappaFccn) starts at 0, 1, 0 and 1 in the
		/// default-filling constructors; the parameter constructor takes it from p[16] to p[19].
		/// </summary>
		private double kappaQn;
		//fixed
		private double factFccn;
		private double kappaFccn;
		//
		//end fixed
		//
		private double epsilon;
		/// <summary>
		/// Both factors scale factFcc and factFccn to and from Fcc28d; a zero fcc28DFactorn makes
		/// the Fcc28d setter leave factFccn at 0.
		/// </summary>
		private double fcc28DFactor;
		private double fcc28DFactorn;

		/// <summary>
		/// Filled from p[22] by the parameter constructor; the other constructors leave it 0.
		/// </summary>
		private double timeStopAlfa;

		/// <summary>
		/// Returned by SupportHeat and SupportHum; the named constructor takes both from its
		/// caller, while the parameterless and parameter-array constructors set both true.
		/// </summary>
		private bool supportHeat;
		private bool supportHum;
		#endregion private variables

		/// <summary>
		/// Always true for this type; the Fcc28d setter below turns one edited strength value back
		/// into factFcc and factFccn.
		/// </summary>
		public override bool SupportFcc28dCemContEasyEdit => true;

		#region public properties
		/// <summary>
		/// Like every explicit setter in this region, writes only while CanChange is true and
		/// otherwise throws ChangingWriteProtectedException; the four array and list
		/// auto-properties further down have no such check.
		/// </summary>
		public double Density {
			set {
				if (CanChange) {
					density = value;
				} else {
					throw new TELVINO.ConTeSt.MiscNoSer.ChangingWriteProtectedException();
				}
			}
			get {
				return density;
			}
		}

		public double HeatCapacitivity {
			set {
				if (CanChange) {
					heatCapacitivity = value;
				} else {
					throw new TELVINO.ConTeSt.MiscNoSer.ChangingWriteProtectedException();
				}
			}
			get {
				return heatCapacitivity;
			}
		}

		public LinearFuncOfDouble HeatConductivity => heatConductivity;

		public override MBinderClass Binder {
			set {
				if (CanChange) {
					binderClass = value;
				} else {
					throw new TELVINO.ConTeSt.MiscNoSer.ChangingWriteProtectedException();
				}
			}
			get {
				return binderClass;
			}
		}

		public override MStrengthClass StrengthClass {
			set {
				if (CanChange) {
					strengthClass = value;
				} else {
					throw new TELVINO.ConTeSt.MiscNoSer.ChangingWriteProtectedException();
				}
			}
			get {
				return strengthClass;
			}
		}

		public override double Vct {
			set {
				if (CanChange) {
					vct = value;
				} else {
					throw new TELVINO.ConTeSt.MiscNoSer.ChangingWriteProtectedException();
				}
			}
			get {
				return vct;
			}
		}

		public override MConsistenceClass ConClass {
			set {
				if (CanChange) {
					conClass = value;
				} else {
					throw new TELVINO.ConTeSt.MiscNoSer.ChangingWriteProtectedException();
				}
			}
			get {
				return conClass;
			}
		}

		public override MExpClassComb ExpClass {
			set {
				if (CanChange) {
					expClass = value;
				} else {
					throw new TELVINO.ConTeSt.MiscNoSer.ChangingWriteProtectedException();
				}
			}
			get {
				return expClass;
			}
		}

		//Dmax
		public override int Dmax {
			set {
				if (CanChange) {
					dmax = value;
				} else {
					throw new TELVINO.ConTeSt.MiscNoSer.ChangingWriteProtectedException();
				}
			}
			get {
				return dmax;
			}
		}

		//co2Equ
		public override double CO2Equ {
			set {
				if (CanChange) {
					co2Equ = value;
				} else {
					throw new TELVINO.ConTeSt.MiscNoSer.ChangingWriteProtectedException();
				}
			}
			get {
				return co2Equ;
			}
		}

		//hasCO2Equ
		public override bool HasCO2Equ {
			set {
				if (CanChange) {
					hasCO2Equ = value;
				} else {
					throw new TELVINO.ConTeSt.MiscNoSer.ChangingWriteProtectedException();
				}
			}
			get => hasCO2Equ;
		}

		/// <summary>
		/// The parameter constructor writes cemCont directly, and every report description prints
		/// it.
		/// </summary>
		public override double CemCont {
			set {
				if (CanChange) {
					cemCont = value;
				} else {
					throw new TELVINO.ConTeSt.MiscNoSer.ChangingWriteProtectedException();
				}
			}
			get {
				return cemCont;
			}
		}

		//cement
		//fixed
		public double ThetaRef {
			set {
				if (CanChange) {
					thetaRef = value;
				} else {
					throw new TELVINO.ConTeSt.MiscNoSer.ChangingWriteProtectedException();
				}
			}
			get {
				return thetaRef;
			}
		}

		public double Kappa3 {
			set {
				if (CanChange) {
					kappa3 = value;
				} else {
					throw new TELVINO.ConTeSt.MiscNoSer.ChangingWriteProtectedException();
				}
			}
			get {
				return kappa3;
			}
		}

		//water
		//fixed
		//  factor that binds ww to initial sorption for vct2e=0.36 
		//	except when factAdj table has factors
		public double FactAdj {
			set {
				if (CanChange) {
					factAdj = value;
				} else {
					throw new TELVINO.ConTeSt.MiscNoSer.ChangingWriteProtectedException();
				}
			}
			get {
				return factAdj;
			}
		}


		//fixed
		//  0 < factSat < 1, 0.4 seems to calibrate well to RH 30-40 % (peek difference)
		public double FactSat {
			set {
				if (CanChange) {
					factSat = value;
				} else {
					throw new TELVINO.ConTeSt.MiscNoSer.ChangingWriteProtectedException();
				}
			}
			get {
				return factSat;
			}
		}

		// fixed
		//   kappaSat = (sqr(pa)/RRC) 
		//   = RRMC*1e12 where RRMC = 1e-18 (kg/Pa/s/m) in good concrete and
		//   1e-16 in very poor concrete and 61 years to 90% saturation
		//   kappaSat = 1 gives a time to become half saturated in an open surface
		//   at about a month and a half.
		public double KappaSat {
			set {
				if (CanChange) {
					kappaSat = value;
				} else {
					throw new TELVINO.ConTeSt.MiscNoSer.ChangingWriteProtectedException();
				}
			}
			get {
				return kappaSat;
			}
		}

		//fixed
		//  dry material (no cement)
		public double Krnc {
			set {
				if (CanChange) {
					krnc = value;
				} else {
					throw new TELVINO.ConTeSt.MiscNoSer.ChangingWriteProtectedException();
				}
			}
			get {
				return krnc;
			}
		}

		//fixed
		//  speed of absorbing nonevaporable water
		public double FactSpeed {
			set {
				if (CanChange) {
					factSpeed = value;
				} else {
					throw new TELVINO.ConTeSt.MiscNoSer.ChangingWriteProtectedException();
				}
			}
			get {
				return factSpeed;
			}
		}

		//fixed
		//  kappaSpeed = (pa/RRC)^2
		//  = RRMC*1e12 where RRMC = 1e-17 in good concrete
		//	kappaSpeed*F_ac/RR(T) is the dhyd/dtau when free water is lacking
		//  much larger values are probably needed at dry condition, but hydration is 
		//  then usually very slow anyway so this is probably unimportant
		public double KappaSpeed {
			set {
				if (CanChange) {
					kappaSpeed = value;
				} else {
					throw new TELVINO.ConTeSt.MiscNoSer.ChangingWriteProtectedException();
				}
			}
			get {
				return kappaSpeed;
			}
		}

		//fixed:
		//Factor to calculate start time for hydration
		public double FactStart {
			set {
				if (CanChange) {
					factStart = value;
				} else {
					throw new TELVINO.ConTeSt.MiscNoSer.ChangingWriteProtectedException();
				}
			}
			get {
				return factStart;
			}
		}

		//fixed:
		//Start time (where hydration stops)
		public double TauStart {
			set {
				if (CanChange) {
					tauStart = value;
				} else {
					throw new TELVINO.ConTeSt.MiscNoSer.ChangingWriteProtectedException();
				}
			}
			get {
				return tauStart;
			}
		}

		//alfaMax
		//fixed
		public double AlfaMax {
			set {
				if (CanChange) {
					alfaMax = value;
				} else {
					throw new TELVINO.ConTeSt.MiscNoSer.ChangingWriteProtectedException();
				}
			}
			get {
				return alfaMax;
			}
		}

		//wnMax
		//fixed
		public double WnMax {
			set {
				if (CanChange) {
					wnMax = value;
				} else {
					throw new TELVINO.ConTeSt.MiscNoSer.ChangingWriteProtectedException();
				}
			}
			get {
				return wnMax;
			}
		}

		//qMax
		//fixed
		public double QMax {
			set {
				if (CanChange) {
					qMax = value;
				} else {
					throw new TELVINO.ConTeSt.MiscNoSer.ChangingWriteProtectedException();
				}
			}
			get {
				return qMax;
			}
		}

		//fixed
		//Factor to calculate activation of start fcc
		public double KappaQ {
			set {
				if (CanChange) {
					kappaQ = value;
				} else {
					throw new TELVINO.ConTeSt.MiscNoSer.ChangingWriteProtectedException();
				}
			}
			get {
				return kappaQ;
			}
		}

		//fixed
		public double FactFcc {
			set {
				if (CanChange) {
					factFcc = value;
				} else {
					throw new TELVINO.ConTeSt.MiscNoSer.ChangingWriteProtectedException();
				}
			}
			get {
				return factFcc;
			}
		}

		//fixed

		// Factor to calculate activation of fcc
		public double KappaFcc {
			set {
				if (CanChange) {
					kappaFcc = value;
				} else {
					throw new TELVINO.ConTeSt.MiscNoSer.ChangingWriteProtectedException();
				}
			}
			get {
				return kappaFcc;
			}
		}

		//qnMax
		//fixed
		public double QnMax {
			set {
				if (CanChange) {
					qnMax = value;
				} else {
					throw new TELVINO.ConTeSt.MiscNoSer.ChangingWriteProtectedException();
				}
			}
			get {
				return qnMax;
			}
		}

		//fixed
		//Factor to calculate start fcc
		public double KappaQn {
			set {
				if (CanChange) {
					kappaQn = value;
				} else {
					throw new TELVINO.ConTeSt.MiscNoSer.ChangingWriteProtectedException();
				}
			}
			get {
				return kappaQn;
			}
		}

		//fixed
		// Factor to calculate fcc
		public double FactFccn {
			set {
				if (CanChange) {
					factFccn = value;
				} else {
					throw new TELVINO.ConTeSt.MiscNoSer.ChangingWriteProtectedException();
				}
			}
			get {
				return factFccn;
			}
		}

		//fixed
		// factor to calculate fcc
		public double KappaFccn {
			set {
				if (CanChange) {
					kappaFccn = value;
				} else {
					throw new TELVINO.ConTeSt.MiscNoSer.ChangingWriteProtectedException();
				}
			}
			get {
				return kappaFccn;
			}
		}

		//fixed
		//adiabatic temp. rise = epsilon*f(cemtyp)*cemcont
		//function in heat calculation
		public double Epsilon {
			set {
				if (CanChange) {
					epsilon = value;
				} else {
					throw new TELVINO.ConTeSt.MiscNoSer.ChangingWriteProtectedException();
				}
			}
			get {
				return epsilon;
			}
		}

		public double Fcc28DFactor {
			set {
				if (CanChange) {
					fcc28DFactor = value;
				} else {
					throw new TELVINO.ConTeSt.MiscNoSer.ChangingWriteProtectedException();
				}
			}
			get {
				return fcc28DFactor;
			}
		}

		public double Fcc28DFactorn {
			set {
				if (CanChange) {
					fcc28DFactorn = value;
				} else {
					throw new TELVINO.ConTeSt.MiscNoSer.ChangingWriteProtectedException();
				}
			}
			get {
				return fcc28DFactorn;
			}
		}

		/// <summary>
		/// Derived, not stored: with the default Fcc28DFactor 1, factFcc 36 reads back as 36;
		/// factFccn plays no part in the value read.
		/// </summary>
		public override double Fcc28d {
			get => factFcc * Fcc28DFactor;
			set {
				if (CanChange) {
					// Setting Fcc28d back-computes both strength factors from the one target
					// value, so 50 with Fcc28DFactor 1.25 stores factFcc 40. A zero Fcc28DFactor
					// gives an infinite or NaN factor instead of throwing.
					factFcc = value / Fcc28DFactor;
					// The parameterless and named constructors leave Fcc28DFactorn 0, which keeps
					// the qn branch off: factFccn then stays 0.
					factFccn = Fcc28DFactorn == 0 ? 0 : value / Fcc28DFactorn;
				} else {
					throw new TELVINO.ConTeSt.MiscNoSer.ChangingWriteProtectedException();
				}
			}
		}

		public double TimeStopAlfa {
			get => timeStopAlfa;
			set {
				if (CanChange) {
					timeStopAlfa = value;
				} else {
					throw new TELVINO.ConTeSt.MiscNoSer.ChangingWriteProtectedException();
				}
			}
		}

		/// <summary>
		/// SetTo clones this array and HasSameParameters compares it element by element, so its
		/// length and order matter.
		/// </summary>
		public double[] CurvatureBaseSorption { get; set; }
		/// <summary>
		/// SetTo builds a new METimeBasedMatrix from each entry, and HasSameParameters compares
		/// entries with Equals in list order.
		/// </summary>
		public List<METimeBasedMatrix> SorptionData { get; set; }

		/// <summary>
		/// Handled like CurvatureBaseSorption: cloned by SetTo and compared element by element.
		/// </summary>
		public double[] CurvatureBaseTransport { get; set; }
		public List<METimeBasedMatrix> TransportData { get; set; }

		/// <summary>
		/// Only this class assigns it; SetTo replaces it with a new LinearFuncOfDouble built from
		/// m's.
		/// </summary>
		public LinearFuncOfDouble WnFactFunc { get; private set; }

		#endregion public properties

		//serialization only
		protected MYoungConcreteME2020(CanonicalTargetAttribute ct) : base(ct) {
			// Sets only WnFactFunc, with a single change at 10 with value 1, and the qn
			// coefficients; the conductivity function, classes and tables are not created, so
			// those fields keep their default values here.
			WnFactFunc = new LinearFuncOfDouble(this);
			WnFactFunc.AddChange(10, 1);
			//
			qnMax = 0;
			KappaQn = 1;
			factFccn = 0;
			KappaFccn = 1;
		}

		/// <summary>
		/// Builds a default material with binder CEM II/A-V, C 45/55, S3, Dmax 16, Vct 0.38,
		/// density 2350 and heat capacity 1000; the cement, water and hydration coefficients stay 0
		/// and Fcc28DFactor is 1, so Fcc28d reads 0 until factFcc or Fcc28d is set.
		/// </summary>
		public MYoungConcreteME2020() : base("", "") {
			supportHeat = true;
			supportHum = true;
			// Must exist before HeatConductivity.Data.Clear below, which would otherwise hit a
			// null reference.
			heatConductivity = new LinearFuncOfDouble(this);
			WnFactFunc = new LinearFuncOfDouble(this);
			WnFactFunc.AddChange(10, 1);
			//
			qnMax = 0;
			KappaQn = 1;
			factFccn = 0;
			KappaFccn = 1;

			// Property setters such as Dmax and Density run during construction, so CanChange must
			// be true right after the base constructor or construction throws.
			binderClass = new MBinderClass(MCementClassCol.Get("CEM II/A-V"));
			strengthClass = MStrengthClassCol.Get("C 45/55");
			conClass = MConsistenceClassCol.Get("S3");
			Dmax = 16;
			Vct = 0.38;
			// Reads Vct, so it must follow the Vct assignment; placed earlier it would be built
			// from 0.
			expClass = new MExpClassComb(Vct);
			Density = 2350; //kg/m3
			HeatCapacitivity = 1000; //j/K/kg
			// Clearing first leaves exactly these four points: 2.1 from 0 to 100, falling to 1.7
			// at 124 and staying 1.7 up to 10000.
			HeatConductivity.Data.Clear();
			HeatConductivity.AddChange(0, 2.1);
			HeatConductivity.AddChange(100, 2.1);
			HeatConductivity.AddChange(100 + 24, 1.7);
			HeatConductivity.AddChange(10000, 1.7);
			// in BBK 94 chapter II there is a statement that the conductivity is
			// n650 = 1.70*(0.36/(vct+0.12*wf*pozzuolana))**1.07*
			// (23/cc28d)**0.22 W/(m K)
			Fcc28DFactor = 1;
			// Both default tables hold three curvature points and a single diagonal matrix, 1e-15
			// for sorption and 1e-28 for transport; a different count or order makes
			// HasSameParameters see a different material.
			CurvatureBaseSorption = new double[] { 0.0, 10.0, 100.0 };
			SorptionData = new List<METimeBasedMatrix>();
			SorptionData.Add(new METimeBasedMatrix((double)0.0, new double[2, 2] {
				{1e-15, 0.0 },
				{0.0, 1e-15 } }, (double)1.0)
			);

			CurvatureBaseTransport = new double[] { 0.0, 10.0, 100.0 };
			TransportData = new List<METimeBasedMatrix>();
			TransportData.Add(new METimeBasedMatrix((double)0.0, new double[2, 2] {
				{1e-28, 0.0 },
				{0.0, 1e-28 } }, (double)1.0)
			);

			WnFactFunc = new LinearFuncOfDouble(new double[1], new double[] { 1.0 }, true);
		}

		/// <summary>
		/// Same defaults as the parameterless constructor, but the name, the description and the
		/// heat and humidity support flags come from the caller; with both flags false the heat and
		/// moisture data are still built.
		/// </summary>
		public MYoungConcreteME2020(string name, string descr, bool supheat = true, bool suphum = true) : base(name, descr) {
			supportHeat = supheat;
			supportHum = suphum;
			heatConductivity = new LinearFuncOfDouble(this);
			WnFactFunc = new LinearFuncOfDouble(this);
			WnFactFunc.AddChange(10, 1);
			//
			qnMax = 0;
			KappaQn = 1;
			factFccn = 0;
			KappaFccn = 1;

			binderClass = new MBinderClass(MCementClassCol.Get("CEM II/A-V"));
			strengthClass = MStrengthClassCol.Get("C 45/55");
			conClass = MConsistenceClassCol.Get("S3");
			Dmax = 16;
			Vct = 0.38;
			expClass = new MExpClassComb(Vct);
			Density = 2350; //kg/m3
			HeatCapacitivity = 1000; //j/K/kg
			HeatConductivity.Data.Clear();
			HeatConductivity.AddChange(0, 2.1);
			HeatConductivity.AddChange(100, 2.1);
			HeatConductivity.AddChange(100 + 24, 1.7);
			HeatConductivity.AddChange(10000, 1.7);
			// in BBK 94 chapter II there is a statement that the conductivity is
			// n650 = 1.70*(0.36/(vct+0.12*wf*pozzuolana))**1.07*
			// (23/cc28d)**0.22 W/(m K)
			Fcc28DFactor = 1;
			CurvatureBaseSorption = new double[] { 0.0, 10.0, 100.0 };
			SorptionData = new List<METimeBasedMatrix>();
			SorptionData.Add(new METimeBasedMatrix((double)0.0, new double[2, 2] {
				{1e-15, 0.0 },
				{0.0, 1e-15 } }, (double)1.0)
			);

			CurvatureBaseTransport = new double[] { 0.0, 10.0, 100.0 };
			TransportData = new List<METimeBasedMatrix>();
			TransportData.Add(new METimeBasedMatrix((double)0.0, new double[2, 2] {
				{1e-28, 0.0 },
				{0.0, 1e-28 } }, (double)1.0)
			);
			WnFactFunc = new LinearFuncOfDouble(new double[1], new double[] { 1.0 }, true);
		}

		/// <summary>
		/// Unpacks a positional coefficient array p that needs at least 23 entries (indices 0 to
		/// 22), or an IndexOutOfRangeException follows; heatcond, the curvature arrays, the matrix
		/// lists and wnfactfunc are stored as given, so the caller must not reuse them for another
		/// material.
		/// </summary>
		public MYoungConcreteME2020(string name, string descr,
			LinearFuncOfDouble heatcond,
			double density, double heatcap,
			double cemcont, double vct, double[] p,
			double[] sorpkr, List<METimeBasedMatrix> sorplist,
			double[] transpkr, List<METimeBasedMatrix> transplist,
			LinearFuncOfDouble wnfactfunc) : base(name, descr) {

			supportHeat = true;
			supportHum = true;

			heatConductivity = heatcond;
			binderClass = new MBinderClass(MCementClassCol.Get("CEM II/A-V"));
			strengthClass = MStrengthClassCol.Get("C 45/55");
			conClass = MConsistenceClassCol.Get("S3");
			Dmax = 16;
			Vct = vct;
			expClass = new MExpClassComb(Vct);
			Density = density;
			heatCapacitivity = heatcap;
			cemCont = cemcont;
			// cement
			thetaRef = p[0];
			kappa3 = p[1];

			// water
			factAdj = p[2];
			factSat = p[3];
			kappaSat = p[4];
			krnc = p[5];
			factSpeed = p[6];
			kappaSpeed = p[7];
			//hidration

			factStart = p[8];
			tauStart = p[9];
			alfaMax = p[10];
			wnMax = p[11];
			// From here the slots do not follow field order: p[12] is qMax, p[13] factFcc, p[14]
			// kappaFcc and p[15] kappaQ.
			qMax = p[12];
			kappaQ = p[15];
			// FactFcc and FactFccn go through their property setters and so need CanChange true.
			FactFcc = p[13];
			kappaFcc = p[14];

			qnMax = p[16];
			kappaQn = p[17];
			FactFccn = p[18];
			kappaFccn = p[19];
			// epsilon has no slot in p and is always 0 from this constructor.
			epsilon = 0.0;

			// Set after factFcc, so with p[13] 30 and p[20] 1.5 Fcc28d reads back 45.
			Fcc28DFactor = p[20];
			Fcc28DFactorn = p[21];
			//
			timeStopAlfa = p[22];


			// sorption
			CurvatureBaseSorption = sorpkr;
			SorptionData = sorplist;

			// transport
			CurvatureBaseTransport = transpkr;
			TransportData = transplist;

			//WnFactFunc
			WnFactFunc = wnfactfunc;
		}

		/// <summary>
		/// Starts from empty name and description, then takes all values from m through SetTo.
		/// </summary>
		public MYoungConcreteME2020(MYoungConcreteME2020 m) : base("", "") {
			SetTo(m);
		}

		public override bool SupportHum => supportHum;

		public override bool SupportHeat => supportHeat;

		/// <summary>
		/// No mechanical data is held, so this type never reports mechanical support.
		/// </summary>
		public override bool SupportMech => false;

		/// <summary>
		/// The binder class, exposure classes, both functions and each matrix are rebuilt through
		/// their constructors from m's values and the curvature arrays are cloned, while
		/// strengthClass and conClass are the same references as in m; every reference field of m
		/// is read, so null arrays or lists in m make it throw.
		/// </summary>
		public void SetTo(MYoungConcreteME2020 m) {

			base.SetTo(m);
			//
			binderClass = new MBinderClass(m.binderClass);
			strengthClass = m.strengthClass;
			conClass = m.conClass;
			dmax = m.dmax;
			expClass = new MExpClassComb(m.expClass);
			co2Equ = m.co2Equ;
			hasCO2Equ = m.hasCO2Equ;
			//
			supportHeat = m.supportHeat;
			supportHum = m.supportHum;

			density = m.density;
			heatCapacitivity = m.heatCapacitivity;
			heatConductivity = new LinearFuncOfDouble(m.heatConductivity);

			vct = m.vct;
			cemCont = m.cemCont;

			thetaRef = m.thetaRef;
			kappa3 = m.kappa3;

			factAdj = m.factAdj;
			factSat = m.factSat;
			kappaSat = m.kappaSat;
			krnc = m.krnc;
			factSpeed = m.FactSpeed;
			kappaSpeed = m.kappaSpeed;

			factStart = m.factStart;
			tauStart = m.tauStart;
			alfaMax = m.alfaMax;
			wnMax = m.wnMax;
			qMax = m.qMax;
			kappaQ = m.kappaQ;
			factFcc = m.FactFcc;
			kappaFcc = m.kappaFcc;

			qnMax = m.qnMax;
			kappaQn = m.kappaQn;
			factFccn = m.FactFccn;
			kappaFccn = m.kappaFccn;

			epsilon = m.epsilon;
			// These two use the property setters, so SetTo throws ChangingWriteProtectedException
			// here if CanChange is false.
			Fcc28DFactor = m.Fcc28DFactor;
			Fcc28DFactorn = m.Fcc28DFactorn;

			WnFactFunc = new LinearFuncOfDouble(m.WnFactFunc);

			//
			timeStopAlfa = m.timeStopAlfa;

			// sorption
			CurvatureBaseSorption = (double[])m.CurvatureBaseSorption.Clone();
			SorptionData = new List<METimeBasedMatrix>();
			m.SorptionData.ForEach(x => { SorptionData.Add(new METimeBasedMatrix(x)); });

			// transport
			CurvatureBaseTransport = (double[])m.CurvatureBaseTransport.Clone();
			TransportData = new List<METimeBasedMatrix>();
			m.TransportData.ForEach(x => { TransportData.Add(new METimeBasedMatrix(x)); });
		}

		public void ImportFrom(MDTYoungConcrete2013 m) {
		}

		/// <summary>
		/// Exact comparison, field by field, that returns false at the first difference and for any
		/// object that is not an MYoungConcreteME2020; doubles use ==, so 0.38 and 0.3800000001
		/// differ, and a NaN field makes otherwise equal materials differ.
		/// </summary>
		public override bool HasSameParameters(MAbsMaterial obj) {
			if (obj is MYoungConcreteME2020) {
				MYoungConcreteME2020 m = (MYoungConcreteME2020)obj;
				// general
				if (vct != m.vct) {
					return false;
				}

				// binderClass, expClass, HeatConductivity, the matrices and WnFactFunc compare
				// through their own Equals; strengthClass and conClass use object.Equals, which
				// treats two nulls as equal.
				if (!binderClass.Equals(m.binderClass)) {
					return false;
				}
				if (!object.Equals(strengthClass, m.strengthClass)) {
					return false;
				}
				if (!object.Equals(conClass, m.conClass)) {
					return false;
				}
				if (dmax != m.dmax) {
					return false;
				}
				if (!expClass.Equals(m.expClass)) {
					return false;
				}
				// Compared even when hasCO2Equ is false, so a value the reports hide still counts
				// as a difference.
				if (co2Equ != m.co2Equ) {
					return false;
				}
				if (hasCO2Equ != m.hasCO2Equ) {
					return false;
				}

				if (supportHeat != m.supportHeat) {
					return false;
				}
				if (supportHum != m.supportHum) {
					return false;
				}

				if (Density != m.Density) {
					return false;
				}
				if (HeatCapacitivity != m.HeatCapacitivity) {
					return false;
				}
				if (!HeatConductivity.Equals(m.HeatConductivity)) {
					return false;
				}
				//ME
				if (cemCont != m.cemCont) {
					return false;
				}

				if (thetaRef != m.thetaRef) {
					return false;
				}
				if (kappa3 != m.kappa3) {
					return false;
				}

				if (factAdj != m.factAdj) {
					return false;
				}
				if (factSat != m.factSat) {
					return false;
				}
				if (kappaSat != m.kappaSat) {
					return false;
				}
				if (krnc != m.krnc) {
					return false;
				}
				if (factSpeed != m.factSpeed) {
					return false;
				}
				if (kappaSpeed != m.kappaSpeed) {
					return false;
				}

				if (factStart != m.factStart) {
					return false;
				}
				if (tauStart != m.tauStart) {
					return false;
				}
				if (alfaMax != m.alfaMax) {
					return false;
				}
				if (wnMax != m.wnMax) {
					return false;
				}
				if (qMax != m.qMax) {
					return false;
				}
				if (kappaQ != m.kappaQ) {
					return false;
				}
				if (factFcc != m.factFcc) {
					return false;
				}
				if (kappaFcc != m.kappaFcc) {
					return false;
				}

				if (qnMax != m.qnMax) {
					return false;
				}
				if (kappaQn != m.kappaQn) {
					return false;
				}
				if (factFccn != m.factFccn) {
					return false;
				}
				if (kappaFccn != m.kappaFccn) {
					return false;
				}

				if (Fcc28DFactor != m.Fcc28DFactor) {
					return false;
				}
				if (Fcc28DFactorn != m.Fcc28DFactorn) {
					return false;
				}

				if (epsilon != m.epsilon) {
					return false;
				}

				if (timeStopAlfa != m.timeStopAlfa) {
					return false;
				}

				// Lengths are checked first so the element loop never indexes past the shorter
				// array.
				if (CurvatureBaseSorption.Length != m.CurvatureBaseSorption.Length) {
					return false;
				}

				for (int i = 0; i < CurvatureBaseSorption.Length; i++) {
					if (CurvatureBaseSorption[i] != m.CurvatureBaseSorption[i]) {
						return false;
					}
				}

				if (SorptionData.Count != m.SorptionData.Count) {
					return false;
				}
				for (int i = 0; i < SorptionData.Count; i++) {
					if (!SorptionData[i].Equals(m.SorptionData[i])) {
						return false;
					}
				}


				if (CurvatureBaseTransport.Length != m.CurvatureBaseTransport.Length) {
					return false;
				}

				for (int i = 0; i < CurvatureBaseTransport.Length; i++) {
					if (CurvatureBaseTransport[i] != m.CurvatureBaseTransport[i]) {
						return false;
					}
				}


				if (TransportData.Count != m.TransportData.Count) {
					return false;
				}
				for (int i = 0; i < TransportData.Count; i++) {
					if (!TransportData[i].Equals(m.TransportData[i])) {
						return false;
					}
				}

				//WnFactFunc

				if (!WnFactFunc.Equals(m.WnFactFunc)) {
					return false;
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Mixes only the base hash with FactFcc, ThetaRef and FactStart, so materials that differ
		/// in other coefficients can share a hash; XOR makes the result independent of the order of
		/// the three.
		/// </summary>
		public override int GetHashCode() {
			return base.GetHashCode() ^ FactFcc.GetHashCode() ^ ThetaRef.GetHashCode() ^ FactStart.GetHashCode();
		}

		#region Report stuff

		/// <summary>
		/// Returns a new instance filled from this one by SetTo.
		/// </summary>
		public override MAbsMaterial GetClone() {
			return new MYoungConcreteME2020(this);
		}

		/// <summary>
		/// Writes the recipe type, then a row for each of the strength, binder, consistence and
		/// exposure classes that is not null, then vct, Dmax only when above 0, the CO2 equivalent
		/// only when hasCO2Equ is set, the cement content and the derived Fcc28d.
		/// </summary>
		protected override void PrepareRepDescrConfidential(List<MIReportTextRow> listrows, int curtab) {
			//general
			listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.X("Recepttyp : {0}"), RecipeTypeString), curtab));
			if (strengthClass != null) {
				listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.X("Hållfasthetsklass : {0}"), strengthClass.Name), curtab));
			}
			if (binderClass != null) {
				listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.X("Bindemedel : {0}"), binderClass.ToString()), curtab));
			}
			if (conClass != null) {
				listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.X("Konsistensklass : {0}"), conClass.Name), curtab));
			}
			if (expClass != null) {
				listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.X("Exponeringsklass(er) : {0}"), expClass.ToString()), curtab));
			}
			RepOut(VariableHandler.Vct, vct, listrows, curtab);
			if (dmax > 0) {
				RepOut(VariableHandler.Dmax, dmax, listrows, curtab);
			}

			if (hasCO2Equ) {
				RepOut(VariableHandler.CO2Equ, co2Equ, listrows, curtab);
			}
			RepOut(VariableHandler.CemCont, cemCont, listrows, curtab);
			RepOut(VariableHandler.Fcc28d, Fcc28d, listrows, curtab);
		}
		/// <summary>
		/// When edited is another material type, this material's rows come first and, if Equals
		/// reports a difference, a change header follows with edited's description one tab deeper;
		/// for the same type each numeric row pairs this value with edited's.
		/// </summary>
		protected override void PrepareRepDescrConfidential(List<MIReportTextRow> listrows, int curtab, MAbsMaterial edited) {
			if (!(edited is MYoungConcreteME2020)) {
				PrepareRepDescrOpen(listrows, curtab);
				if (!Equals(edited)) {
					listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.X("ändrad till:"), curtab));
					edited.GetRepDescr(listrows, curtab + 1, false);
				}
			} else {
				MYoungConcreteME2020 m = (MYoungConcreteME2020)edited;
				//general
				listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.X("Recepttyp : {0}"), RecipeTypeString), curtab));
				if (strengthClass != null) {
					listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.X("Hållfasthetsklass : {0}"), strengthClass.Name), curtab));
				}
				if (binderClass != null) {
					listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.X("Bindemedel : {0}"), binderClass.ToString()), curtab));
				}
				if (conClass != null) {
					listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.X("Konsistensklass : {0}"), conClass.Name), curtab));
				}
				if (expClass != null) {
					listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.X("Exponeringsklass(er) : {0}"), expClass.ToString()), curtab));
				}
				RepOut<double>(VariableHandler.Vct, vct, m.vct, listrows, curtab);
				if (dmax > 0) {
					RepOut<int>(VariableHandler.Dmax, dmax, m.dmax, listrows, curtab);
				}
				// Written with this material's value only, not paired with edited's.
				if (hasCO2Equ) {
					RepOut<double>(VariableHandler.CO2Equ, co2Equ, listrows, curtab);
				}
				RepOut<double>(VariableHandler.CemCont, cemCont, m.cemCont, listrows, curtab);
				RepOut<double>(VariableHandler.Fcc28d, Fcc28d, m.Fcc28d, listrows, curtab);
			}

		}

		/// <summary>
		/// Produces the same rows as the first confidential description.
		/// </summary>
		protected override void PrepareRepDescrOpen(List<MIReportTextRow> listrows, int curtab) {
			//general
			listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.X("Recepttyp : {0}"), RecipeTypeString), curtab));
			if (strengthClass != null) {
				listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.X("Hållfasthetsklass : {0}"), strengthClass.Name), curtab));
			}
			if (binderClass != null) {
				listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.X("Bindemedel : {0}"), binderClass.ToString()), curtab));
			}
			if (conClass != null) {
				listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.X("Konsistensklass : {0}"), conClass.Name), curtab));
			}
			if (expClass != null) {
				listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.X("Exponeringsklass(er) : {0}"), expClass.ToString()), curtab));
			}
			RepOut<double>(VariableHandler.Vct, vct, listrows, curtab);
			if (dmax > 0) {
				RepOut<int>(VariableHandler.Dmax, dmax, listrows, curtab);
			}
			if (hasCO2Equ) {
				RepOut<double>(VariableHandler.CO2Equ, co2Equ, listrows, curtab);
			}
			RepOut<double>(VariableHandler.CemCont, cemCont, listrows, curtab);
			RepOut<double>(VariableHandler.Fcc28d, Fcc28d, listrows, curtab);
		}
		/// <summary>
		/// Same branching as the edited confidential overload: another material type gets this
		/// description plus edited's one level deeper, and the same type gets paired old and new
		/// values.
		/// </summary>
		protected override void PrepareRepDescrOpen(List<MIReportTextRow> listrows, int curtab, MAbsMaterial edited) {
			if (!(edited is MYoungConcreteME2020)) {
				PrepareRepDescrOpen(listrows, curtab);
				if (!Equals(edited)) {
					listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.X("ändrad till:"), curtab));
					edited.GetRepDescr(listrows, curtab + 1, false);
				}
			} else {
				MYoungConcreteME2020 m = (MYoungConcreteME2020)edited;
				//general
				listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.X("Recepttyp : {0}"), RecipeTypeString), curtab));
				if (strengthClass != null) {
					listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.X("Hållfasthetsklass : {0}"), strengthClass.Name), curtab));
				}
				if (binderClass != null) {
					listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.X("Bindemedel : {0}"), binderClass.ToString()), curtab));
				}
				if (conClass != null) {
					listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.X("Konsistensklass : {0}"), conClass.Name), curtab));
				}
				if (expClass != null) {
					listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.X("Exponeringsklass(er) : {0}"), expClass.ToString()), curtab));
				}
				RepOut<double>(VariableHandler.Vct, vct, m.vct, listrows, curtab);
				if (dmax > 0) {
					RepOut<int>(VariableHandler.Dmax, dmax, m.dmax, listrows, curtab);
				}
				if (hasCO2Equ) {
					RepOut<double>(VariableHandler.CO2Equ, co2Equ, listrows, curtab);
				}
				RepOut<double>(VariableHandler.CemCont, cemCont, m.cemCont, listrows, curtab);
				RepOut<double>(VariableHandler.Fcc28d, Fcc28d, m.Fcc28d, listrows, curtab);
			}
		}
		#endregion Report stuff
	}
}
