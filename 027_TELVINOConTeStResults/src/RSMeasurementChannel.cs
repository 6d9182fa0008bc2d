/*
 * Links a measurement channel's geometry and casting description entries with its computed
 * maturity and strength curves, and turns them into named curves for the requested value type.
 * GetCurve chooses between measured data, the stored curves and values sampled from a simulation
 * field at the channel position.
 */
#nullable enable
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;

namespace TELVINO.ConTeSt.Results {
	[CanonicalTargetAttribute("69D8A7FE-54D1-410D-8547-6BA668E414AD",Scope.All)]
	public class RSMeasurementChannel {
		SGMeasurementChannel theSGChannel;

		CDMeasurementChannel theCDChannel;

		LinearFuncOfDouble? theMaturity;

		LinearFuncOfDouble? theStrength;

		bool isValid;

		public SGMeasurementChannel SGChannel {
			get {
				return theSGChannel;
			}
		}

		public CDMeasurementChannel CDChannel {
			get {
				return theCDChannel;
			}
		}

		public bool IsValid {
			get {
				return this.isValid;
			}
		}

		protected RSMeasurementChannel(CanonicalTargetAttribute ct) {
		}

		/// <summary>
		/// The geometry channel comes from the description's Channel, which must be set.
		/// </summary>
		public RSMeasurementChannel(CDMeasurementChannel cdmc) {
			theCDChannel = cdmc;
			theSGChannel = cdmc.Channel!;
		}

		/// <summary>
		/// Clears maturity and strength; isValid keeps its value.
		/// </summary>
		public void Invalidate() {
			theMaturity = null;
			theStrength = null;
		}

		public void SetResults() {
			isValid = true;
		}
		
		public void SetResults(LinearFuncOfDouble? mat,LinearFuncOfDouble? str) {
			theMaturity = mat;
			theStrength = str;
			isValid = true;
		}

		/// <summary>
		/// Null when results are unset or the channel is unused. Temperature uses the simulation
		/// field at the channel position if requested, and the description's ResultingTemp
		/// otherwise. Maturity and strength exist only for young concrete: a Structure channel may
		/// sample the field, while an OnlyMeasurement channel always gets the stored curve.
		/// Example: Strength on a Structure channel with UseSimulationValue false returns
		/// theStrength under the definition's name.
		/// </summary>
		public RSCurve? GetCurve(RSChannelCurveDef cd,RSResultValueTypeEnum type,RSField2Dt field) {
			if (!IsValid) {
				return null;
			}
			if (!SGChannel.IsUsed) {
				return null;
			}
			switch (type) {
				case RSResultValueTypeEnum.Temperature:
					if (cd.UseSimulationValue) {
						if (SGChannel.HasPosition) {
							return field.GetCurve(new RSPointCurveDef(SGChannel.Position),cd.Name);
						}
						return null;
					}
					else {
						return new RSCurve(cd.Name,CDChannel.ResultingTemp);
					}
				case RSResultValueTypeEnum.Maturity:
					switch (SGChannel.ChannelType) {
						case SGMeasurementChannel.TypeEnum.Structure:
							if (!CDChannel.IsYoungConcrete) {
								return null;
							}
							if (cd.UseSimulationValue) {
								return field.GetCurve(new RSPointCurveDef(SGChannel.Position),cd.Name);
							}
							return new RSCurve(cd.Name,theMaturity);
						case SGMeasurementChannel.TypeEnum.OnlyMeasurement:
							if (!CDChannel.IsYoungConcrete) {
								return null;
							}
							return new RSCurve(cd.Name,theMaturity);
						default:
							return null;
					}
				case RSResultValueTypeEnum.Strength:
					switch (SGChannel.ChannelType) {
						case SGMeasurementChannel.TypeEnum.Structure:
							if (!CDChannel.IsYoungConcrete) {
								return null;
							}
							if (cd.UseSimulationValue) {
								return field.GetCurve(new RSPointCurveDef(SGChannel.Position),cd.Name);
							}
							return new RSCurve(cd.Name,theStrength);
						case SGMeasurementChannel.TypeEnum.OnlyMeasurement:
							if (!CDChannel.IsYoungConcrete) {
								return null;
							}
							return new RSCurve(cd.Name,theStrength);
						default:
							return null;
					}
				default:
					return null;

			}
		}
	}
}
