/*
 * Wraps one mesh triangle as a cell of the heat and moisture computation and tracks whether its
 * temperature and vapour parts are sleeping, waking up or awake. The constructor stores itself in
 * the mesh element's Tag. Connect then reads those Tags back to find neighbour elements and
 * boundaries, so every element and boundary must be constructed before any Connect runs. Each
 * step, UpdateStatePre can move a sleeping element to WakingUp, CheckWakeupBounds drops boundaries
 * shared with non-sleeping neighbours, and UpdateStatePost turns WakingUp into Awake. The Collect
 * methods copy per-element flags into result arrays indexed by ResultIndex.
 */
using TELVINO.ConTeSt.Mesh;
using TELVINO.ConTeSt.FloatGeometry2D;

namespace TELVINO.ConTeSt.HeatMoistComputation
{
	public class HMCElement : GAbsTri
	{
		/// <summary>
		/// Should only be evaluated if element state in (Awake, WakingUp)
		/// </summary>
		public HMCBlock HCBlock { get; private set; }
		public MHMElement MElement { get; private set; }
		public HMCElement[] Elements { get; private set; }
		/// <summary>
		/// Bounds for temperature + vapor transport
		/// </summary>
		public HMCAbsBoundary[] Bounds { get; private set; }

		/// <summary>
		/// Only part of Bounds. all elements in array are null if no moisture ME exists.
		/// Contains neighbour moisture boundaries in same order as in BoundSegs
		/// </summary>
		public HMCBoundary[] BoundsME { get; private set; }

		public int[] NodeNr { get; private set; }
		public int[] NodeNrME { get; private set; }

		public ElementStateType StateT { get; private set; }
		public ElementStateType StateV { get; private set; }

		public bool IsMoist { get { return HCBlock.IsMoist; } }
		public bool IsYoungConcrete { get { return HCBlock.IsYoungConcrete; } }

		#region put in unsafe struct
		/// <summary>
		/// Each array holds one value per triangle corner, in the same order as NodeNr.
		/// </summary>
		protected double[] TN = new double[3];
		protected double[] TN0 = new double[3];
		protected double[] TEN = new double[3];
		protected double[] FccN = new double[3];
		protected double[] WnN = new double[3];
		protected double[] VCN = new double[3];
		protected double[] VPN = new double[3];
		protected double[] XN = new double[3];
		protected double[] RHN = new double[3];
		protected double[] WeN = new double[3];
		#endregion

		protected bool EarlyFreezing;
		protected bool TMaxExceeded;
		public double? TMax;

		protected bool IsFrozenZeroTransport;

		public HMCElement(HMCBlock block, MHMElement mel)
		{
			HCBlock = block;
			MElement = mel;
			// Neighbours' Connect casts this Tag back to HMCElement, so the mesh element must not
			// be re-tagged afterwards.
			mel.Tag = this;
			// alloc
			Elements = new HMCElement[3];
			Bounds = new HMCAbsBoundary[3];
			BoundsME = new HMCBoundary[3];
			NodeNr = new int[3];
			NodeNrME = new int[3];
		}

		public override GPoint P(int i)
		{
			return MElement.P(i);
		}

		public void Connect(int numofnonmenodes)
		{
			for (int i = 0; i < 3; ++i) {
				if (MElement.Elements[i] != null) {
					this.Elements[i] = (HMCElement)MElement.Elements[i].Tag;
				}
			}

			for (int i = 0; i < 3; ++i) {
				if (MElement.BoundSegs[i] != null) {
					this.Bounds[i] = (HMCAbsBoundary)MElement.BoundSegs[i].MBound.Tag;
				}
			}

			// BoundsME is filled before the moving boundary is added below, so it only ever holds
			// boundaries with a moisture condition.
			if (IsMoist) {
				for (int i = 0; i < 3; ++i) {
					if (Bounds[i] != null && Bounds[i] is HMCBoundary &&
						((HMCBoundary)Bounds[i]).BCME != null) {
						BoundsME[i] = (HMCBoundary)Bounds[i];
					}
				}
			}

			// While filling is simulated, every side without a boundary, including sides shared
			// with a neighbour element, gets the block's moving boundary.
			if (HCBlock.IsSimulatingFilling) {
				for (int i = 0; i < 3; i++) {
					if (Bounds[i] == null) {
						Bounds[i] = HCBlock.HMovingBoundary;
					}
				}
			}

			for (int i = 0; i < 3; ++i) {
				NodeNr[i] = MElement.Points[i].CalcIndex;
			}
			for (int i = 0; i < 3; ++i) {
				// Moisture node numbers are shifted past the non-moisture nodes, e.g. CalcIndex
				// 105 with 100 such nodes gives 5.
				NodeNrME[i] = MElement.Points[i].CalcIndex - numofnonmenodes;
			}
		}
		
