namespace TELVINO.ConTeSt.Materials {
	/// <summary>
	/// MDBFactory registers neither Wind, ClimateTown nor NotYetDefined, so TypeInfo of these throws.
	/// </summary>
	[Serialization.CanonicalTarget("B8C18019-3AB3-4451-8BE3-1911F852C6EA", Serialization.Scope.Serial)]
	public enum MDBTypeEnum { Wind, Covering, ConventionalFormwork, NonremovableFormwork, CoolingPipes,
		GenInsLayers, YoungConcrete, OldConcrete, Ground, Steel, Insulation, ClimateTown,
		SurfaceLayerME, SLGlueME, ScreedPrimerME, Screed, NotYetDefined
	}
}
