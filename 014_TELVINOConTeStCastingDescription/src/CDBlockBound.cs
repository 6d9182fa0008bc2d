/*
 * Holds the casting-side state for one side of a structural block boundary: whether it is
 * adiabatic, copies another bound's conditions, or is handled normally. It also holds the required
 * boundary class, the drying requirements and an optional moisture state. A COPY bound points at
 * its source through CopyBoundary, while the source lists its copiers in its CopyRefManager;
 * Detach and SetCompound unwind both directions of that link. UnsetCompound takes handling back
 * from a compound bound. CheckForComputation prunes stale drying requirements before validating,
 * and GetRepDescr reports structural bounds only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.CastingDescription
{
	[CanonicalTargetAttribute("15C6A0DA-D22C-49A0-A4CF-985BCA9C1DFC", Scope.Deep)]
	public class CDBlockBound : CDAbsBound
	{
		[CanonicalTargetAttribute("0540B5B6-CB0F-4EB8-B11C-10C13DE4B291", Scope.Deep)]
		public enum BoundTypeType
		{
			ADIABATIC = 0, COPY = 1, NORMAL = 2
		};
		SGBlockBound theBoundary = null;
		/// <summary>
		/// New bounds start adiabatic, so they count as non-structural until the type is changed.
		/// </summary>
		BoundTypeType boundType = BoundTypeType.ADIABATIC;
		CDBlockBound copyBoundary = null;
		ReferenceManager<CDBlockBound> copyRefManager = null;
		CDReqBdClass reqBdClass = null;
		bool isCompound = false;

		public SGBlockBound TheBoundary { get => theBoundary; }
		public override SGAbsBound AbsBoundary { get => theBoundary; }
		public BoundTypeType BoundType { get => boundType; set => boundType = value; }
		public CDBlockBound CopyBoundary { get => copyBoundary; set => copyBoundary = value; }
		public ReferenceManager<CDBlockBound> CopyRefManager { get => copyRefManager; }
		/// <summary>
		/// Only a visible, non-compound NORMAL bound may serve as a copy source.
		/// </summary>
		public bool CanBeCopied
		{
			get
			{
				return boundType == BoundTypeType.NORMAL
					&& !isCompound
					&& Visibility != BoundVisibility.Invisible
					&& Visibility != BoundVisibility.Incompatible;
			}
		}
		public CDReqBdClass ReqBdClass {get => reqBdClass;}

		public List<CDReqRH> ListDryingReqs { get; private set; }
		public bool IsCompound { get => isCompound; }
		public CDBoundME Moist {get; private set; }
		public bool IsStructuralBoundary
		{
			get => Visibility != BoundVisibility.Incompatible
				&& Visibility != BoundVisibility.Invisible
				&& boundType != BoundTypeType.ADIABATIC;
		}
		/// <summary>
		/// Leaves theBoundary, reqBdClass and copyRefManager null; only Moist and the drying list
		/// are set here.
		/// </summary>
		protected CDBlockBound(CanonicalTargetAttribute ct) : base(ct)
		{
			this.Moist = null;
			this.ListDryingReqs = new List<CDReqRH>();
		}


		public CDBlockBound(SGBlockBound b, CDBlock cdb, bool moist):base(cdb)
		{
			theBoundary = b;
			this.boundType = BoundTypeType.ADIABATIC;
			this.copyBoundary = null;
			this.reqBdClass = new CDReqBdClass();
			this.copyRefManager = new ReferenceManager<CDBlockBound>();
			// Moisture state exists only when requested; other members check Moist for null before
			// using it.
			if(moist)
				this.Moist = new CDBoundME(this);
			this.ListDryingReqs = new List<CDReqRH>();
		}
		public SGBlock GetOtherSideBlock()
		{
			// The side of the shared boundary that this bound is not on is the other side. If that
			// side has no bound, null is returned.
			SGBlockBound otherBounds = (theBoundary.Boundary.LeftBlockBound == this.theBoundary)
				? theBoundary.Boundary.RightBlockBound : theBoundary.Boundary.LeftBlockBound;
			return otherBounds == null ? null : otherBounds.Block;
		}

		public override string ToString()
		{
			return this.theBoundary.Block.Name.Name + ":" + this.theBoundary.Name.Name;
		}
		public override void CheckVisibility(bool isfree)
		{
			base.CheckVisibility(isfree);
			if(Moist != null)
				Moist.CheckVisibility(isfree);
		}
		public void CleanUpDryingCond()
		{
			// Without a block there are no requirements to match against, so the whole list is
			// cleared.
			if (this.Block == null)
			{
				 this.ListDryingReqs.Clear();
				return;
			}
			ListDryingReqs.RemoveAll(x => !x.IsUsed);
			// Keeps only requirements still present in the block, either as its ReqRH or in its
			// ReqList. After RemoveAt the index steps back so the element that slid into slot i is
			// also checked; for example, removing index 1 of three moves the old index 2 into
			// index 1.
			for (int i = 0; i < ListDryingReqs.Count; i++)
			{
				if (this.Block.Reqs.ReqRH != ListDryingReqs[i] && !this.Block.Reqs.ReqList.Contains(ListDryingReqs[i]))
				{
					ListDryingReqs.RemoveAt(i);
					i--;
				}
			}

		}
		public void CheckForComputation(List<string> errors)
		{
			// Pruning first means only requirements still held by the block count toward the check
			// below.
			this.CleanUpDryingCond();
			// Flooring timed by a drying criterion rather than at a fixed time needs at least one
			// drying requirement chosen. The two handling types are tested separately.
			if(
				((Handling is CDBdHTopSCFloor)&&((CDBdHTopSCFloor)Handling).IsFlooring && !((CDBdHTopSCFloor)Handling).FlooringAtFixedTime)
				||
				((Handling is CDBdHTopYCGlattFloor)&&((CDBdHTopYCGlattFloor)Handling).IsFlooring && !((CDBdHTopYCGlattFloor)Handling).FlooringAtFixedTime)
				)
			{
				if ( ListDryingReqs.Count == 0)
				{
					errors.Add(string.Format("{0} : {1}", Block.ToString(), Xlator.X("Golvläggning vid uppfyllt uttorkningskrav men inga krav valda.")));
				}
			}
		}
		public override void Detach()
		{
			base.Detach();
			if(this.Moist != null)
				Moist.Detach();
			// A copying bound removes itself from its source's list of copiers.
			if(BoundType == BoundTypeType.COPY)
			{
				this.copyBoundary.CopyRefManager.Detach(this);
				this.copyBoundary = null;
			}
			// Bounds that copied this one become NORMAL with no source, and the list is then
			// emptied.
			foreach(CDBlockBound b in this.copyRefManager.RefList)
			{
				b.BoundType = BoundTypeType.NORMAL;
				b.CopyBoundary = null;
			}
			copyRefManager.Clear();
		}
		public void SetCompound()
		{
			// Only the base detach runs here; Moist is not detached, unlike in Detach.
			base.Detach();
			isCompound = true;
			// A copying bound leaves its source and also resets its own type to NORMAL. Bounds
			// copying this one are then released the same way as in Detach.
			if (BoundType == BoundTypeType.COPY)
			{
				this.copyBoundary.CopyRefManager.Detach(this);
				this.copyBoundary = null;
				this.boundType = BoundTypeType.NORMAL;
			}
			foreach(CDBlockBound b in this.copyRefManager.RefList)
			{
				b.BoundType = BoundTypeType.NORMAL;
				b.CopyBoundary = null;
			}
			this.copyRefManager.Clear();
		}
		public void UnsetCompound(CDCompoundBound cb)
		{
			// Handling is taken from the compound bound only when this bound is visible, NORMAL
			// and has none of its own, and cb has one. Existing handling is therefore never
			// overwritten.
			if (Visibility != BoundVisibility.Invisible
				&& Visibility != BoundVisibility.Incompatible
				&& boundType == BoundTypeType.NORMAL
				&& Handling == null
				&& cb.Handling != null)
			{
				this.Handling = cb.Handling;
				// Registering with the handling's RefManager keeps the handling's list of users in
				// step with this assignment.
				this.Handling.RefManager.Attach(this);
				this.ReqBdClass.IsUsed = cb.ReqBdClass.IsUsed;
				this.ReqBdClass.Class = cb.ReqBdClass.Class;
			}
		}

		public override void GetRepDescr(List<MIReportTextRow> listrows, int curtab, bool isyc)
		{
			// Adiabatic, invisible and incompatible bounds add nothing to the report.
			if(!IsStructuralBoundary)
				return;
			theBoundary.GetRepDescr(listrows,curtab);
			// The required class is reported only when isyc is set and the class is in use.
			if (isyc&&reqBdClass.IsUsed)
			{
				listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.XI("1e9782ee-e4a1-4916-899f-d06436d6b3e0", "Föreskrivna krav"), curtab));
				reqBdClass.GetRepDescr(listrows, curtab + 1);
			}
			if (((Handling is CDBdHTopSCFloor) && ((CDBdHTopSCFloor)Handling).IsFlooring && !((CDBdHTopSCFloor)Handling).FlooringAtFixedTime)
				||
				((Handling is CDBdHTopYCGlattFloor) && ((CDBdHTopYCGlattFloor)Handling).IsFlooring && !((CDBdHTopYCGlattFloor)Handling).FlooringAtFixedTime)
				
				)
			{
				listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.X(
				        "Uttorkningskrav för block {0} använda vid golvläggning:"), 
				        Block.ToString()),
				    curtab));
				foreach(CDReqRH r in this.ListDryingReqs)
				{
					listrows.Add(MIReportTextRow.GetTextParagraph(r.ToString(), curtab+1));
				}

			}
			// ADIABATIC cannot reach this point because of the IsStructuralBoundary check. COPY
			// names its source, and NORMAL reports the base handling.
			switch(boundType)
			{
				case BoundTypeType.COPY:
					listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.XI("650ad11e-bac6-41e6-a6dd-6d7c4725bf08","Kopiera randtillstånd från: ")+this.copyBoundary.ToString(),curtab));
					break;
				case BoundTypeType.NORMAL:
					base.GetRepDescr(listrows, curtab,isyc);
					break;
			}
			if(Moist != null)
				Moist.GetRepDescr(listrows,curtab);
		}
	}
}
