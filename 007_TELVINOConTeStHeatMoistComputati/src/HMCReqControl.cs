/*
 * Tracks requirements during a heat and moisture run and adds to the results' event list the time
 * each requirement is met. Check records a fulfilment time, FireEvent reports it once, CanDelete
 * turns true after reporting, and SupervisionEnd reports any event still unreported with time -1.
 * One-event controls hold a single time; two-event controls test their second condition only after
 * the first has a time. The concrete controls read weighted sample points on a boundary, or
 * block-wide maturity, and report fulfilment only while the block state is Awake.
 */
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Results;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TELVINO.ConTeSt.HeatMoistComputation
{
	abstract public class HMCAbsReqCtrl
	{
		/// <summary>
		/// Receives the fulfilment time, or -1 when supervision ends before the requirement was
		/// met.
		/// </summary>
		public delegate void ReqFulfilledDel ( double t );
		public abstract void Check ( double t );
		public abstract void FireEvent ();
		public abstract bool CanDelete ();
		public abstract void SupervisionEnd ();
	}

	abstract public class HMCAbsReqOneEvent : HMCAbsReqCtrl
	{
		/// <summary>
		/// Public field, so outside code can add handlers; the constructor adds one only when a
		/// spec is given.
		/// </summary>
		public ReqFulfilledDel ReqFulfilledNotify;
		public abstract bool IsFulFilled ( double t );
		public RSDoubleBasedStringSpec Spec { get; private set; }
		public double FFTime { get; private set; }
		public bool Fired { get; private set; }

		public HMCAbsReqOneEvent ( RSDoubleBasedStringSpec spec, RSResults results )
		{
			Spec = spec;
			// NaN means "not yet fulfilled"; FireEvent tests for it.
			FFTime = Double.NaN;
			Fired = false;
			if ( Spec != null )
			{
				// With a null spec no handler is attached, so FireEvent and SupervisionEnd just
				// set Fired unless outside code has subscribed.
				ReqFulfilledNotify += ( double t ) =>
				 {
					 results.ListEvents.Add(new RSDoubleBasedString(t, Spec));
				 };
			}
		}
		/// <summary>
		/// Every step on which the condition holds overwrites FFTime, so if several Check calls
		/// come before FireEvent, the latest time is the one reported.
		/// </summary>
		public override void Check ( double t )
		{
			if ( IsFulFilled( t ) )
			{
				FFTime = t;
			}
		}
		public override void FireEvent ()
		{
			// The Fired flag makes sure each control reports at most once, even if Check keeps
			// finding the condition true.
			if ( !Double.IsNaN(FFTime) && !Fired )
			{
				ReqFulfilledNotify?.Invoke(FFTime);
				Fired = true;
			}
		}
		public override bool CanDelete ()
		{
			return Fired;
		}
		public override void SupervisionEnd ()
		{
			if ( !Fired )
			{
				// The time -1 marks a requirement that was never met while it was supervised.
				ReqFulfilledNotify?.Invoke(-1);
				Fired = true;
			}
		}
	}
	abstract public class HMCAbsReqTwoEvents : HMCAbsReqCtrl
	{
		public ReqFulfilledDel ReqFulfilledNotify1 { get; set; }
		public ReqFulfilledDel ReqFulfilledNotify2 { get; set; }
		public RSDoubleBasedStringSpec Spec1 { get; protected set; }
		public double FFTime1 { get; private set; }
		public bool Fired1 { get; private set; }
		public RSDoubleBasedStringSpec Spec2 { get; protected set; }
		public double FFTime2 { get; private set; }
		public bool Fired2 { get; private set; }

		public abstract bool IsFulFilled1 ( double t );
		public abstract bool IsFulFilled2 ( double t );

		public HMCAbsReqTwoEvents ( RSDoubleBasedStringSpec spec1, RSDoubleBasedStringSpec spec2, RSResults results )
		{
			Spec1 = spec1;
			FFTime1 = double.NaN;
			Fired1 = false;
			// The handler reads Spec2 when it is invoked, not when it is attached, so replacing
			// Spec2 later changes the text of the recorded event.
			ReqFulfilledNotify1 += ( double t ) =>
			{
				results.ListEvents.Add(new RSDoubleBasedString(t, Spec1));
			};
			Spec2 = spec2;
			FFTime2 = double.NaN;
			Fired2 = false;
			ReqFulfilledNotify2 += ( double t ) =>
			{
				results.ListEvents.Add(new RSDoubleBasedString(t, Spec2));
			};
		}
		public override void Check ( double t )
		{
			// Both conditions are never tested on the same step: the second is evaluated only from
			// the step after FFTime1 has been set.
			if ( Double.IsNaN(FFTime1) )
			{
				if ( IsFulFilled1(t) )
				{ 
					FFTime1 = t;
				}
			}
			else
			{
				// After FFTime2 is set, later Check calls keep testing and may overwrite it until
				// FireEvent reports it.
				if ( IsFulFilled2(t) )
				{ 
					FFTime2 = t;
				}
			}
		}
		public override void FireEvent ()
		{
			// Both events may be reported in one call if both times were found before FireEvent
			// ran.
			if ( !Double.IsNaN(FFTime1) && !Fired1 )
			{ 
				ReqFulfilledNotify1?.Invoke(FFTime1);
				Fired1 = true;
			}
			if ( !Double.IsNaN(FFTime2) && !Fired2 )
			{ 
				ReqFulfilledNotify2?.Invoke(FFTime2);
				Fired2 = true;
			}
		}
		public override bool CanDelete ()
		{
			return Fired1 && Fired2;
		}
		public override void SupervisionEnd ()
		{
			if ( !Fired1 )
			{
				ReqFulfilledNotify1?.Invoke(-1);
				Fired1 = true;
			}
			if ( !Fired2 )
			{
				ReqFulfilledNotify2?.Invoke(-1);
				Fired2 = true;
			}
		}
	}

	/// <summary>
	/// Class 1 needs every sample point to stay long enough at or above the temperature limit; the
	/// other classes need a weighted mean strength of at least a fraction of the block's strength
	/// class.
	/// </summary>
	class HMCReqBdClassCtrl : HMCAbsReqOneEvent
	{
		class PointData
		{
			readonly double TempLimit = 5;
			double LastTemp;
			double LastTime;
			public double Weight { get; private set; }
			public double TimeAboveLimit { get; set; }
			public double Fcc { get; set; }
			public PointData ( double w )
			{
				Weight = w;
				TimeAboveLimit = 0;
				Fcc = 0;
				TimeAboveLimit = 0;
				LastTime = double.NaN;
			}
			/// <summary>
			/// Adds this point's weighted strength and its weight to running totals; the caller
			/// divides them to get the weighted mean.
			/// </summary>
			public void CollectFcc ( ref double sumwfcc, ref double sumw )
			{
				sumwfcc += Fcc * Weight;
				sumw += Weight;
			}
			public void Update ( double temp, double fcc, double time )
			{
				// A NaN sample is skipped completely and LastTime is not advanced, so the next
				// valid sample integrates across the gap.
				if ( double.IsNaN(fcc) || double.IsNaN(temp) ) return;
				// The first valid sample only sets LastTime and LastTemp; no time is counted for
				// it.
				if ( !double.IsNaN(LastTime) )
				{
					if ( LastTemp >= TempLimit )
					{
						if ( temp >= TempLimit )
						{
							TimeAboveLimit += time - LastTime;
						}
						else
						{
							// Counts only the part of the interval before the temperature falls
							// below the limit, by linear interpolation: LastTemp 7, temp 3, step 2
							// gives 2*(7-5)/(7-3)=1.
							TimeAboveLimit += (time - LastTime) * (LastTemp - TempLimit ) / (LastTemp - temp);
						}
					}
					else
					{
						if ( temp >= TempLimit )
						{
							// Counts only the part after the temperature crosses the limit upward:
							// LastTemp 3, temp 7, step 2 gives 2*(7-5)/(7-3)=1.
							TimeAboveLimit += (time-LastTime) * (temp-TempLimit) / (temp-LastTemp);
						}
					}
				}
				Fcc = fcc;
				LastTime = time;
				LastTemp = temp;
			}
		}
		private Dictionary<RSLoCoTri2D, PointData> Points;
		RSBlock RBlock;
		HMCBlock HBlock;
		RSResults Results;
		public MBoundClass BdClass { get; set; }
		private double ReqFcc;
		private CDBlockBound CBB;


		public HMCReqBdClassCtrl ( CDReqBdClass req, CDBlockBound bb, HMCHeatMoistComp hc ) : 
			base( new RSDoubleBasedStringSpec(bb.TheBoundary.Block.Name.Name + ":" + bb.TheBoundary.Name.Name + ": " + req.ToString(),RSSourceCompTypeEnum.Heat,true), hc.Results)
		{
			CBB = bb;
			RBlock = hc.Results.Mesh.BlockMapping[bb.TheBoundary.Block];
			HBlock = hc.BlockMapping[bb.TheBoundary.Block];
			BdClass = req.Class;
			// Each sampling point is matched to the first mesh element that accepts it; loco is
			// assigned inside the predicate, so after First it holds that element's local
			// coordinates, which become the dictionary key.
			Dictionary<GPoint, double> PointWeights = req.SamplingDef.GeneratePointWeightList(bb);
			Points = new Dictionary<RSLoCoTri2D, PointData>();
			foreach (KeyValuePair<GPoint,double> wp in PointWeights)
			{
				RSLoCoTri2D loco = null; 
				RBlock.ListElements.First( x => { return ( loco = x.GetLoCoTest(wp.Key)) != null; });
				Points[loco] = new PointData(wp.Value);
			}
			Results = hc.Results;
			ReqFcc = hc.Descr.BlockMapping[bb.TheBoundary.Block].Reqs.ReqStrengthClass.StrengthClass.Strength;
			// The required strength is a fraction of the class strength. Class 1 has no factor
			// because it uses the time-above-temperature rule instead.
			switch ( BdClass.BdClass )
			{
				// Example: a strength of 30 with class 3 gives a required mean of 15.
				case MBoundClass.BdClassType.BdClass2: ReqFcc *= 0.35; break;
				case MBoundClass.BdClassType.BdClass3: ReqFcc *= 0.50; break;
				case MBoundClass.BdClassType.BdClass4: ReqFcc *= 0.70; break;
			}
		}

		override public bool IsFulFilled( double t )
		{
			foreach ( KeyValuePair<RSLoCoTri2D, PointData> pd in Points )
			{
				// Samples are updated even when the block is not Awake, so time above the limit
				// keeps accumulating before fulfilment can be reported.
				pd.Value.Update(pd.Key.Get(Results.Temperature.Cache), pd.Key.Get(Results.Strength.Cache), t);
			}
			if ( HBlock.StateT != HMCBlock.BlockStateType.Awake ) return false;
			if ( BdClass.BdClass == MBoundClass.BdClassType.BcClass1 )
			{
				// For class 1, every point needs at least 12 time units at or above the temperature
				// limit.
				return !Points.Any( (x) => { return x.Value.TimeAboveLimit < 12; } );
			}
			double STotal = 0;
			double SWeights = 0;
			foreach ( KeyValuePair<RSLoCoTri2D, PointData> pd in Points )
			{
				pd.Value.CollectFcc(ref STotal, ref SWeights);
			}
			// Weighted mean strength over the sample points, compared with the scaled requirement.
			return STotal / SWeights >= ReqFcc;
		}
		/// <summary>
		/// Two controls are equal when they watch the same block boundary, whatever their class.
		/// </summary>
		public override bool Equals ( object obj )
		{
			if ( obj is HMCReqBdClassCtrl )
			{
				HMCReqBdClassCtrl other = (HMCReqBdClassCtrl)obj;
				if ( CBB != other.CBB ) return false;
				return true;
			}
			return false;
		}
		public override int GetHashCode ()
		{
			return 0;
		}
	}

	/// <summary>
	/// The first event fires when the weighted mean strength reaches StartStrength. The second
	/// fires when it reaches StopStrength, or once MaxTime has passed since the first event.
	/// </summary>
	class HMCReqBdGlattCtrl : HMCAbsReqTwoEvents
	{
		CDReqBdGlatt ReqGlatt;
		class PointData
		{
			public double Weight { get; private set; }
			public double Fcc { get; set; }
			public PointData ( double w )
			{
				Weight = w;
				Fcc = 0;
			}
			public void CollectFcc ( ref double sumwfcc, ref double sumw )
			{
				sumwfcc += Fcc * Weight;
				sumw += Weight;
			}
			public void Update ( double fcc, double time )
			{
				// A NaN strength keeps the previous value; the time argument is not used.
				if ( double.IsNaN(fcc) ) return;
				Fcc = fcc;
			}
		}
		private Dictionary<RSLoCoTri2D, PointData> Points;
		RSBlock RBlock;
		HMCBlock HBlock;
		RSResults Results;
		private CDBlockBound CBB;


		public HMCReqBdGlattCtrl ( CDReqBdGlatt req, CDBlockBound bb, HMCHeatMoistComp hc ) :
			base(new RSDoubleBasedStringSpec(bb.TheBoundary.Block.Name.Name + ":" + bb.TheBoundary.Name.Name + ": " + req.GetStartDescr(),RSSourceCompTypeEnum.Heat,true),
                 new RSDoubleBasedStringSpec(bb.TheBoundary.Block.Name.Name + ":" + bb.TheBoundary.Name.Name + ": " + req.GetStopDescrFcc(),RSSourceCompTypeEnum.Heat,true),hc.Results)

		{
			CBB = bb;
			RBlock = hc.Results.Mesh.BlockMapping[bb.TheBoundary.Block];
			HBlock = hc.BlockMapping[bb.TheBoundary.Block];
			ReqGlatt = req;
			Dictionary<GPoint, double> PointWeights = req.SamplingDef.GeneratePointWeightList(bb);
			Points = new Dictionary<RSLoCoTri2D, PointData>();
			foreach (KeyValuePair<GPoint, double> wp in PointWeights)
			{
				RSLoCoTri2D loco = null;
				RBlock.ListElements.First(x => { return (loco = x.GetLoCoTest(wp.Key)) != null; });
				Points[loco] = new PointData(wp.Value);
			}
			Results = hc.Results;
		}

		public override bool IsFulFilled1 ( double t )
		{
			foreach ( KeyValuePair<RSLoCoTri2D, PointData> pd in Points)
			{
				pd.Value.Update(pd.Key.Get(Results.Strength.Cache), t);
			}
			if ( HBlock.StateT != HMCBlock.BlockStateType.Awake ) return false;
			double STotal = 0;
			double SWeights = 0;
			foreach ( KeyValuePair<RSLoCoTri2D, PointData> pd in Points )
			{
				pd.Value.CollectFcc(ref STotal, ref SWeights);
			}
			return STotal / SWeights >= ReqGlatt.StartStrength;
		}
		public override bool IsFulFilled2 ( double t )
		{
			foreach ( KeyValuePair<RSLoCoTri2D, PointData> pd in Points )
			{
				pd.Value.Update(pd.Key.Get(Results.Strength.Cache), t);
			}
			if ( HBlock.StateT != HMCBlock.BlockStateType.Awake ) return false;
			double STotal = 0;
			double SWeights = 0;
			foreach ( KeyValuePair<RSLoCoTri2D, PointData> pd in Points)
			{
				pd.Value.CollectFcc(ref STotal, ref SWeights);
			}
			if ( STotal / SWeights >= ReqGlatt.StopStrength ) return true;
			// Example: with FFTime1 10 and MaxTime 4, the time-based stop is reached at t 14 if
			// StopStrength has not been met by then.
			if ( t >= FFTime1 + ReqGlatt.MaxTime )
			{
                // Swapping Spec2 before returning makes the second event record the time-based
                // stop text instead of the strength-based one.
                Spec2 = new RSDoubleBasedStringSpec(CBB.TheBoundary.Block.Name.Name + ":" + CBB.TheBoundary.Name.Name + ": " + ReqGlatt.GetStopDescrTime(), RSSourceCompTypeEnum.Heat, true);
                return true;
			}
			return false;
		}
		public override bool Equals ( object obj )
		{
			if ( obj is HMCReqBdGlattCtrl )
			{
				HMCReqBdGlattCtrl other = (HMCReqBdGlattCtrl)obj;
				if ( CBB != other.CBB ) return false;
				return true;
			}
			return false;
		}
		public override int GetHashCode ()
		{
			return 0;
		}
	}

	class HMCReqMaturityCtrl : HMCAbsReqOneEvent
	{
		private double Reqte;
		RSBlock RBlock;
		HMCBlock HBlock;
		bool IsAverage;
		/// <summary>
		/// Also registers the required maturity as a named level in the results.
		/// </summary>
		public HMCReqMaturityCtrl ( CDReqMaturity req, CDBlock bl, HMCHeatMoistComp hc ): base(new RSDoubleBasedStringSpec(bl.Block.Name.Name + ": " + req.ToString(),RSSourceCompTypeEnum.Heat,true),hc.Results)
		{
			Reqte = req.Maturity;
			IsAverage = req.IsAverage;
			RBlock = hc.Results.Mesh.BlockMapping[bl.Block];
			HBlock = hc.BlockMapping[bl.Block];
			hc.Results.AddReqLevels( new RSReqLevel( bl.Block.Name.Name +  ": " + req.ReqLevelName, Reqte, RSResultValueTypeEnum.Maturity));
		}

		override public bool IsFulFilled( double t )
		{
			// Compares the requirement with the block's average or minimum maturity, as
			// configured, and counts it only while the block is Awake.
			return Reqte <= (IsAverage ? RBlock.AveMaturity : RBlock.MinMaturity) && HBlock.StateT == HMCBlock.BlockStateType.Awake;
		}
		/// <summary>
		/// Equal when requirement value, block and averaging mode all match.
		/// </summary>
		public override bool Equals ( object obj )
		{
			if ( obj is HMCReqMaturityCtrl )
			{
				HMCReqMaturityCtrl other = (HMCReqMaturityCtrl)obj;
				if ( Reqte != other.Reqte ) return false;
				if ( RBlock != other.RBlock ) return false;
				if ( IsAverage != other.IsAverage) return false;
				return true;
			}
			return false;
		}
		public override int GetHashCode ()
		{
			return 0;
		}
	}
}
