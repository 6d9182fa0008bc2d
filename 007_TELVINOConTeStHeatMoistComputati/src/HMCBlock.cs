/*
 * Models one block of a casting in the heat and moisture computation. SetUp builds the block's
 * material, start temperature, requirement controllers and boundary conditions, and registers them
 * in the shared HMCHeatMoistComp. Young concrete and screed blocks start Sleeping; other blocks
 * start AwakeFromStart. In each step, UpdateStatePre wakes blocks from their start times, the
 * block they depend on and requirement notifications, and UpdateStatePost then marks them Awake
 * once all their elements are awake. Water from a screed primer is queued on the underlying block
 * and passed further down the dependency chain when it cannot all be absorbed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Mesh;

namespace TELVINO.ConTeSt.HeatMoistComputation
{
	public abstract class HMCBlock
	{
		/// <summary>
		/// Shared computation state: boundary and block mappings, the result event list and the
		/// requirement controllers that SetUp and the update methods append to.
		/// </summary>
		protected HMCHeatMoistComp	HeatComp;
		public MHMBlock				MBlock{ get; private set;}
		public CDBlock				CBlock{ get; private set;}
		//elements
		public List<HMCElement>		ListElements{ get;private set;}
		
		/// <summary>
		/// Created only for young concrete whose filling is simulated; otherwise it stays null, and
		/// ReconnectBoundariesAtWakeup then clears the boundary conditions.
		/// </summary>
		public HMCMovingBoundary 	HMovingBoundary{get;private set;}
		
		//a dynamic, material
		public HMCAbsMtrl	Mtrl{get;private set;}
		/// <summary>
		/// SetMtrl keeps this in step with Mtrl: it is non-null exactly when the material is young
		/// concrete, which is what IsYoungConcrete tests.
		/// </summary>
		public HMCAbsMtrlYC	YCMtrl{get;private set;}
		public HMCGeomBasedTemp		StartTemp{get;private set;}
		
		internal bool IsYoungConcrete	{get{return YCMtrl!=null;}}
		internal bool IsSimulatingFilling{get{return IsYoungConcrete && CBlock.Filling.Type!=CDFillingYC.FillingType.Instant;}}
		
		public enum BlockStateType{AwakeFromStart,Sleeping,WakingUp,Awake}
		/// <summary>
		/// StateT and StateV advance independently; UpdateStatePost checks them against the element
		/// StateT and StateV values respectively.
		/// </summary>
		public BlockStateType	StateT{get; private set;}
		public BlockStateType	StateV{get; private set;}
		/// <summary>
		/// Block start in seconds. Screed blocks hold -1 until UpdateStatePre fixes the start;
		/// blocks taking the default branch keep 0.
		/// </summary>
		public double			StartTimeS{get; private set;}
		
		/// <summary>
		/// One entry per drying requirement of a screed, false until that requirement's controller
		/// fires ReqFulfilledNotify.
		/// </summary>
		public Dictionary<CDReqRH,bool>	StartReqsDic{get; private set;}
		
		public bool BoundariesReconnected{get;protected set;}
		
		public double?	TMax{get; private set;}
		
		public bool IsMoist{get{return CBlock.SupportMoist;}}
		public virtual bool HasEnoughPorosity{get{return false;}}
		public virtual bool IsIndoor{get{return false;}}
		
		//fractional filling
		public double	SaturationAdjustmentNeeded{get;set;}
		
		//ctor
		public HMCBlock(MHMBlock mb,CDBlock cdb,HMCHeatMoistComp hc)
		{
			HeatComp=hc;
			MBlock=mb;
			CBlock=cdb;
			TMax=null;
			StartReqsDic=new Dictionary<CDReqRH, bool>();
		}
		
		//setup
		public virtual void SetUp()
		{
			switch (CBlock.MtrlType)
			{
				case CDBlock.BlockMtrlTypeEnum.YoungConcrete:{
					CDBlHYoungConcrete handling=(CDBlHYoungConcrete)CBlock.Handling;
					StartTemp=new HMCGeomBasedTemp(handling.CastingTemp);
					//mtrl
					SetMtrl(HMCFactoriesMaterials.CreateYC(handling.MaterialDescr.EditObj));
					
					StateT=StateV=BlockStateType.Sleeping;
					if (IsSimulatingFilling)
					{
						HMovingBoundary=new HMCMovingBoundary();
						HMovingBoundary.BC=HMCFactoryMovingBound.CreateBC(CBlock.MovingBound.Handling,handling.CastingTemp,HeatComp);
						HeatComp.Results.ListEvents.Add(new Results.RSDoubleBasedString(CBlock.Filling.StartTime.RelTotalHours,CBlock.ToString()+" "+MiscNoSer.Xlator.X("Gjutning startar"),Results.RSSourceCompTypeEnum.Heat,true));
						HeatComp.Results.ListEvents.Add(new Results.RSDoubleBasedString(CBlock.Filling.StopTime,CBlock.ToString()+" "+MiscNoSer.Xlator.X("Gjutning slutar"),Results.RSSourceCompTypeEnum.Heat,true));
					}
					else
					{
						HeatComp.Results.ListEvents.Add(new Results.RSDoubleBasedString(CBlock.Filling.StartTime.RelTotalHours,CBlock.ToString()+" "+MiscNoSer.Xlator.X("Gjutning"),Results.RSSourceCompTypeEnum.Heat,true));
					}
					// Hours become seconds, e.g. a filling start of 2.5 h gives 9000 s.
					StartTimeS=CBlock.Filling.StartTime.RelTotalHours*3600;
					//req
					if (CBlock.Reqs.ReqStrengthClass.IsUsed)
					{
						// Two strength controllers are added for the same class, differing only in
						// the boolean argument.
						HeatComp.ListReqCtrl.Add(new HMCReqStrengthCtrl(CBlock.Reqs.ReqStrengthClass,CBlock,true,HeatComp));
						HeatComp.ListReqCtrl.Add(new HMCReqStrengthCtrl(CBlock.Reqs.ReqStrengthClass,CBlock,false,HeatComp));
					}
					if (CBlock.Reqs.ReqTMax.IsUsed)
					{
						TMax=CBlock.Reqs.ReqTMax.TMax;
						HeatComp.Results.AddReqLevels(new Results.RSReqLevel(CBlock.Block.Name.Name+": "+CBlock.Reqs.ReqTMax.ReqLevelName,CBlock.Reqs.ReqTMax.TMax,Results.RSResultValueTypeEnum.Temperature));
					}
					if (CBlock.Reqs.ReqRH.IsUsed)
					{
						HeatComp.ListReqCtrl.Add(new HMCReqRHCtrl(CBlock.Reqs.ReqRH,CBlock,HeatComp));
					}
					// Each used requirement is dispatched by runtime type, and a requirement of
					// any other type adds no controller.
					foreach (CDAbsRequirement req in CBlock.Reqs.ReqList)
						if (req.IsUsed)
						{
							if (req is CDReqMaturity)
								HeatComp.ListReqCtrl.Add(new HMCReqMaturityCtrl((CDReqMaturity)req,CBlock,HeatComp));
							if (req is CDReqStrength)
								HeatComp.ListReqCtrl.Add(new HMCReqStrengthCtrl((CDReqStrength)req,CBlock,HeatComp));
							if (req is CDReqPercentOfFinStrength)
								HeatComp.ListReqCtrl.Add(new HMCReqStrengthCtrl((CDReqPercentOfFinStrength)req,CBlock,HeatComp));
							if (req is CDReqRH)
								HeatComp.ListReqCtrl.Add(new HMCReqRHCtrl((CDReqRH)req,CBlock,HeatComp));
						}
				}
				break;
				case CDBlock.BlockMtrlTypeEnum.Screed:{
					StartTemp=new HMCGeomBasedTemp(CBlock.StartTemp,CBlock.Block);
					CDBlHScreed handling=(CDBlHScreed)CBlock.Handling;
					SetMtrl(HMCFactoriesMaterials.CreateNonYC(handling.ScreedDescr.EditObj));
					
					StateT=StateV=BlockStateType.Sleeping;
					switch(CBlock.Screeding.TimingType)
					{
						case CDScreeding.ScreedingTimingType.FixedTime:
						case CDScreeding.ScreedingTimingType.Delay:
							// -1 marks the start as not yet known; UpdateStatePre replaces it once
							// the timing condition is met.
							StartTimeS=-1;
							break;
						case CDScreeding.ScreedingTimingType.DryingCond:
							// Each drying requirement must already have its RH controller in
							// HeatComp.ListReqCtrl, so the block that owns it has to be set up
							// first.
							foreach (CDReqRH req in CBlock.Screeding.ListDryingReqs)
							{
								StartReqsDic[req]=false;
								((HMCAbsReqOneEvent)(HeatComp.ListReqCtrl.Find(x=>x is HMCReqRHCtrl && ((HMCReqRHCtrl)x).CDReq==req))).ReqFulfilledNotify+=(t)=>{StartReqsDic[req]=true;};
							}
							StartTimeS=-1;
							break;
					}
					//req
					if (CBlock.Reqs.ReqRH.IsUsed)
					{
						HeatComp.ListReqCtrl.Add(new HMCReqRHCtrl(CBlock.Reqs.ReqRH,CBlock,HeatComp));
					}
					foreach (CDAbsRequirement req in CBlock.Reqs.ReqList)
						if (req.IsUsed && req is CDReqRH)
							HeatComp.ListReqCtrl.Add(new HMCReqRHCtrl((CDReqRH)req,CBlock,HeatComp));
				}
				break;
				default:{
					StartTemp=new HMCGeomBasedTemp(CBlock.StartTemp,CBlock.Block);
					CDAbsBlockHandlingNonYC handling=(CDAbsBlockHandlingNonYC)CBlock.Handling;
					SetMtrl(HMCFactoriesMaterials.CreateNonYC(handling.MaterialDescr.EditObj));
					
					StateT=StateV=BlockStateType.AwakeFromStart;
				}
				break;
			}
			ListElements=new List<HMCElement>();
			// Creates one element per mesh element, in mesh order, through the subclass's
			// GetNewElement.
			MBlock.ListElements.ForEach(x=>ListElements.Add(GetNewElement(x)));
			
			//boundaries
			foreach (CDBlockBound bound in CBlock.Boundaries)
			{
				// A moisture condition is attached only for moisture-capable blocks with a visible
				// moist bound, and a null from the factory leaves the mapping unchanged.
				if (IsMoist && bound.Moist!=null && bound.Moist.Visibility==CDAbsBound.BoundVisibility.Visible)
				{
					HMCBoundCondME vm=HMCFactoryBoundME.CreateBC(bound.Moist.Handling,HeatComp);
					if (vm!=null)
						HeatComp.BoundaryMapping[bound.TheBoundary.Boundary].BCME=vm;
				}
				
				if (bound.Visibility!=CDAbsBound.BoundVisibility.Invisible)
				{
					// With a compound bound, every visible bound is built from the same
					// CompoundBound, but a class requirement controller is still added per bound.
					if (CBlock.UseCompoundBound)
					{
						if (CBlock.IsYoungConcrete && CBlock.CompoundBound.ReqBdClass.IsUsed)
							HeatComp.ListReqCtrl.Add(new HMCReqBdClassCtrl(CBlock.CompoundBound.ReqBdClass,bound,HeatComp));
						HMCBoundCond hmb=HMCFactoryBound.CreateBC(bound,HeatComp,CBlock.CompoundBound);
						if (hmb!=null)
						{
							HeatComp.BoundaryMapping[bound.TheBoundary.Boundary].BC=hmb;
							// The condition's events are copied with the bound's name prefixed,
							// keeping their time and source.
							foreach (Results.RSDoubleBasedString ev in hmb.ResultEvents)
								HeatComp.Results.ListEvents.Add(new Results.RSDoubleBasedString(ev.Coord,bound.ToString()+" "+ev.Text,ev.SourceComp,true));
						}
					}
					else
					{
						// Adiabatic bounds get no boundary class controller.
						if (CBlock.IsYoungConcrete && bound.BoundType!=CDBlockBound.BoundTypeType.ADIABATIC && bound.ReqBdClass.IsUsed)
							HeatComp.ListReqCtrl.Add(new HMCReqBdClassCtrl(bound.ReqBdClass,bound,HeatComp));
						HMCBoundCond hmb=HMCFactoryBound.CreateBC(bound,HeatComp,null);
						if (hmb!=null)
						{
							HeatComp.BoundaryMapping[bound.TheBoundary.Boundary].BC=hmb;
							foreach (Results.RSDoubleBasedString ev in hmb.ResultEvents)
								HeatComp.Results.ListEvents.Add(new Results.RSDoubleBasedString(ev.Coord,bound.ToString()+" "+ev.Text,ev.SourceComp,true));
						}
					}
				}
			}
		}
		
		public void SetMtrl(HMCAbsMtrl mtrl)
		{
			if (mtrl is HMCAbsMtrlYC)
			{
				Mtrl=mtrl;
				YCMtrl=(HMCAbsMtrlYC)mtrl;
			}
			else
			{
				Mtrl=mtrl;
				YCMtrl=null;
			}
		}
		//connect
		public void Connect(int numofnonmenodes)
		{
			// Requires SetUp to have run, because ListElements is created there.
			ListElements.ForEach(x=>x.Connect(numofnonmenodes));
		}
		
		//abstract
		protected abstract HMCElement GetNewElement(MHMElement mel);
		
		public abstract double TopTemp{get;}
		
		//pre update from previous step
		public void UpdateStatePre(double t0)
		{
			// Only screed blocks set a negative start, so other blocks skip this switch.
			if (StartTimeS<0)
			{
				switch(CBlock.Screeding.TimingType)
				{
					case CDScreeding.ScreedingTimingType.FixedTime:
						// With a start at 48 h, the block starts at the first t0 of at least
						// 172800 s at which the block below has enough porosity; StartTimeS
						// records that t0, not 172800.
						if (t0>=CBlock.Screeding.StartTime.RelTotalHours*3600
						    && HeatComp.BlockMapping[CBlock.DependentOnBlock.Block].HasEnoughPorosity)
						{
							StartTimeS=t0;
							HeatComp.Results.ListEvents.Add(new Results.RSDoubleBasedString(t0/3600,CBlock.ToString()+" "+MiscNoSer.Xlator.X("Avjämning"),Results.RSSourceCompTypeEnum.Heat,true));
						}
						break;
					case CDScreeding.ScreedingTimingType.DryingCond:
						// All is true on an empty dictionary, so screeds without drying
						// requirements wait only on porosity.
						if (StartReqsDic.ToList().All(p=>p.Value) && HeatComp.BlockMapping[CBlock.DependentOnBlock.Block].HasEnoughPorosity)
						{
							StartTimeS=t0;
							HeatComp.Results.ListEvents.Add(new Results.RSDoubleBasedString(t0/3600,CBlock.ToString()+" "+MiscNoSer.Xlator.X("Avjämning"),Results.RSSourceCompTypeEnum.Heat,true));
						}
						break;
					case CDScreeding.ScreedingTimingType.Delay:
						if (HeatComp.BlockMapping[CBlock.DependentOnBlock.Block].StartTimeS>=0)
						{
							// A dependency that starts at 3600 s with a 24 h delay gives 3600 +
							// 86400 = 90000 s. This may lie in the future, and the wake-up test
							// below then waits for it.
							StartTimeS=HeatComp.BlockMapping[CBlock.DependentOnBlock.Block].StartTimeS+CBlock.Screeding.DelayRelT.TotalHours*3600;
							HeatComp.Results.ListEvents.Add(new Results.RSDoubleBasedString(t0/3600,CBlock.ToString()+" "+MiscNoSer.Xlator.X("Avjämning"),Results.RSSourceCompTypeEnum.Heat,true));
						}
						break;
				}
			}
			switch(CBlock.MtrlType)
			{
				case CDBlock.BlockMtrlTypeEnum.YoungConcrete:
					// The T state wakes at the filling start. The V state wakes 336 h (1209600 s)
					// later, and only once HasEnoughPorosity holds.
					if (StateT==BlockStateType.Sleeping && CBlock.Filling.StartTime.RelTotalHours*3600<=t0)
						StateT=BlockStateType.WakingUp;
					if (StateV==BlockStateType.Sleeping && (CBlock.Filling.StartTime.RelTotalHours+336)*3600<=t0 && HasEnoughPorosity)
						StateV=BlockStateType.WakingUp;
					break;
				case CDBlock.BlockMtrlTypeEnum.Screed:
					// For screed, both states wake in the same step once a non-negative StartTimeS
					// has been reached.
					if (StateT==BlockStateType.Sleeping && StartTimeS>=0 && StartTimeS<=t0)
						StateT=BlockStateType.WakingUp;
					if (StateV==BlockStateType.Sleeping && StartTimeS>=0 && StartTimeS<=t0)
					{
						StateV=BlockStateType.WakingUp;
						if (!IsIndoor)
						{
							HeatComp.Results.ListEvents.Add(new Results.RSDoubleBasedString(CBlock.ToString()+" "+MiscNoSer.Xlator.X("Avjämning före etablerad inomhusmiljö"),Results.RSSourceCompTypeEnum.Heat));
						}
						// The primer's water is queued on the underlying block and is applied
						// later by its CheckAndAdjustSaturation; its moisture value goes onto that
						// block's top element.
						if (((CDBlHScreed)CBlock.Handling).UsePrimer)
						{
							HeatComp.BlockMapping[CBlock.DependentOnBlock.Block].SaturationAdjustmentNeeded=((CDBlHScreed)CBlock.Handling).PrimerDescr.EditObj.ResultingWaterAmount;
							HeatComp.BlockMapping[CBlock.DependentOnBlock.Block].AddTopMostElementZMoist(((CDBlHScreed)CBlock.Handling).PrimerDescr.EditObj.ResultingZMoist);
						}
					}
					break;
			}
		}
		//update after result from current step is known
		public void UpdateStatePost(double t0, double t1)
		{
			// AwakeFromStart becomes Awake after the first step, WakingUp becomes Awake when no
			// element is still waking, and Sleeping and Awake stay as they are.
			BlockStateType st=StateT;
			switch (StateT)
			{
				case BlockStateType.AwakeFromStart:
					st=BlockStateType.Awake;
					break;
				case BlockStateType.WakingUp:
					// An empty element list has no element that is not awake, so the block goes
					// Awake at once.
					if (!ListElements.Any(x=>x.StateT!=ElementStateType.Awake))
						st=BlockStateType.Awake;
					break;
			}
			StateT=st;
			st=StateV;
			switch (StateV)
			{
				case BlockStateType.AwakeFromStart:
					st=BlockStateType.Awake;
					break;
				case BlockStateType.WakingUp:
					if (!ListElements.Any(x=>x.StateV!=ElementStateType.Awake))
						st=BlockStateType.Awake;
					break;
			}
			StateV=st;
		}

		/// <summary>
		/// Runs at most once per block, during the step in which its T state is WakingUp.
		/// </summary>
		public void ReconnectBoundariesAtWakeup()
		{
			if (StateT!=BlockStateType.WakingUp)
				return;
			if (BoundariesReconnected)
				return;
			BoundariesReconnected=true;
			
			
			foreach (MHMBoundary b in MBlock.ListBoundaries)
			{
				HMCBoundary hbo=HeatComp.BoundaryMapping[b.GeoBoundary];
				// Null means no neighbouring block on this boundary, and the boundary is left
				// untouched.
				HMCBlock tohmc=hbo.OtherBlock(this);
				if (tohmc!=null && tohmc.StateT!=BlockStateType.Sleeping)
				{
					//reconnect BC to moving boundary if any
					hbo.BC=(HMovingBoundary==null)?null:(HMovingBoundary.BC);
				}
			}
		}
		
		/// <summary>
		/// Returns true when water was applied; resetting to zero makes each queued amount apply
		/// only once.
		/// </summary>
		public bool CheckAndAdjustSaturation()
		{
			if (SaturationAdjustmentNeeded>0)
			{
				ExecuteSaturation(SaturationAdjustmentNeeded);
				SaturationAdjustmentNeeded=0;
				return true;
			}
			return false;
		}
		
		//adjust the total amount of water available in f.c.m. (which is not known until saturation is reached)
		//we here just assume that the fcms are in the same relative relation. Water at any depth is uniformly adjusted
		public void ExecuteSaturation(double maxwaterperm2)
		{
			// Fills this block towards a relative level of 0.99 and hands what it cannot hold to
			// the block it depends on, recursively, until no water is left or no dependency
			// exists.
			double leftover=SaturateFromAbove(0.99,maxwaterperm2); //0.99:near satur
			if (leftover>0)
			{
				if (CBlock.DependentOnBlock!=null)
					HeatComp.BlockMapping[CBlock.DependentOnBlock.Block].ExecuteSaturation(leftover);
			}
		}

		/// <summary>
		/// The base block absorbs nothing and returns all the water, so it goes to the next block
		/// down.
		/// </summary>
		public virtual double SaturateFromAbove(double targetfi, double maxwaterperm2)
		{
			return maxwaterperm2;
		}
		public virtual void AddTopMostElementZMoist(double zmoist)
		{
			
		}
		
		public override string ToString()
		{
			return CBlock.ToString();
		}
	}
	
	/// <summary>
	/// Material interface used for young concrete; IsYoungConcrete returns true so callers can tell
	/// it apart without a type test.
	/// </summary>
	public abstract class HMCAbsMtrlYC : HMCAbsMtrl
	{
		public override bool IsYoungConcrete {get{return true;}}
		
		//for calculations
		public abstract double StartWe						{get;}
		public abstract double BetaAdj			(double Temp);
		public abstract double BetaT			(double Temp);
		public abstract double BetaSatFi		(double sc);
		public abstract double DWnDAlfaAdj		(double alfaadj);
		public abstract double WnOfAlfaAdj		(double alfaadj);
		public abstract double DQDAlfaAdj		(double alfaadj);
		public abstract double DQDAlfa			(double alfa);
		public abstract double FccOfAlfaAdj		(double alfaadj,double alfa);
		public abstract double DWnCorrFact		(double T);
		public abstract double BetaAlfa			(double alfa);
	}
	public abstract class HMCAbsMtrl
	{
		public abstract double	Density				{get;}
		public abstract double	HeatCapacitivity	{get;}
		/// <summary>
		/// Takes an optional argument that defaults to 0.
		/// </summary>
		public abstract double	HeatConductivity	(double te=0);

		public virtual bool IsYoungConcrete{get{return false;}}
	}
	
	public abstract class HMCAbsBoundary
	{
		public HMCBoundCond BC	{get;set;}
		public abstract bool IsMoving	{get;}
	}
	
	/// <summary>
	/// Base for conditions that change at known times. Subclasses fill TimePoints and call
	/// SetupAbs, and the solver consumes the points through NextEvent.
	/// </summary>
	public abstract class HMCAbsCond
	{
		public List<double>		TimePoints	{get;private set;}
		public bool	MainMatrixPartsChanged	{get; protected set;}
		
		protected HMCAbsCond()
		{
			TimePoints=new List<double>();
		}
		protected void SetupAbs()
		{
			// Needs at least one time point. Only one leading zero is dropped, so a second zero
			// would stay.
			TimePoints.Sort();
			if (TimePoints[0]==0)
				TimePoints.RemoveAt(0);
		}
		/// <summary>
		/// Drops every point up to tnew and sets haseventatstart to true if any was dropped (it
		/// never sets it to false). With points 3600 and 7200 and tnew 3600, it drops 3600, sets
		/// the flag, sets tevent to 7200 and returns true.
		/// </summary>
		public bool NextEvent(double tnew, ref double tevent,ref bool haseventatstart)
		{
			while(TimePoints.Count>0)
			{
				if (TimePoints[0]<=tnew)
				{
					TimePoints.RemoveAt(0);
					haseventatstart=true;
				}
				else
					break;
			}
			
			if (TimePoints.Count>0)
			{
				// The stored points are in seconds, like tnew and the returned event time.
				tevent=TimePoints[0];
				return true;
			}
			else
				return false;
		}
		
		public abstract void SetTimeStart(double t0);
		public abstract void SetTimeStep(double t0,double t1);
	}
}
