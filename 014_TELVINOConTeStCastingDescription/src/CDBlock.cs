/*
 * Holds the casting settings for one geometry block and decides, from its material type and its
 * neighbours, how each of its boundary faces behaves over time. The constructor builds one
 * CDBlockBound per geometry bound segment, plus a moving bound, a compound bound, filling,
 * requirements, start temperature and screeding, and adds moisture and stress parts on request.
 * CheckBoundVisibility writes each face's visibility and hour window, looking neighbours up
 * through the casting description's BlockMapping. CheckForComputation then reads those
 * visibilities to collect error messages, so it depends on CheckBoundVisibility having run since
 * the last change. SyncWithGeo realigns the faces with changed geometry, and the UseCompoundBound
 * and IsYoungConcrete setters attach or drop boundary handlings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.MtrlManager;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.Misc;

namespace TELVINO.ConTeSt.CastingDescription
{
	/// <summary>
	/// One block of the casting description. It pairs an SGBlock with its per-face boundaries and
	/// material-dependent settings.
	/// </summary>
	[CanonicalTarget("E9069247-3C32-4F69-B153-C3AA05E34DB9", Scope.CastingDescription)]
	public class CDBlock
	{
		#region Properties
		public SGBlock Block { get; private set; }

		/// <summary>
		/// Holds one entry per geometry bound segment, in segment order. SyncWithGeo replaces the
		/// list object, so a reference held to the old list does not see later changes.
		/// </summary>
		public List<CDBlockBound> Boundaries { get; private set; }

		public CDMovingBound MovingBound { get; private set; }

		public CDCompoundBound CompoundBound { get; private set; }


		/// <summary>
		/// The constructor writes this field directly, so SyndCompoundBoundUse does not run during
		/// construction.
		/// </summary>
		private bool useCompoundBound;

		public bool UseCompoundBound
		{
			get { return useCompoundBound; }
			set
			{
				// Returning on an unchanged value keeps handlings from being attached to the
				// compound bound again and keeps SetCompound or UnsetCompound from running twice.
				if (useCompoundBound == value) return;
				useCompoundBound = value;
				SyndCompoundBoundUse();
			}
		}

		/// <summary>
		/// Maps each geometry segment to its CDBlockBound. SyncWithGeo uses it to find which
		/// boundaries can be kept when the geometry changes.
		/// </summary>
		private Dictionary<SGBlockBound, CDBlockBound> boundMapping;

		public IReadOnlyDictionary<SGBlockBound, CDBlockBound> BoundMapping { get { return boundMapping; } }

		/// <summary>
		/// Gravel and Soil have no case in either switch below, so for them only the default
		/// branches run.
		/// </summary>
		[CanonicalTarget("C8AF7386-6F90-442E-A399-D7DD3AC16096", Scope.CastingDescription)]
		public enum BlockMtrlTypeEnum : int { Inactive, YoungConcrete, Screed, InactiveStress, Gravel, Soil }

		public BlockMtrlTypeEnum MtrlType { get; set; }

		/// <summary>
		/// Setting false makes the block Inactive whatever it was before, so a Screed block set to
		/// false also becomes Inactive. Setting true enables all requirements. In both cases
		/// SyncYCBoundUse then drops boundary handlings that do not fit the new type.
		/// </summary>
		public bool IsYoungConcrete
		{
			get { return MtrlType == BlockMtrlTypeEnum.YoungConcrete; }
			set
			{
				MtrlType = value ? BlockMtrlTypeEnum.YoungConcrete : BlockMtrlTypeEnum.Inactive;
				if (MtrlType == BlockMtrlTypeEnum.YoungConcrete)
					Reqs.UseAll();
				SyncYCBoundUse();
			}
		}

		public CDAbsBlockHandling Handling { get; set; }

		public CDFillingYC Filling { get; private set; }

		public CDBlockReqs Reqs { get; private set; }

		public CDStartTemp StartTemp { get; private set; }

		public CDBlockME Moist { get; private set; }

		public bool IsMoist { get { return Moist != null; } }

		/// <summary>
		/// Is false when there is no moisture part or no Handling, because the null-conditional
		/// yields null and null is not equal to true.
		/// </summary>
		public bool SupportMoist { get { return Moist != null && Handling?.SupportMoisture == true; } }

		/// <summary>
		/// CheckBoundVisibility hides a screed face that touches this block when the neighbour is
		/// also screed.
		/// </summary>
		public CDBlock DependentOnBlock { get; set; }

		/// <summary>
		/// Unlike IsYoungConcrete, this setter does not run SyncYCBoundUse, so boundary handlings
		/// stay as they are. Setting true limits the requirements to moisture only.
		/// </summary>
		public bool IsScreed
		{
			get { return MtrlType == BlockMtrlTypeEnum.Screed; }
			set
			{
				MtrlType = value ? BlockMtrlTypeEnum.Screed : BlockMtrlTypeEnum.Inactive;
				if (MtrlType == BlockMtrlTypeEnum.Screed)
					Reqs.UseOnlyMoist();
			}
		}

		public CDScreeding Screeding { get; private set; }

		/// <summary>
		/// The getter also counts young concrete as stressed. The setter never produces
		/// YoungConcrete, so setting true on a young-concrete block turns it into InactiveStress.
		/// </summary>
		public bool IsStress
		{
			get { return MtrlType == BlockMtrlTypeEnum.InactiveStress || MtrlType == BlockMtrlTypeEnum.YoungConcrete; }
			set
			{
				MtrlType = value ? BlockMtrlTypeEnum.InactiveStress : BlockMtrlTypeEnum.Inactive;
			}
		}

		public CDBlockStress Stress { get; private set; }

		#endregion

		/// <summary>
		/// Only Screeding is created here. Block, Boundaries and every other property stay null.
		/// </summary>
		protected CDBlock(CanonicalTargetAttribute ct)
		{
			Screeding = new CDScreeding(this);
		}

		/// <summary>
		/// The moist and stress flags decide whether Moist and Stress exist. They are also passed
		/// to every boundary and to the requirements, so these parts agree from the start.
		/// </summary>
		public CDBlock(SGBlock b, bool moist, bool stress)
		{
			Block = b;
			Boundaries = new List<CDBlockBound>();
			boundMapping = new Dictionary<SGBlockBound, CDBlockBound>();
			foreach (SGBlockBound sb in Block.BoundSegments)
			{
				var bound = new CDBlockBound(sb, this, moist);
				Boundaries.Add(bound);
				boundMapping[sb] = bound;
			}
			MovingBound = new CDMovingBound(b.MovingBound, this);
			CompoundBound = new CDCompoundBound(b.CompoundBound, this);
			// The compound bound is off at first, so each face keeps its own handling until
			// UseCompoundBound is set.
			useCompoundBound = false;
			MtrlType = BlockMtrlTypeEnum.Inactive;
			Filling = new CDFillingYC(b);
			Handling = null;
			Reqs = new CDBlockReqs(moist, stress);
			StartTemp = new CDStartTemp();
			Filling.CheckFillingTime();
			Screeding = new CDScreeding(this);
			if (moist)
			{
				Moist = new CDBlockME(this);
			}
			if (stress)
			{
				Stress = new CDBlockStress(this);
			}
		}

		/// <summary>
		/// Times are relative hours. -1 stands in TimeFrom or TimeUntil when the relevant screeding
		/// timing is not FixedTime. A neighbour whose type matches no inner case, Gravel or Soil,
		/// leaves that face's earlier visibility untouched.
		/// </summary>
		public void CheckBoundVisibility(CDCastingDescription cd, bool isfree)
		{
			switch (MtrlType)
			{
				case BlockMtrlTypeEnum.YoungConcrete:
					// An instant filling has no moving bound. Otherwise the moving bound shows
					// from the filling's start until its stop.
					if (Filling.Type == CDFillingYC.FillingType.Instant)
					{
						MovingBound.Visibility = CDAbsBound.BoundVisibility.Invisible;
					}
					else
					{
						MovingBound.Visibility = CDAbsBound.BoundVisibility.VisibleBetween;
						MovingBound.TimeFrom = Filling.StartTime.RelTotalHours;
						MovingBound.TimeUntil = Filling.StopTime;
					}
					foreach (CDBlockBound b in Boundaries)
					{
						SGBlock ob = b.GetOtherSideBlock();
						// A face with no neighbouring block is exposed from the filling start
						// onwards with no end time.
						if (ob == null)
						{
							b.Visibility = CDAbsBound.BoundVisibility.VisibleFrom;
							b.TimeFrom = Filling.StartTime.RelTotalHours;
							continue;
						}

						CDBlock aob = cd.BlockMapping[ob];
						switch (aob.MtrlType)
						{
							case CDBlock.BlockMtrlTypeEnum.YoungConcrete:
								// The two filling windows may touch but not overlap. For example,
								// this block filling 0–10 h and the neighbour 10–20 h passes
								// because 10 <= 10. With 5–15 h against 10–20 h, neither test
								// holds, so the face is marked Incompatible.
								if (Filling.StartTime.RelTotalHours >= aob.Filling.StopTime || Filling.StopTime <= aob.Filling.StartTime.RelTotalHours)
								{
									// When this filling starts before the neighbour starts, the
									// face is exposed from this block's start until the
									// neighbour's start, also when the windows only touch. When
									// both start together, or this block is filled after the
									// neighbour, the face is never exposed from this side.
									if (Filling.StartTime.RelTotalHours < aob.Filling.StartTime.RelTotalHours)
									{
										b.Visibility = CDAbsBound.BoundVisibility.VisibleBetween;
										b.TimeFrom = Filling.StartTime.RelTotalHours;
										b.TimeUntil = aob.Filling.StartTime.RelTotalHours;
									}
									else
									{
										b.Visibility = CDAbsBound.BoundVisibility.Invisible;
									}
								}
								else
								{
									b.Visibility = CDAbsBound.BoundVisibility.Incompatible;
									continue;
								}
								break;
							// Next to screed, the face is exposed from this filling's start until
							// the neighbour's screeding starts. When the screeding time is not
							// fixed, the end is -1.
							case BlockMtrlTypeEnum.Screed:
								b.Visibility = CDAbsBound.BoundVisibility.VisibleBetween;
								b.TimeFrom = Filling.StartTime.RelTotalHours;
								if (aob.Screeding.TimingType == CDScreeding.ScreedingTimingType.FixedTime)
								{
									b.TimeUntil = aob.Screeding.StartTime.RelTotalHours;
								}
								else
								{
									b.TimeUntil = -1;
								}
								break;
							case BlockMtrlTypeEnum.Inactive:
							case BlockMtrlTypeEnum.InactiveStress:
								b.Visibility = CDAbsBound.BoundVisibility.Invisible;
								break;
						}
					}
					break;
				case BlockMtrlTypeEnum.Screed:
					// Screed has no moving bound. Its outer faces become exposed when screeding
					// starts, or at -1 when that time is not fixed.
					MovingBound.Visibility = CDAbsBound.BoundVisibility.Invisible;

					foreach (CDBlockBound b in Boundaries)
					{
						SGBlock ob = b.GetOtherSideBlock();
						if (ob == null)
						{
							b.Visibility = CDAbsBound.BoundVisibility.VisibleFrom;
							if (Screeding.TimingType == CDScreeding.ScreedingTimingType.FixedTime)
							{
								b.TimeFrom = Screeding.StartTime.RelTotalHours;
							}
							else
							{
								b.TimeFrom = -1;
							}
							continue;
						}

						CDBlock aob = cd.BlockMapping[ob];
						switch (aob.MtrlType)
						{
							case CDBlock.BlockMtrlTypeEnum.YoungConcrete:
								b.Visibility = CDAbsBound.BoundVisibility.Invisible;
								break;
							case BlockMtrlTypeEnum.Screed:
								// The face towards the screed block this one depends on is hidden.
								// A face towards any other screed block is exposed between the two
								// screeding start times.
								if (aob == DependentOnBlock)
								{
									b.Visibility = CDAbsBound.BoundVisibility.Invisible;
								}
								else
								{
									b.Visibility = CDAbsBound.BoundVisibility.VisibleBetween;
									if (Screeding.TimingType == CDScreeding.ScreedingTimingType.FixedTime)
									{
										b.TimeFrom = Screeding.StartTime.RelTotalHours;
									}
									else
									{
										b.TimeFrom = -1;
									}
									if (aob.Screeding.TimingType == CDScreeding.ScreedingTimingType.FixedTime)
									{
										b.TimeUntil = aob.Screeding.StartTime.RelTotalHours;
									}
									else
									{
										b.TimeUntil = -1;
									}
								}
								break;
							case BlockMtrlTypeEnum.Inactive:
							case BlockMtrlTypeEnum.InactiveStress:
								b.Visibility = CDAbsBound.BoundVisibility.Invisible;
								break;
						}
					}
					break;
				// Outer faces of an inactive block are visible throughout. A face towards young
				// concrete is visible only until that neighbour starts filling. For example, a
				// start at 24 h gives VisibleUntil 24, while a start at 0 h hides the face at
				// once.
				case BlockMtrlTypeEnum.Inactive:
				case BlockMtrlTypeEnum.InactiveStress:
					MovingBound.Visibility = CDAbsBound.BoundVisibility.Invisible;
					foreach (CDBlockBound b in Boundaries)
					{
						SGBlock ob = b.GetOtherSideBlock();
						if (ob == null)
						{
							b.Visibility = CDAbsBound.BoundVisibility.Visible;
							continue;
						}
						CDBlock aob = cd.BlockMapping[ob];
						switch (aob.MtrlType)
						{
							case CDBlock.BlockMtrlTypeEnum.YoungConcrete:
								if (aob.Filling.StartTime.RelTotalHours > 0)
								{
									b.Visibility = CDAbsBound.BoundVisibility.VisibleUntil;
									b.TimeUntil = aob.Filling.StartTime.RelTotalHours;
								}
								else
								{
									b.Visibility = CDAbsBound.BoundVisibility.Invisible;
								}
								break;
							case BlockMtrlTypeEnum.Screed:
								b.Visibility = CDAbsBound.BoundVisibility.VisibleUntil;
								if (aob.Screeding.TimingType == CDScreeding.ScreedingTimingType.FixedTime)
								{
									b.TimeUntil = aob.Screeding.StartTime.RelTotalHours;
								}
								else
								{
									b.TimeUntil = -1;
								}
								break;
							case BlockMtrlTypeEnum.Inactive:
							case BlockMtrlTypeEnum.InactiveStress:
								b.Visibility = CDAbsBound.BoundVisibility.Invisible;
								break;
						}
					}
					break;
				default:
					break;
			}
			// Set from the flag for every material type, including those the switch does not
			// handle.
			CompoundBound.Visibility = useCompoundBound ?
				CDAbsBound.BoundVisibility.Visible : CDAbsBound.BoundVisibility.Invisible;
			// The moisture visibility and the isfree checks run last, after every face has its
			// visibility and window for this pass.
			if (Moist != null)
			{
				Moist.CheckBoundVisibility(cd, isfree);
			}
			MovingBound.CheckVisibility(isfree);
			Boundaries.ForEach(x => x.CheckVisibility(isfree));
		}

		/// <summary>
		/// Is true when any face is still referenced through its copy manager. A block with no
		/// faces gives false.
		/// </summary>
		public bool IsReferenced()
		{
			return Boundaries.Any(x => !x.CopyRefManager.Unreferenced);
		}

		/// <summary>
		/// The query is lazy but captures the current Boundaries list. If SyncWithGeo runs before
		/// enumeration, it still walks the replaced list. Passing null excludes no face.
		/// </summary>
		public IEnumerable<CDBlockBound> GetCopyableBlockBounds(CDBlockBound notthisone)
		{
			return Boundaries.Where(x => x != notthisone && x.CanBeCopied);
		}

		/// <summary>
		/// Appends messages of the form "block : text" or "block : boundary : text" and never
		/// clears the list. It reads face visibilities, so they must be current from
		/// CheckBoundVisibility.
		/// </summary>
		public void CheckForComputation(List<string> errors)
		{
			// A missing block handling is reported for every material type, Inactive included.
			if (Handling == null)
				errors.Add(string.Format("{0} : {1}", Block.Name, Xlator.XI("1e247d8d-7313-4fdf-b7f6-8d83acfd6523", "Blocktyp ej vald"))); 

			switch (MtrlType)
			{
				case BlockMtrlTypeEnum.YoungConcrete:
					Reqs.CheckForComputation(errors, this);
					// The cast assumes a young-concrete block's Handling is a CDBlHYoungConcrete.
					// It throws InvalidCastException for another handling type. A null Handling,
					// a case already reported above, is skipped.
					if (Handling != null && Reqs.ReqExp.IsUsed && !Reqs.ReqExp.IsOK(((CDBlHYoungConcrete)Handling).MaterialDescr.EditObj))
						errors.Add(string.Format("{0} : {1}", Block.Name, Xlator.XI("07a875c3-90d6-4df0-9aea-dfb3c38a6bd0", "Vald betong uppfyller ej beständighetskravet"))); 
					if (Handling != null && Reqs.ReqStrengthClass.IsUsed && !Reqs.ReqStrengthClass.IsOK(((CDBlHYoungConcrete)Handling).MaterialDescr.EditObj))
						errors.Add(string.Format("{0} : {1}", Block.Name, Xlator.XI("5b9078c6-1c11-4ba8-b2a8-a7307db5dfb5", "Vald betong uppfyller ej kravet på hållfasthetsklass"))); 
					// A moving bound needs a handling only when it is shown, which means a
					// non-instant filling.
					if (MovingBound.Visibility != CDAbsBound.BoundVisibility.Invisible)
					{
						if (MovingBound.Handling == null)
							errors.Add(string.Format("{0} : {1} : {2}", Block.Name, MovingBound.TheBoundary.Name, Xlator.XI("cbae4b73-ccb3-4bc6-8f58-f94e89d0697f", "Randtyp ej vald"))); 
					}
					// One message is added per percent-of-final-strength requirement, so two such
					// requirements give two identical messages.
					foreach (CDAbsRequirement r in Reqs.ReqList)
					{
						if (r is CDReqPercentOfFinStrength && !Reqs.ReqStrengthClass.IsUsed)
							errors.Add(string.Format("{0} : {1}", Block.Name, Xlator.XI("f84bc941-957f-412f-8664-ea568f1bd7bf", "Krav finns för procent av sluthållfasthet utan att hållfasthetsklass är vald")));
					}
					// With the compound bound in use, its handling replaces the per-face handling
					// checks, which the !UseCompoundBound test below then skips.
					if (UseCompoundBound)
					{
						if (CompoundBound.Handling == null)
							errors.Add(string.Format("{0} : {1} : {2}", Block.Name, CompoundBound.TheBoundary.Name, Xlator.XI("b8147dad-c19d-4561-8c89-9cf73a725822", "Randtyp ej vald"))); 
						else
						{
							if (CompoundBound.Handling.UsesFinStrength && !Reqs.ReqStrengthClass.IsUsed)
								errors.Add(string.Format("{0} : {1} : {2}", Block.Name, CompoundBound.TheBoundary.Name, Xlator.XI("12284eb7-4113-45c9-8b3d-18309ccc9115", "Randtyp övervakar procent av sluthållfasthet utan att hållfasthetsklass är vald för blocket"))); 
							if (CompoundBound.Handling.UsesBdClass && !CompoundBound.ReqBdClass.IsUsed)
								errors.Add(string.Format("{0} : {1} : {2}", Block.Name, CompoundBound.TheBoundary.Name, Xlator.XI("5a33226d-b92f-400b-9de5-7ef9d8be0d90", "Randtyp övervakar härdningskrav för rand utan att härdningskravet är specificerat"))); 
						}
					}
					foreach (CDBlockBound b in Boundaries)
					{
						b.CheckForComputation(errors);
						if (b.Visibility == CDAbsBound.BoundVisibility.Incompatible)
							errors.Add(string.Format("{0} : {1} : {2}", Block.Name, b.TheBoundary.Name, Xlator.XI("98dbaff1-c7fe-4a5f-8235-982f170244be", "Felaktig rand - angränsande block fylls på felaktigt i förhållande till varandra"))); 
						// Only faces exposed at some time need a handling. Incompatible faces are
						// already reported and invisible faces need none. COPY faces need a source
						// boundary instead of a handling.
						if (b.Visibility != CDAbsBound.BoundVisibility.Incompatible &&
							b.Visibility != CDAbsBound.BoundVisibility.Invisible && !UseCompoundBound)
						{
							switch(b.BoundType)
							{
								case CDBlockBound.BoundTypeType.NORMAL:
									if (b.Handling == null)
										errors.Add(string.Format("{0} : {1} : {2}", Block.Name, b.TheBoundary.Name, Xlator.XI("54722505-5489-45e1-97b5-5827ff946f55", "Randtyp ej vald"))); 
									else
									{
										if (b.Handling.UsesFinStrength && !Reqs.ReqStrengthClass.IsUsed)
											errors.Add(string.Format("{0} : {1} : {2}", Block.Name, b.TheBoundary.Name, Xlator.XI("a45aace5-319c-4e72-a173-d224a558ac59", "Randtyp övervakar procent av sluthållfasthet utan att hållfasthetsklass är vald för blocket"))); 
										if (b.Handling.UsesBdClass && !b.ReqBdClass.IsUsed)
											errors.Add(string.Format("{0} : {1} : {2}", Block.Name, b.TheBoundary.Name, Xlator.XI("fa991346-9329-43c9-b834-c2f3befd3335", "Randtyp övervakar härdningskrav för rand utan att härdningskravet är specificerat"))); 
									}
									break;
								case CDBlockBound.BoundTypeType.COPY:
									if (b.CopyBoundary == null)
										errors.Add(string.Format("{0} : {1} : {2}", Block.Name, b.TheBoundary.Name, Xlator.XI("363ede0a-5271-4325-8738-3dbec246ff66", "Rand ej vald för kopiering av randtillstånd"))); 
									break;
							}
						}
						// The moisture part of a face is checked even when the compound bound is
						// used, because this test does not look at UseCompoundBound.
						if (b.Visibility != CDAbsBound.BoundVisibility.Incompatible && b.Moist != null
							&& b.Moist.Visibility == CDAbsBound.BoundVisibility.Visible && b.Moist.Handling == null)
							errors.Add(string.Format("{0} : {1} : {2}", Block.Name, b.TheBoundary.Name, Xlator.X("Kompletterande randtyp som ersätter blockkontakt i fuktberäkning ej vald")));
					}

					// The filling is checked only for young concrete, since other types do not
					// fill.
					Filling.CheckForComputation(errors, Block.Name.ToString());
					break;
				// Screed runs the same face checks as young concrete, but without the
				// strength-class and hardening-class rules, and adds the screeding checks.
				case BlockMtrlTypeEnum.Screed:
					Reqs.CheckForComputation(errors, this);
					Screeding.CheckForComputation(errors);
					if (UseCompoundBound)
					{
						if (CompoundBound.Handling == null)
							errors.Add(string.Format("{0} : {1} : {2}", Block.Name, CompoundBound.TheBoundary.Name, Xlator.XI("e905a9b5-93c7-46a1-baa6-4fcce07c2036", "Randtyp ej vald"))); 
					}
					foreach (CDBlockBound b in Boundaries)
					{
						b.CheckForComputation(errors);
						if (b.Visibility == CDAbsBound.BoundVisibility.Incompatible)
							errors.Add(string.Format("{0} : {1} : {2}", Block.Name, b.TheBoundary.Name, Xlator.XI("3a7074ed-1c90-4558-b04d-1b7e8840156f", "Felaktig rand - angränsande block fylls på felaktigt i förhållande till varandra"))); 
						if (b.Visibility != CDAbsBound.BoundVisibility.Incompatible &&
							b.Visibility != CDAbsBound.BoundVisibility.Invisible && !UseCompoundBound)
						{
							switch(b.BoundType)
							{
								case CDBlockBound.BoundTypeType.NORMAL:
									if (b.Handling == null)
										errors.Add(string.Format("{0} : {1} : {2}", Block.Name, b.TheBoundary.Name, Xlator.XI("1a192798-9656-4e6b-bf73-11b38a335c51", "Randtyp ej vald"))); 
									break;
								case CDBlockBound.BoundTypeType.COPY:
									if (b.CopyBoundary == null)
										errors.Add(string.Format("{0} : {1} : {2}", Block.Name, b.TheBoundary.Name, Xlator.XI("746c8dd6-433c-479f-aa27-1f45674003cc", "Rand ej vald för kopiering av randtillstånd"))); 
									break;
							}
						}
						if (b.Visibility != CDAbsBound.BoundVisibility.Incompatible && b.Moist != null
							&& b.Moist.Visibility == CDAbsBound.BoundVisibility.Visible && b.Moist.Handling == null)
							errors.Add(string.Format("{0} : {1} : {2}", Block.Name, b.TheBoundary.Name, Xlator.X("Kompletterande randtyp som ersätter blockkontakt i fuktberäkning ej vald")));
					}

					break;
				// Inactive blocks have no requirement checks. Only the compound bound, the faces
				// and their moisture parts are checked.
				case BlockMtrlTypeEnum.Inactive:
					if (UseCompoundBound)
					{
						if (CompoundBound.Handling == null)
							errors.Add(string.Format("{0} : {1} : {2}", Block.Name, CompoundBound.TheBoundary.Name, Xlator.X("Randtyp ej vald"))); 
					}
					foreach (CDBlockBound b in Boundaries)
					{
						b.CheckForComputation(errors);
						if (b.Visibility == CDAbsBound.BoundVisibility.Incompatible)
							errors.Add(string.Format("{0} : {1} : {2}", Block.Name, b.TheBoundary.Name, Xlator.X("Felaktig rand - angränsande block fylls på felaktigt i förhållande till varandra"))); 
						if (b.Visibility != CDAbsBound.BoundVisibility.Incompatible &&
							b.Visibility != CDAbsBound.BoundVisibility.Invisible && !UseCompoundBound)
						{
							switch(b.BoundType)
							{
								case CDBlockBound.BoundTypeType.NORMAL:
									if (b.Handling == null)
										errors.Add(string.Format("{0} : {1} : {2}", Block.Name, b.TheBoundary.Name, Xlator.X("Randtyp ej vald"))); 
									break;
								case CDBlockBound.BoundTypeType.COPY:
									if (b.CopyBoundary == null)
										errors.Add(string.Format("{0} : {1} : {2}", Block.Name, b.TheBoundary.Name, Xlator.X("Rand ej vald för kopiering av randtillstånd"))); 
									break;
							}
						}
						if (b.Visibility != CDAbsBound.BoundVisibility.Incompatible && b.Moist != null
							&& b.Moist.Visibility == CDAbsBound.BoundVisibility.Visible && b.Moist.Handling == null)
							errors.Add(string.Format("{0} : {1} : {2}", Block.Name, b.TheBoundary.Name, Xlator.X("Kompletterande randtyp som ersätter blockkontakt i fuktberäkning ej vald")));
					}
					break;
				// A null Handling is already reported above, so only a handling without stress
				// data adds this message.
				case BlockMtrlTypeEnum.InactiveStress:
					if (Handling != null && !Handling.SupportStress)
						errors.Add(string.Format("{0} : {1}", Block.Name, Xlator.X("Valt material saknar data för spänningsberäkning")));
					if (UseCompoundBound)
					{
						if (CompoundBound.Handling == null)
							errors.Add(string.Format("{0} : {1} : {2}", Block.Name, CompoundBound.TheBoundary.Name, Xlator.XI("e905a9b5-93c7-46a1-baa6-4fcce07c2036", "Randtyp ej vald"))); 
					}
					foreach (CDBlockBound b in Boundaries)
					{
						b.CheckForComputation(errors);
						if (b.Visibility == CDAbsBound.BoundVisibility.Incompatible)
							errors.Add(string.Format("{0} : {1} : {2}", Block.Name, b.TheBoundary.Name, Xlator.XI("3a7074ed-1c90-4558-b04d-1b7e8840156f", "Felaktig rand - angränsande block fylls på felaktigt i förhållande till varandra"))); 
						if (b.Visibility != CDAbsBound.BoundVisibility.Incompatible &&
							b.Visibility != CDAbsBound.BoundVisibility.Invisible && !UseCompoundBound)
						{
							switch(b.BoundType)
							{
								case CDBlockBound.BoundTypeType.NORMAL:
									if (b.Handling == null)
										errors.Add(string.Format("{0} : {1} : {2}", Block.Name, b.TheBoundary.Name, Xlator.XI("1a192798-9656-4e6b-bf73-11b38a335c51", "Randtyp ej vald"))); 
									break;
								case CDBlockBound.BoundTypeType.COPY:
									if (b.CopyBoundary == null)
										errors.Add(string.Format("{0} : {1} : {2}", Block.Name, b.TheBoundary.Name, Xlator.XI("746c8dd6-433c-479f-aa27-1f45674003cc", "Rand ej vald för kopiering av randtillstånd"))); 
									break;
							}
						}
						if (b.Visibility != CDAbsBound.BoundVisibility.Incompatible && b.Moist != null
							&& b.Moist.Visibility == CDAbsBound.BoundVisibility.Visible && b.Moist.Handling == null)
							errors.Add(string.Format("{0} : {1} : {2}", Block.Name, b.TheBoundary.Name, Xlator.X("Kompletterande randtyp som ersätter blockkontakt i fuktberäkning ej vald")));
					}
					break;
				default:
					break;
			}
			// Moisture checks run for every material type that has a moisture part.
			if (Moist != null)
			{
				Moist.CheckForComputation(errors);
			}
		}

		/// <summary>
		/// Also used as the block's subchapter title in GetRepDescr.
		/// </summary>
		public override string ToString()
		{
			return Block.Name.Name;
		}

		/// <summary>
		/// Releases the block handling's reference and then the references of every boundary, the
		/// moving bound and the compound bound. The null check lets a second call skip the block
		/// handling.
		/// </summary>
		public void Detach()
		{
			if (Handling != null)
			{
				Handling.RefManager.Detach(this);
				Handling = null;
			}
			Boundaries.ForEach(x => x.Detach());
			MovingBound.Detach();
			CompoundBound.Detach();
		}

		/// <summary>
		/// Keeps existing faces, with their settings, for segments that are still present and
		/// builds new ones for new segments. For example, with old segments A, B, C and geometry A,
		/// C, D, the A and C objects are reused, D is created, and B is detached. The new order
		/// follows the geometry.
		/// </summary>
		public void SyncWithGeo()
		{
			List<CDBlockBound> newboundaries = new List<CDBlockBound>();
			CDBlockBound b;
			foreach (SGBlockBound sb in Block.BoundSegments)
			{
				if (boundMapping.ContainsKey(sb))
				{
					b = boundMapping[sb];
					newboundaries.Add(b);
					// Removing a kept face from the old list means only the dropped faces remain
					// in it for the detach below.
					Boundaries.Remove(b);
				}
				else
				{
					// New faces take their moisture setting from the current IsMoist, not from the
					// constructor's flag.
					b = new CDBlockBound(sb, this, IsMoist);
					newboundaries.Add(b);
				}
			}
			Boundaries.ForEach(x => x.Detach());
			Boundaries = newboundaries;
			boundMapping.Clear();
			// The mapping is rebuilt from each face's TheBoundary, so it matches the new list
			// exactly.
			Boundaries.ForEach(x => boundMapping[x.TheBoundary] = x);
			Filling.CheckFillingTime();
		}

		/// <summary>
		/// When switched on, the compound bound takes the handling and hardening-class requirement
		/// of the first face, in list order, that has a handling, but only if it has none yet. For
		/// example, with faces [no handling, H2, H3] it takes H2. Every face is then marked
		/// compound. When switched off, the faces are unset with the compound bound before it is
		/// detached.
		/// </summary>
		protected void SyndCompoundBoundUse()
		{
			if (useCompoundBound)
			{
				foreach (CDBlockBound b in Boundaries)
				{
					if (CompoundBound.Handling == null && b.Handling != null)
					{
						CompoundBound.Handling = b.Handling;
						CompoundBound.Handling.RefManager.Attach(CompoundBound);
						CompoundBound.ReqBdClass.IsUsed = b.ReqBdClass.IsUsed;
						CompoundBound.ReqBdClass.Class = b.ReqBdClass.Class;
					}
					b.SetCompound();
				}
				CompoundBound.Visibility = CDAbsBound.BoundVisibility.Visible;
			}
			else
			{
				Boundaries.ForEach(x => x.UnsetCompound(CompoundBound));
				CompoundBound.Detach();
				CompoundBound.Visibility = CDAbsBound.BoundVisibility.Invisible;
			}
		}

		/// <summary>
		/// The IsYoungConcrete setter calls this. It drops and dereferences each face or compound
		/// handling whose CanYC or CanNonYC flag rejects the current type. The moving bound's
		/// handling is not touched.
		/// </summary>
		protected void SyncYCBoundUse()
		{
			if (IsYoungConcrete)
			{
				foreach (CDBlockBound b in Boundaries)
				{
					if (b.Handling != null && !b.Handling.CanYC)
					{
						b.Handling.RefManager.Detach(b);
						b.Handling = null;
					}
				}
				if (CompoundBound.Handling != null && !CompoundBound.Handling.CanYC)
				{
					CompoundBound.Handling.RefManager.Detach(CompoundBound);
					CompoundBound.Handling = null;
				}
			}
			else
			{
				foreach (CDBlockBound b in Boundaries)
				{
					if (b.Handling != null && !b.Handling.CanNonYC)
					{
						b.Handling.RefManager.Detach(b);
						b.Handling = null;
					}
				}
				if (CompoundBound.Handling != null && !CompoundBound.Handling.CanNonYC)
				{
					CompoundBound.Handling.RefManager.Detach(CompoundBound);
					CompoundBound.Handling = null;
				}
			}
		}

		/// <summary>
		/// Adds report rows: filling for young concrete, start temperature otherwise, then either
		/// the compound bound or the structural faces, and then the moving bound when it is shown.
		/// </summary>
		public void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
		{
			listrows.Add(MIReportTextRow.GetSubChapter(ToString()));
			Block.GetRepDescr(listrows, curtab);
			if (IsYoungConcrete)
				listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.XI("dff01735-faf1-4ae2-b4c2-d5a55f32f0b7", "Ung betong"), curtab)); 
			if (Handling != null)
				listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.XI("b8e3bc4c-155d-47db-a4ef-e2662c621e76", "Blocktyp : {0}"), Handling.ToString()), curtab)); 
			if (IsYoungConcrete)
			{
				Filling.GetRepDescr(listrows, curtab);
			}
			if (!IsYoungConcrete)
			{	
				StartTemp.GetRepDescr(listrows, curtab);
			}
			// Screed reports its screeding instead of the block moisture part, although both exist
			// for a moist screed block.
			if (IsMoist)
			{
				if (IsScreed)
				{
					Screeding.GetRepDescr(listrows, curtab);
				}
				else
				{
					Moist.GetRepDescr(listrows, curtab);
				}
			}
			if (IsStress)
			{
				listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.X("Deltar i spännngsberäkning"), curtab));
			}
			if (useCompoundBound)
			{
				listrows.Add(MIReportTextRow.GetSubSubChapter(CompoundBound.ToString()));
				CompoundBound.GetRepDescr(listrows, curtab, IsYoungConcrete);
			}
			else
			{
				Boundaries.ForEach
				(	x => {
						if (x.IsStructuralBoundary)
						{	
							listrows.Add(MIReportTextRow.GetSubSubChapter(x.ToString()));
							x.GetRepDescr(listrows, curtab, IsYoungConcrete);
						}
					}
				);
			}
			// The moving bound is reported only when it was made visible, which means young
			// concrete with a non-instant filling.
			if (IsYoungConcrete && MovingBound.Visibility != CDAbsBound.BoundVisibility.Incompatible &&
				MovingBound.Visibility != CDAbsBound.BoundVisibility.Invisible)
			{
				listrows.Add(MIReportTextRow.GetSubSubChapter(MovingBound.ToString()));
				MovingBound.GetRepDescr(listrows, curtab, IsYoungConcrete);
			}
		}
	}
}
