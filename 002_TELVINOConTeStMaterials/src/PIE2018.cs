/*
 * Two enums name parameters; their first sixteen members match, so Fcc28Fact is 16 in PIE2018 but
 * 20 in PIE2020.
 */
namespace TELVINO.ConTeSt.Materials {
	public enum PIE2018 {
		ThetaRef,
		Kappa3,
		FactAdj,
		FactSat,
		KappaSat,
		Krnc,
		FactSpeed,
		KappaSpeed,
		FactStart,
		TauStart,
		AlfaMax,
		Wmax,
		Qmax,
		FactFcc,
		KappaFcc,
		KappaQ,
		Fcc28Fact,
		/// <summary>
		/// Count equals the number of members before it: 17 here, 23 in PIE2020.
		/// </summary>
		Count
	}

	public enum PIE2020 {
		ThetaRef,
		Kappa3,
		FactAdj,
		FactSat,
		KappaSat,
		Krnc,
		FactSpeed,
		KappaSpeed,
		FactStart,
		TauStart,
		AlfaMax,
		Wmax,
		Qmax,
		FactFcc,
		KappaFcc,
		KappaQ,
		Qnmax,
		KappaQn,
		FactFccn,
		KappaFccn,
		Fcc28Fact,
		Fcc28Factn,
		TimeStopAlfa,
		Count
	}
}