		public virtual void InitValues()
		{
			if (IsYoungConcrete) {
				EarlyFreezing = false;
				TMax = this.HCBlock.TMax;
			}

			// Elements that are neither young concrete nor moist start with temperature
			// AwakeFromStart, which UpdateStatePost turns into Awake, and vapour Sleeping.
			if (IsYoungConcrete || IsMoist) {
				StateT = ElementStateType.Awake;
				StateV = ElementStateType.Awake;
			}
			else {
				StateT = ElementStateType.AwakeFromStart;
				StateV = ElementStateType.Sleeping;
			}
		}

		public void UpdateStatePre(double t0, double t1)
		{
			var state = StateT;
			// WakeupTime is scaled by 3600 before comparing with the step end t1, e.g. 2 gives
			// 7200.
			if (StateT == ElementStateType.Sleeping &&
				HCBlock.StateT == HMCBlock.BlockStateType.WakingUp &&
				MElement.WakeupTime * 3600 <= t1) {
				state = ElementStateType.WakingUp;
			}
			StateT = state;

			if (IsMoist) {
				state = StateV;
				// Vapour waking depends only on the block state, with no time check.
				if (StateV == ElementStateType.Sleeping &&
					HCBlock.StateV == HMCBlock.BlockStateType.WakingUp) {
					state = ElementStateType.WakingUp;
				}
				StateV = state;
			}
		}

		public void UpdateStatePost(double t0, double t1)
		{
			var state = StateT;
			// Sleeping and Awake are kept, so WakingUp lasts only from UpdateStatePre to this
			// call.
			switch (StateT) {
				case ElementStateType.Sleeping:
					state = ElementStateType.Sleeping;
					break;
				case ElementStateType.WakingUp:
				case ElementStateType.AwakeFromStart:
					state = ElementStateType.Awake;
					break;
			}
			StateT = state;

			if (IsMoist) {
				state = StateV;
				switch (StateV) {
					case ElementStateType.Sleeping:
						state = ElementStateType.Sleeping;
						break;
					case ElementStateType.WakingUp:
					case ElementStateType.AwakeFromStart:
						state = ElementStateType.Awake;
						break;
				}
				StateV = state;
			}
		}

		public void CollectEarlyFreezing(bool[] ef)
		{
			// Entries of elements that are not young concrete are left unchanged; sleeping young
			// concrete reports false.
			if (StateT == ElementStateType.Sleeping) {
				if (HCBlock.IsYoungConcrete)
					ef[MElement.ResultIndex] = false;
			}
			else {
				if (HCBlock.IsYoungConcrete)
					ef[MElement.ResultIndex] = EarlyFreezing;
			}
		}

		public void CollectTMaxExceeded(bool[] tme)
		{
			if (StateT == ElementStateType.Sleeping) {
				if (HCBlock.IsYoungConcrete)
					tme[MElement.ResultIndex] = false;
			}
			else {
				if (HCBlock.IsYoungConcrete)
					tme[MElement.ResultIndex] = TMaxExceeded;
			}
		}

		public void CheckWakeupBounds()
		{
			// Only meaningful between UpdateStatePre and UpdateStatePost, the one window in which
			// WakingUp exists.
			if (StateT != ElementStateType.WakingUp)
				return;  // nothing to do
			for (int i = 0; i < 3; ++i) {
				if (Elements[i] != null &&
					Elements[i].StateT != ElementStateType.Sleeping) {

					// this will be a waking up element whose neighbour
					// is awake --> detach
					Bounds[i] = null;
					// Both sides are cleared so the shared edge is treated as interior from then
					// on.
					Elements[i].DetachBound(this);
				}
			}
		}

		public void DetachBound(HMCElement el)
		{
			// very primitive & slow --- 'just for being translated' 
			for (int i = 0; i < 3; ++i) {
				// Matches by reference; if el is not a neighbour, no boundary changes.
				if (el == Elements[i]) {
					Bounds[i] = null;
					break;
				}
			}
		}
	}
}
