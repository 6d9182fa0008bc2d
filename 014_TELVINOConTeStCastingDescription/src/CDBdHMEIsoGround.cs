/*
 * Describes the boundary between the BlockGround block and an optional BlockIso block through a
 * BoundType plus RH and Z values that are each either constant or time-varying. The public
 * constructor gives RH and Z constant defaults and seeds each variation function with one matching
 * change at time zero. GetRepDescr turns the chosen BoundType into indented report rows. The
 * IsVarying flags decide at report time whether the constant or the variation points are printed;
 * the unused form is kept, not cleared.
 */
using System.Collections.Generic;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.CastingDescription
{
	[CanonicalTarget("7BF7CBCF-5C6E-469A-9CE2-A4347DA80EF6")]
	public class CDBdHMEIsoGround : CDAbsMEBoundHandling
	{
		[CanonicalTarget("C90CE645-523B-4584-B6EC-7A380FE4BEAF")]
		public enum BoundTypeEnum
		{
			FullContact,
			RadonCarpet,
			PELayer,
			Sealed,
			SpecifiedZ
		};

		public CDBlock BlockGround { get; set; }
		public CDBlock BlockIso { get; set; }
		public CDBdHMEIsoGround.BoundTypeEnum BoundType { get; set; }

		public double RH { get; set; }
		public bool RHIsVarying { get; set; }
		public LinearFuncOfRRT RHVariation { get; set; }

		public bool IsSealed { get; set; }

		public double Z { get; set; }
		public bool ZIsVarying { get; set; }
		public ConstFuncOfRRT<double> ZVariation { get; set; }

		/// <summary>
		/// Passes the attribute to the base and sets nothing else, so the blocks and variation
		/// functions stay null and BoundType stays FullContact (the first enum member) until they
		/// are assigned.
		/// </summary>
		protected CDBdHMEIsoGround(CanonicalTargetAttribute ct)
			: base(ct)
		{

		}

		/// <summary>
		/// BlockIso may be omitted; FullContact, the default type, then reports BlockGround
		/// instead.
		/// </summary>
		public CDBdHMEIsoGround(string name, CDBlock ground, CDBlock iso = null)
			: base(name)
		{
			this.BlockGround = ground;
			this.BlockIso = iso;
			this.BoundType = BoundTypeEnum.FullContact;
			this.RH = 80;
			this.RHIsVarying = false;
			// Each variation function gets one change at time zero equal to its constant default,
			// so turning the varying flag on starts from the same value.
			this.RHVariation = new LinearFuncOfRRT(true);
			this.RHVariation.AddChange(new RRTimeGO(0, 0, 0, 0), 80);
			this.Z = 2e6;
			this.ZIsVarying = false;
			this.ZVariation = new ConstFuncOfRRT<double>(true);
			this.ZVariation.AddChange(new RRTimeGO(0, 0, 0, 0), 2e6);
		}

		public override void CheckForComputation(List<string> errors)
		{

		}

		public override void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
		{
			// Only the five listed types add rows, and there is no default case. Within a case,
			// the IsVarying flags choose between the constant value and the variation points.
			switch (this.BoundType)
			{
				case BoundTypeEnum.FullContact:
					// When BlockIso is null this branch calls BlockGround.ToString(), so
					// BlockGround must be set.
					if (BlockIso != null)
						listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.X("Full kontakt med blocket: ") + BlockIso.ToString(), curtab));
					else
						listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.X("Full kontakt med blocket: ") + BlockGround.ToString(), curtab));
					break;
				case BoundTypeEnum.RadonCarpet:
					listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.X("Radonmatta"), curtab));
					break;
				case BoundTypeEnum.PELayer:
					listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.X("PE-folie åldersbeständig 0,2mm"), curtab));
					if (this.RHIsVarying)
					{
						// utskrift av variationer
						listrows.Add(MIReportTextRow.GetTextParagraph(VariableHandler.RH.Name + ":", curtab));
						// Each point becomes one "time : value" row, one tab deeper than its
						// heading row.
						foreach (FuncPointOfRRT<double> point in this.RHVariation.Data)
							listrows.Add(MIReportTextRow.GetTextParagraph(
								string.Format("{0} : {1}", VariableHandler.EventTimeRRT.FormatWithUnit(point.X),
								VariableHandler.RH.FormatWithUnit(point.Y)), curtab + 1));
					}
					else
						listrows.Add(MIReportTextRow.GetTextParagraph(
							string.Format(VariableHandler.RH.Name + ": {0}", VariableHandler.RH.FormatWithUnit(RH)), curtab));
					break;
				case BoundTypeEnum.Sealed:
					listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.X("Förseglat - inget fuktflöde"), curtab));
					break;
				// SpecifiedZ reports Z and then RH, and each picks constant or varying by its own
				// flag. For example, ZIsVarying true with RHIsVarying false gives a Z heading, one
				// nested row per Z point, then a single RH row at curtab.
				case BoundTypeEnum.SpecifiedZ:
					if (this.ZIsVarying)
					{
						// utskrift av variationer
						listrows.Add(MIReportTextRow.GetTextParagraph(VariableHandler.ZMoist.Name + ":", curtab));
						foreach (FuncPointOfRRT<double> point in this.ZVariation.Data)
							listrows.Add(MIReportTextRow.GetTextParagraph(
								string.Format("{0} : {1}", VariableHandler.EventTimeRRT.FormatWithUnit(point.X),
								VariableHandler.ZMoist.FormatWithUnit(point.Y)), curtab + 1));
					}
					else
						listrows.Add(MIReportTextRow.GetTextParagraph(
							string.Format(VariableHandler.ZMoist.Name + ": {0}", VariableHandler.ZMoist.FormatWithUnit(Z)), curtab));
					if (this.RHIsVarying)
					{
						// utskrift av variationer
						listrows.Add(MIReportTextRow.GetTextParagraph(VariableHandler.RH.Name + ":", curtab));
						foreach (FuncPointOfRRT<double> point in this.RHVariation.Data)
							listrows.Add(MIReportTextRow.GetTextParagraph(
								string.Format("{0} : {1}", VariableHandler.EventTimeRRT.FormatWithUnit(point.X),
								VariableHandler.RH.FormatWithUnit(point.Y)), curtab + 1));
					}
					else
						listrows.Add(MIReportTextRow.GetTextParagraph(
							string.Format(VariableHandler.RH.Name + ": {0}", VariableHandler.RH.FormatWithUnit(RH)), curtab));
					break;
			}
		}
	}
}
