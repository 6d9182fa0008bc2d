/*
 * Defines the abstract base for casting boundary handlings and a static catalogue of the available
 * kinds. The static constructor fills HandlingTypes with display names once, and HandlingFactory
 * turns a position in that list into the matching concrete subclass, so list order and switch
 * cases must stay aligned. Each instance carries a name and a reference manager of CDAbsBound
 * objects. Subclasses declare what they support through the abstract flags and write their own
 * report rows.
 */
using System.Collections.Generic;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MtrlManager;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.CastingDescription
{
	[CanonicalTargetAttribute("91DB10D9-BAD1-4740-B5A2-1223AEF166A9", Scope.Deep)]
	public abstract class CDAbsBoundHandling
	{
		/// <summary>
		/// Leaves theName and theRefManager unassigned, unlike the string constructor.
		/// </summary>
		protected CDAbsBoundHandling(CanonicalTargetAttribute ct) { }
		public static List<string> HandlingTypes { get; private set; }
		/// <summary>
		/// The position of each Add is the index HandlingFactory switches on; for example, the
		/// third entry (index 2) must correspond to case 2. Inserting, removing or reordering
		/// entries without changing the switch makes a chosen name produce the wrong subclass.
		/// </summary>
		static CDAbsBoundHandling()
		{
			HandlingTypes = new List<string>();
			HandlingTypes.Add(Xlator.XI("a2a1dda9-0965-413f-86fe-c92b2ce16927","Ovansida"));
			HandlingTypes.Add(Xlator.XI("3967dec2-4dbe-4c06-a8fc-be89f7c6a9c5","Ovansida med glättning, ung betong"));
			HandlingTypes.Add(Xlator.XI("6437bb1b-ddfd-48fb-9a4c-c58accee2480","Vertikal sida, ung betong"));
			HandlingTypes.Add(Xlator.XI("d872119b-9387-4349-86d4-59900c4aa492","Vertikal sida, icke ung betong "));
			HandlingTypes.Add(Xlator.XI("c12844b2-9768-4ca1-aaa4-7badcc2a5218","Undersida, ung betong"));
			HandlingTypes.Add(Xlator.XI("9226f0ec-ab7a-4e90-a47f-ae9c2162cbaa","Undersida, gammal betong"));
			HandlingTypes.Add(Xlator.XI("fcc620a3-bf6b-44cf-a987-497c30b42fc1","Undersida"));
			HandlingTypes.Add(Xlator.XI("2a94f71f-237d-453f-830e-af997b0259d9","Rörlig gjutrand"));
			HandlingTypes.Add(Xlator.XI("0a8d7f63-bca9-4571-bb05-8e06768e6931","Konstanta förhållanden ej mot luft"));
			HandlingTypes.Add(Xlator.XI("59dbbb4b-bdbb-4946-9f76-13d9bcc23ecb","Varierande förhållanden mot luft"));
			HandlingTypes.Add(Xlator.XI("fad626d3-3f4d-417f-a4e9-ee55d8f1bedc","Varierande förhållanden ej mot luft"));
		}		
		/// <summary>
		/// Maps a HandlingTypes index to a new instance, passing name and fixed boolean arguments
		/// through unchanged. For example, index 2 yields CDBdHVerticalYC(name, true, false) and
		/// index 7 yields CDBdHMoving(name). Any index outside 0 to 10, including negative ones,
		/// falls through to null, so callers must check the result.
		/// </summary>
		public static CDAbsBoundHandling HandlingFactory(int index, string name)
		{
			switch(index)
			{
				case 0:
					return new CDBdHTopYC(name,false);
				case 1:
					return new CDBdHTopYCGlatt(name,false);
				case 2:
					return new CDBdHVerticalYC(name,true,false);
				case 3:
					return new CDBdHVertical(name,false);
				case 4:
					return new CDBdHBottomYC(name,false);
				case 5:
					return new CDBdHBottomOldC(name,false);
				case 6:
					return new CDBdHBottom(name,false);
				case 7:
					return new CDBdHMoving(name);
				case 8:
					return new CDBdHConstantNonAir(name);
				case 9:
					return new CDBdHGeneralRefWeather(name,false);
				case 10:
					return new CDBdHGeneralNonAir(name);
			}
			return null;
		}

		public NGName Name { get => theName; }
		public ReferenceManager<CDAbsBound> RefManager { get => theRefManager;}

		/// <summary>
		/// Both hooks are no-ops here, so subclasses with nothing to release or validate need not
		/// override them.
		/// </summary>
		public virtual void Detach(){}
		public virtual void CheckForComputation(List<string> errors){}
		public override string ToString()
		{
			return this.Name.Name;
		}
		/// <summary>
		/// Capability flags that each concrete handling fixes for itself; callers can query them
		/// without knowing the subclass.
		/// </summary>
		public abstract bool CanYC { get; }
		public abstract bool CanNonYC { get; }
		public abstract bool CanMoving { get; }
		public abstract bool UsesBdClass { get; }
		public abstract bool UsesFinStrength { get; }
		public abstract void GetRepDescr(List<MIReportTextRow> listrows, int curtab);
		NGName theName;
		ReferenceManager<CDAbsBound> theRefManager;
		/// <summary>
		/// Creates the name wrapper and an empty reference manager, so Name and RefManager are
		/// usable right after construction.
		/// </summary>
		public CDAbsBoundHandling(string name)
		{
			this.theName = new NGName(name);
			theRefManager = new ReferenceManager<CDAbsBound>();
		}
	}
}
