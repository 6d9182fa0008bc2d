/*
 * Abstract base for moisture boundary handlings, built like the thermal one: a name, a reference
 * manager of CDBoundME, no-op Detach and CheckForComputation hooks, and a static catalogue.
 * HandlingTypes holds a single entry, and HandlingFactory turns index 0 into CDBdHMEGeneral.
 */
using System.Collections.Generic;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.CastingDescription
{
	[CanonicalTarget("E9453342-D1DC-4205-90C4-9EE68B403049")]
	public abstract class CDAbsMEBoundHandling
	{
		public abstract void GetRepDescr(List<MIReportTextRow> listrows, int curtab);
		public NGName Name { get; private set; }
		public ReferenceManager<CDBoundME> RefManager { get; private set; }

		/// <summary>
		/// Leaves Name and RefManager unassigned, unlike the string constructor.
		/// </summary>
		protected CDAbsMEBoundHandling(CanonicalTargetAttribute ct)
		{
		}

		public CDAbsMEBoundHandling(string name)
		{
			Name = new NGName(name);
			RefManager = new ReferenceManager<CDBoundME>();
		}

		public virtual void Detach()
		{
		}

		public virtual void CheckForComputation(List<string> errors)
		{
		}

		public override string ToString()
		{
			return Name.Name;
		}

		#region static variables and functions

		static CDAbsMEBoundHandling()
		{
			HandlingTypes = new List<string>();
			HandlingTypes.Add(Xlator.X("Generalla förhållanden"));
		}

		public static List<string> HandlingTypes { get; private set; }

		/// <summary>
		/// Only index 0 is known; any other index returns null, so callers must check. New entries
		/// in HandlingTypes need a matching branch here.
		/// </summary>
		public static CDAbsMEBoundHandling HandlingFactory(int index, string name)
		{
			if (index == 0)
				return new CDBdHMEGeneral(name);
			return null;
		}

		#endregion //static variables and functions
	}
}
