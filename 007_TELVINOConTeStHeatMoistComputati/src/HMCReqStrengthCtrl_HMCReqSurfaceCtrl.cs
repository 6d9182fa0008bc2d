/*
 * Requirement checks run during a heat computation that decide when strength-based events occur
 * for a block. HMCReqStrengthCtrl reports one event once the block's average or minimum strength
 * reaches a target while the block's state is Awake. HMCReqSurfaceCtrl reports two events, a start
 * and a stop, from a weighted average of strength at sampled boundary points. Both read strengths
 * from the shared RSResults and the state of the HMCBlock mapped from the same CD block. Each
 * strength constructor also registers its target as a requirement level on the results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.HeatMoistComputation
{
	#region ElementStateType
	public enum ElementStateType
	{
		AwakeFromStart, Sleeping, WakingUp, Awake
	}
	#endregion // ElementStateType

	internal class HMCReqStrengthCtrl : HMCAbsReqOneEvent
	{
		#region Fields
		double ReqFcc;
		RSBlock RBlock;
		HMCBlock HBlock;
		/// <summary>
		/// Chooses whether ReqFcc is compared with the block's AveStrength or its MinStrength.
		/// </summary>
		bool IsAverage;
		#endregion // Fields

		#region Construction
		public HMCReqStrengthCtrl(CDReqStrength req, CDBlock bl, HMCHeatMoistComp hc)
			: base(new RSDoubleBasedStringSpec(bl.Block.Name.Name + ": " + req.ToString(),
				RSSourceCompTypeEnum.Heat, true), hc.Results)
		{
			ReqFcc = req.Strength;
			IsAverage = req.IsAverage;

			RBlock = hc.Results.Mesh.BlockMapping[bl.Block];
			HBlock = hc.BlockMapping[bl.Block];
			hc.Results.AddReqLevels(
				new RSReqLevel(bl.Block.Name.Name + ": " + req.ReqLevelName, ReqFcc, RSResultValueTypeEnum.Strength));
		}

		public HMCReqStrengthCtrl(CDReqStrengthClass req, CDBlock bl, bool ave, HMCHeatMoistComp hc)
			: base(new RSDoubleBasedStringSpec(bl.Block.Name.Name + ": " + req.ToString() + (ave ? Xlator.X(" (medel)") : Xlator.X(" (min)")),
				RSSourceCompTypeEnum.Heat, true), hc.Results)
		{
			ReqFcc = req.StrengthClass.Strength;
			IsAverage = ave;

			RBlock = hc.Results.Mesh.BlockMapping[bl.Block];
			HBlock = hc.BlockMapping[bl.Block];
			hc.Results.AddReqLevels(
				new RSReqLevel(bl.Block.Name.Name + ": " + req.ReqLevelName, ReqFcc, RSResultValueTypeEnum.Strength));
		}

		public HMCReqStrengthCtrl(CDReqPercentOfFinStrength req, CDBlock bl, HMCHeatMoistComp hc)
			: base(new RSDoubleBasedStringSpec(bl.Block.Name.Name + ": " + req.GetFullReqName(bl.Reqs.ReqStrengthClass.StrengthClass.Strength),
				RSSourceCompTypeEnum.Heat, true), hc.Results)
		{
			// The target is a percentage of the strength class, e.g. Percent 70 with class
			// strength 30 gives 0.7 * 30 = 21.
			ReqFcc = req.Percent / 100.0 * bl.Reqs.ReqStrengthClass.StrengthClass.Strength;
			IsAverage = req.IsAverage;

			RBlock = hc.Results.Mesh.BlockMapping[bl.Block];
			HBlock = hc.BlockMapping[bl.Block];
			hc.Results.AddReqLevels(
				new RSReqLevel(bl.Block.Name.Name + ": " + req.ReqLevelName, ReqFcc, RSResultValueTypeEnum.Strength));
		}
		#endregion // Construction

		#region Method IsFulFilled
		public override bool IsFulFilled(double t)
		{
			// Both conditions must hold, so a block that has reached the strength but is not yet
			// Awake does not fulfil the requirement.
			return
				ReqFcc <= (IsAverage ? RBlock.AveStrength : RBlock.MinStrength)
				&& HBlock.StateT == HMCBlock.BlockStateType.Awake;
		}
		#endregion // Method IsFulFilled

		#region Overrides
		public override bool Equals(Object obj)
		{
			if (obj is HMCReqStrengthCtrl) {
				HMCReqStrengthCtrl o = (HMCReqStrengthCtrl)obj;
				// ReqFcc is compared with exact double equality.
				if (this.ReqFcc != o.ReqFcc)
					return false;
				if (!Object.ReferenceEquals(this.RBlock, o.RBlock))
					return false;
				if (this.IsAverage != o.IsAverage)
					return false;
				return true;
			}
			else return false;
		}

		public override int GetHashCode()
		{
			// A constant hash stays consistent with Equals, but every instance lands in the same
			// hash bucket, so hashed lookups become linear.
			return 0;
		}
		#endregion // Overrides
	}

	internal class HMCReqSurfaceCtrl : HMCAbsReqTwoEvents
	{
		#region Fields
		Dictionary<RSLoCoTri2D, PointData> Points;
		RSBlock RBlock;
		HMCBlock HBlock;
		RSResults Results;
		double ReqFccStart;
		double ReqFccStop;
		double MaxTime;
		CDBlockBound CBB;
		#endregion // Fields

		#region Construction
		public HMCReqSurfaceCtrl(CDReqBdGlatt req, CDBlockBound bb, HMCHeatMoistComp hc)
			: base(new RSDoubleBasedStringSpec(bb.TheBoundary.Block.Name.Name + ":" + bb.TheBoundary.Name.Name
				+ ": " + Xlator.X("Glättning startar"), RSSourceCompTypeEnum.Heat, true),
				new RSDoubleBasedStringSpec(bb.TheBoundary.Block.Name.Name + ":" + bb.TheBoundary.Name.Name
						+ ": " + Xlator.X("Glättning slutar"), RSSourceCompTypeEnum.Heat, true),
				hc.Results)
		{
			CBB = bb;
			RBlock = hc.Results.Mesh.BlockMapping[CBB.TheBoundary.Block];
			HBlock = hc.BlockMapping[CBB.TheBoundary.Block];
			this.ReqFccStart = req.StartStrength;
			this.ReqFccStop = req.StopStrength;
			this.MaxTime = req.MaxTime;

			// Each generated boundary point carries a weight used later in the averaged strength.
			Dictionary<TELVINO.ConTeSt.FloatGeometry2D.GPoint, double> l = req.SamplingDef.GeneratePointWeightList(bb);
			Points = new Dictionary<RSLoCoTri2D, PointData>();
			foreach (KeyValuePair<TELVINO.ConTeSt.FloatGeometry2D.GPoint, double> wp in l) {
				RSLoCoTri2D loco = null;
				// First is used only for the side effect of its predicate, which stores the first
				// non-null local coordinate into loco. If no element contains the point, First
				// throws InvalidOperationException. Points that fall on the same coordinate key
				// overwrite each other, so only the last weight is kept.
				RBlock.ListElements.First(x => (loco = x.GetLoCoTest(wp.Key)) != null);
				Points[loco] = new PointData(wp.Value);
			}

			Results = hc.Results;
		}
		#endregion // Construction

		#region Method IsFulFilled1
		public override bool IsFulFilled1(double t)
		{
			// Points are refreshed before the state check, so they keep tracking strength while
			// the block is not Awake.
			foreach (KeyValuePair<RSLoCoTri2D, PointData> wd in Points)
				wd.Value.Update(wd.Key.Get(Results.Strength.Cache));

			if (HBlock.StateT == HMCBlock.BlockStateType.Awake) {
				double sum_wfcc = 0.0;
				double sum_w = 0.0;
				foreach (KeyValuePair<RSLoCoTri2D, PointData> wd in Points)
					wd.Value.CollectFcc(ref sum_wfcc, ref sum_w);
				// Weighted mean, e.g. weights 1 and 3 with strengths 10 and 20 give (10 + 60) / 4
				// = 17.5. With no points or zero total weight the division yields NaN, and the
				// comparison returns false.
				return (sum_wfcc / sum_w) >= ReqFccStart;
			}
			else {
				return false;
			}
		}
		#endregion // Method IsFulFilled1

		#region Method IsFulFilled2
		public override bool IsFulFilled2(double t)
		{
			foreach (KeyValuePair<RSLoCoTri2D, PointData> wd in Points)
				wd.Value.Update(wd.Key.Get(Results.Strength.Cache));

			if (HBlock.StateT == HMCBlock.BlockStateType.Awake) {
				double sum_wfcc = 0.0;
				double sum_w = 0.0;
				foreach (KeyValuePair<RSLoCoTri2D, PointData> wd in Points)
					wd.Value.CollectFcc(ref sum_wfcc, ref sum_w);
				// The stop event also fires once MaxTime has passed since FFTime1, even if
				// ReqFccStop has not been reached.
				return (sum_wfcc / sum_w) >= ReqFccStop || t >= this.FFTime1 + MaxTime;
			}
			else {
				return false;
			}
		}
		#endregion // Method IsFulFilled2

		#region Overrides
		public override bool Equals(Object obj)
		{
			if (obj is HMCReqSurfaceCtrl) {
				HMCReqSurfaceCtrl o = (HMCReqSurfaceCtrl)obj;
				// Equality depends only on the boundary object, so two controls on the same
				// boundary with different strengths compare equal.
				if (!Object.ReferenceEquals(this.CBB, o.CBB))
					return false;

				return true;
			}
			else return false;
		}

		public override int GetHashCode()
		{
			return 0;
		}
		#endregion // Overrides

		#region Class PointData
		/// <summary>
		/// Holds a point's weight and its last valid strength, which starts at 0 before the first
		/// update.
		/// </summary>
		private class PointData
		{
			public double Weight { private set; get; }

			public double Fcc { set; get; }

			public PointData(double w)
			{
				Weight = w;
				Fcc = 0.0;
			}

			public void CollectFcc(ref double sumwfcc, ref double sumw)
			{
				sumwfcc += Fcc * Weight;
				sumw += Weight;
			}

			public void Update(double fcc)
			{
				// A NaN reading is ignored, and the previous strength is kept.
				if (Double.IsNaN(fcc))
					return;
				Fcc = fcc;
			}
		}
		#endregion // Class PointData
	}
}
