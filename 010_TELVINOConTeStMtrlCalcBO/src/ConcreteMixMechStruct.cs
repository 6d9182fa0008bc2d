/*
 * Adds creep ages, a free-movement definition and a UsedMech mode to the mix structure, along with
 * a static default instance that new structures copy from. SetTo and the copy constructor
 * deep-copy the creep list and FMDef.
 */
using System.Collections.Generic;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Serialization;



namespace TELVINO.ConTeSt.MtrlCalcBO
{
	/// <summary>
	/// Description of ConcreteMixMechStruct.
	/// </summary>
	/// 
	[CanonicalTarget("BCA37C46-8F87-4D44-99A1-B572E0D3DDC2", Scope.Process)]
	public class ConcreteMixMechStruct: ConcreteMixStruct
	{
		/// <summary>
		/// Built by the default constructor; the field is still null while it is built, so that
		/// constructor keeps its hard-coded values instead of copying.
		/// </summary>
		public static ConcreteMixMechStruct DefMixMech = new ConcreteMixMechStruct();

		/// <summary>
		/// Mechanical properties
		/// </summary>
		public List<CreepAgeDef> ListCreepAgeDefs { get; private set; }

		public UsedType UsedMech { get; set; }

		public FreeMovementDef FMDef { get; private set; }

		protected ConcreteMixMechStruct(CanonicalTargetAttribute ct) : base(ct) { }

		/// <summary>
		/// Standard constructor creats default values for all structures
		/// </summary>
		public ConcreteMixMechStruct() 
		{

            UsedMech = UsedType.UTCalc;
			
			ListCreepAgeDefs = new List<CreepAgeDef>();
			ListCreepAgeDefs.Add(new CreepAgeDef("", 5, 2, 2, false));
			ListCreepAgeDefs.Add(new CreepAgeDef("", 14, 2, 2, false));
			FMDef = new FreeMovementDef();

			// Once DefMixMech exists, every default-constructed structure replaces the values
			// above with copies from it.
			if (DefMixMech != null) SetTo(DefMixMech);
		}

		public ConcreteMixMechStruct(ConcreteMixStruct str)
		{

			UsedMech = UsedType.UTCalc;

			ListCreepAgeDefs = new List<CreepAgeDef>();
			ListCreepAgeDefs.Add(new CreepAgeDef("", 5, 2, 2, false));
			ListCreepAgeDefs.Add(new CreepAgeDef("", 14, 2, 2, true));
			FMDef = new FreeMovementDef();
			// Mechanical settings come from DefMixMech when it exists; the base settings then come
			// from str through the ConcreteMixStruct overload of SetTo.
			if (DefMixMech != null) SetTo(DefMixMech);
			this.SetTo(str);

		}

		public ConcreteMixMechStruct(ConcreteMixMechStruct str)
			: base(str)
		{
			
			// UsedMech is copied from str like the rest, so "not used" survives the copy.
			UsedMech = str.UsedMech;

			ListCreepAgeDefs = new List<CreepAgeDef>();
			str.ListCreepAgeDefs.ForEach(x => ListCreepAgeDefs.Add(new CreepAgeDef(x)));
			FMDef = new FreeMovementDef(str.FMDef);
		}

		public void SetTo(ConcreteMixMechStruct str)
		{
			base.SetTo(str);

			UsedMech = str.UsedMech;

			// The list is cleared in place, so its instance is kept, while FMDef is replaced by a
			// new copy.
			ListCreepAgeDefs.Clear();
			str.ListCreepAgeDefs.ForEach(x => ListCreepAgeDefs.Add(new CreepAgeDef(x)));
			FMDef = new FreeMovementDef(str.FMDef);
		}

	}
}
