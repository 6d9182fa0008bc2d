using System.Collections.Generic;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.CastingDescription
{
	/// <summary>
	/// Abstract base for how a block's material is handled; subclasses supply the report text and
	/// may override the moisture, stress and pre-run checks.
	/// </summary>
	[CanonicalTarget("9913E829-859A-4759-8AFA-2C0206D2361E")]
	public abstract class CDAbsBlockHandling
	{
		private NGName theName;
		private ReferenceManager<CDBlock> theRefManager;

		public abstract void GetRepDescr(List<MIReportTextRow> listrows, int curtab);

		public NGName Name
		{
			get { return theName; }
		}

		public ReferenceManager<CDBlock> RefManager
		{
			get { return theRefManager; }
		}

		/// <summary>
		/// This constructor sets no fields, so Name and RefManager stay null until something else
		/// assigns them.
		/// </summary>
		protected CDAbsBlockHandling(CanonicalTargetAttribute ct)
		{
		}

		public CDAbsBlockHandling(string name)
		{
			this.theName = new NGName(name);
			this.theRefManager = new ReferenceManager<CDBlock>();
		}

		public virtual bool SupportMoisture
		{
			get
			{
				return false;
			}
		}

		public virtual bool SupportStress
		{
			get
			{
				return false;
			}
		}

		public virtual void CheckForComputation(List<string> errors)
		{
		}

		public override string ToString()
		{
			return Name.Name;
		}

		#region static variables and functions

		/// <summary>
		/// The order of this list must match the case indexes in HandlingFactory, since a list
		/// position is passed back as the factory index.
		/// </summary>
		static CDAbsBlockHandling()
		{
			HandlingTypes = new List<string>();
			HandlingTypes.Add(Xlator.XI("de6c1c31-cd6f-4279-b1ee-a2b148e8e363", "Ung betong"));
			HandlingTypes.Add(Xlator.XI("31a8b53f-19ec-4b1f-84d1-5ed42f6b28a4", "Gammal betong"));
			HandlingTypes.Add(Xlator.XI("ff7e6a16-49dd-4e0d-b311-ed13c8a303c7", "Mark"));
			HandlingTypes.Add(Xlator.XI("b30e2759-b2fd-493a-a018-f94422193afa", "Stål"));
			HandlingTypes.Add(Xlator.XI("76ea0055-972b-4b18-968c-f64a713e44f5", "Isolering"));
		}

		public static List<string> HandlingTypes { get; private set; }

		/// <summary>
		/// Returns null for any index outside 0 to 4, so callers must check the result.
		/// </summary>
		public static CDAbsBlockHandling HandlingFactory(int index, string name, CDSimTypeEnum simtype)
		{
			switch (index)
			{
				case 0: return new CDBlHYoungConcrete(name, simtype);
				case 1: return new CDBlHOldConcrete(name, simtype);
				case 2: return new CDBlHGround(name);
				case 3: return new CDBlHSteel(name);
				case 4: return new CDBlHInsMtrl(name);

				default: return null;
			}
		}

		#endregion //static variables and functions
	}
}
