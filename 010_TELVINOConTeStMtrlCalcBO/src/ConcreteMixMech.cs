/*
 * Extends a concrete mix with creep, free-movement and stress objects built from a
 * ConcreteMixMechStruct. Each event goes to the base mix first, creep, free-movement and stress
 * changes mark the mix dirty, and the event is then passed to the three sub-objects except the one
 * that raised it. SetNewStructure swaps in a new structure and updates the creep ages and
 * free-movement samples before broadcasting StructureChanged.
 */
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;
using System;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
	/// <summary>
	/// Concrete mix data structure extended with mechanical properties
	/// </summary>
	///
	
	[CanonicalTarget("A1136CE1-E6EE-4EF0-A790-0B752FD1E8D4", Scope.Process)]

	public class ConcreteMixMech : ConcreteMix
	{
		public ConcreteMixMechStruct AMechStructure { get; private set; }

		/// <summary>
		/// Mechanical properties
		/// </summary>
		public Creep ACreep { get; private set; }
		public FreeMovement AFreeMovement { get; private set; }
		public StressEtc AStress { get; private set; }
        

		protected ConcreteMixMech(CanonicalTargetAttribute ct)
			: base(ct)
		{
		}

		/// <summary>
		/// Constructor: ConcreteMixMech.
		/// </summary>
		/// <param name="str"> Concrete mix structural parameters. </param>
		public ConcreteMixMech(ConcreteMixMechStruct str, string name = "")
			: base(str, name)
		{
			AMechStructure = str;
			ACreep = new Creep(this, str.ListCreepAgeDefs);
			AFreeMovement = new FreeMovement(this, str.FMDef);
			AStress = new StressEtc(this);
		}


		/// <summary>
		/// Constructor: ConcreteMixMech.
		/// </summary>
		public ConcreteMixMech(ConcreteMix cm)
			: base(cm)
		{
			// A plain mix structure is wrapped in a mechanical structure, and AStructure is
			// pointed at it so the base and mechanical views share one object.
			AMechStructure = new ConcreteMixMechStruct(cm.AStructure);
			this.AStructure = AMechStructure;
			ACreep = new Creep(this, AMechStructure.ListCreepAgeDefs);
			AFreeMovement = new FreeMovement(this, AMechStructure.FMDef);
			AStress = new StressEtc(this);

		}


		/// <summary>
		/// Copy Constructor: ConcreteMixMech
		/// </summary>
		/// <param name="cm"> ConcreteMix to do copy from. </param>
		public ConcreteMixMech(ConcreteMixMech cm)
			: base(cm)
		{
			AMechStructure = new ConcreteMixMechStruct(cm.AMechStructure);
			this.AStructure = AMechStructure;
			// The sub-objects are copied with this mix as their owner.
			ACreep = new Creep(cm.ACreep, this);
			AFreeMovement = new FreeMovement(cm.AFreeMovement, this);
			AStress = new StressEtc(cm.AStress, this);
		}


		#region ICMMEvent

		public override void HandleCMMEvent(CMMEvent e, ICMMEventHandler source)
		{
			base.HandleCMMEvent(e, source);

			switch (e.Type)
			{
				case CMMEvent.EventType.CreepChanged:
				case CMMEvent.EventType.FreeMovementChanged:
				case CMMEvent.EventType.StressChanged:
					this.SetDirty();
					break;

			}
			// Skipping the source keeps a sub-object from receiving its own event back.
			if (source != ACreep) ACreep.HandleCMMEvent(e, this);
			if (source != AFreeMovement) AFreeMovement.HandleCMMEvent(e, this);
			if (source != AStress) AStress.HandleCMMEvent(e, this);
		}
		#endregion

		/// <summary>
		/// The given structure is stored, not copied, and the event is raised with a null source so
		/// every sub-object receives it.
		/// </summary>
		public void SetNewStructure(ConcreteMixMechStruct str)
		{
			base.SetNewStructure(str);
			AMechStructure = str;
			ACreep.SetNewAges(str.ListCreepAgeDefs);
			AFreeMovement.SetNewSamples(str.FMDef);
			HandleCMMEvent(new CMMEvent(CMMEvent.EventType.StructureChanged), null);
		}

	}
}
