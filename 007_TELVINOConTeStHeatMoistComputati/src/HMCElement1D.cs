/*
 * Represents one two-node line element in a coupled heat and moisture computation. It keeps a
 * material state per Gauss point along with nodal temperatures, vapour contents and derived
 * fields, and adds its element terms into caller-owned global arrays that hold a matrix diagonal,
 * its sub-diagonal and a right-hand side. Separate temperature and moisture states (StateT,
 * StateV) gate nearly every method, and UpdateStatePre and UpdateStatePost move them from start or
 * waking to awake. Conductivity from UpdateHeatCond feeds the heat matrices built in BuildT, while
 * BuildTQ and UpdateT pass new temperatures to the material states. Moisture is assembled by
 * BuildStartTimeStepV and BuildIterV and written back by UpdateV; a flag set in GetCurEuler and
 * cleared in UpdateT suppresses boundary moisture exchange in between.
 */
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.GeneralComputation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TELVINO.ConTeSt.HeatMoistComputation
{
    public class HMCElement1D
    {
        /// <summary>
        /// Global equation indices of the two nodes in the temperature system; every heat assembly
        /// method reads and writes the shared arrays at these positions.
        /// </summary>
        public int[] NodeNr;	//Node-Nummern der Temperatur
        /// <summary>
        /// Global indices of the two nodes in the moisture system, used by every moisture method in
        /// place of NodeNr.
        /// </summary>
        public int[] NodeNrME;	//Node-Nummern der Feuchte
        /// <summary>
        /// Sorption argument passed to GetMTCSorp at the boundaries of blocks that are not young
        /// concrete; young concrete passes the nodal WeN value divided by 1000 instead.
        /// </summary>
        private const double SorpFactScreed = 1;
        /// <summary>
        /// Small offset that moves the start-temperature sample points just inside the element
        /// ends.
        /// </summary>
        private const double YDiff = 1E-10;
        /// <summary>
        /// Previous and current element conductivity; UpdateHeatCond shifts NewK into OldK, and
        /// BuildCKT reads NewK.
        /// </summary>
        private double OldK;
        private double NewK;
        /// <summary>
        /// One material state per Gauss point, created only for moist blocks; index i is paired
        /// with Gauss.Points[i], and the plain averages in GetStartVC, GetCurEuler and HeatCond
        /// divide by its Count.
        /// </summary>
        private List<HMCMtrlStateAbs> ListMtrlState;
        /// <summary>
        /// Per-Gauss-point values of We, Wn, TE and Fcc; Gauss.Vertices maps them to the nodal
        /// arrays WeN, WnN, TEN and FccN used for output and boundary terms. We exists for moist
        /// blocks, and the other three only for young concrete.
        /// </summary>
        private double[] We;
        private double[] Wn;
        private double[] TE, Fcc;

        public double X1 {get;protected set;}
        public double X2 { get; protected set; }
        /// <summary>
        /// Element length X2 − X1; it scales every matrix entry and every source term.
        /// </summary>
        public double DX { get; protected set; }

        /// <summary>
        /// Thermal boundaries at node 0 and node 1, each of which may be null; the moisture
        /// matrices also fall back on their sorption transfer when no moisture boundary is set.
        /// </summary>
        public HMCAbsBoundary[] Bounds {get;private set;}
        /// <summary>
        /// Moisture boundaries at the two nodes; when one is present it takes precedence over the
        /// thermal boundary's sorption terms.
        /// </summary>
        public HMCBoundary[] BoundsME { get; private set; }
        public int ElementID { get; set; }
        /// <summary>
        /// Compared with t1 in UpdateStatePre after multiplying by 3600.
        /// </summary>
        public double WakeupTime { get; set; }
        public HMCBlock2DProxy HCBlock { get; private set; }

        public bool IsMoist
        {
            get
            {
                return HCBlock.IsMoist;
            }
        }

        public bool IsYoungConcrete
        {
            get
            {
                return HCBlock.IsYoungConcrete;
            }
        }
        public ElementStateType StateT { get; private set; }
        public ElementStateType StateV { get; private set; }

        /// <summary>
        /// Set by GetCurEuler when any Gauss point has a non-positive transport coefficient, and
        /// cleared by UpdateT; while it is set, BuildCKV0, BuildCKV1 and BuildStartTimeStepV add no
        /// boundary moisture exchange.
        /// </summary>
        protected bool IsFrozenZeroTransport;

        /// <summary>
        /// Set by Saturate so that the next GetStartVC keeps the vapour contents Saturate placed in
        /// VCN instead of reading them from vcold; GetStartVC then clears it.
        /// </summary>
        private bool SaturationAdjusted;

        /// <summary>
        /// Node coordinates, holding the same values as X1 and X2.
        /// </summary>
        public double[] Y { get; private set; }
        /// <summary>
        /// True only when every Gauss-point state reports enough porosity; it reads ListMtrlState,
        /// which is created only for moist blocks.
        /// </summary>
        public bool HasEnoughPorosity { get => ListMtrlState.All(m=>m.HasEnoughPorosity); }

        /// <summary>
        /// Bezieht sich auf den folgenden geodÃ¤tische Punkt auf dem der Schleier aufliegt. 
        /// Es ist die Summe der einzelnen z-BetondeckungsmaÃe von den Elementen, von denen die Feuchte
        /// zum Schleier transportiert wird.
        /// </summary>
        public double AdditionalZMoist { get; set; }

        /// <summary>
        /// Integration rule shared by every loop over Gauss points; its PointCount decides how many
        /// material states the constructor creates.
        /// </summary>
        GaussInt1D Gauss = GaussInt1DDef.ListGaussInt1D[2];
        /// <summary>
        /// Moisture capacity matrices for vapour content (CVV) and for the temperature coupling
        /// (CVT), rebuilt by BuildCKV0 or BuildCKV1 before each moisture assembly.
        /// </summary>
        double[,] CVV = new double[2, 2];
        double[,] CVT = new double[2, 2];

        /// <summary>
        /// Moisture conductance matrices for vapour (KVV) and temperature (KVT); KVV also receives
        /// the boundary transfer coefficients on its diagonal.
        /// </summary>
        double[,] KVV = new double[2, 2];
        double[,] KVT = new double[2, 2];

        /// <summary>
        /// Heat capacity and conductance matrices from BuildCKT; the five-argument BuildT rebuilds
        /// them and the four-argument overload reuses them.
        /// </summary>
        double[,] CT = new double[2, 2];
        double[,] KT = new double[2, 2];

        /// <summary>
        /// Nodal temperatures last read by GetStartTemp, BuildTQ or UpdateT; TopTemp and Saturate
        /// read them.
        /// </summary>
        protected double[] TN = new double[2];
        protected double[] TN0 = new double[2];
        protected double[] TEN = new double[2];
        protected double[] FccN = new double[2];
        protected double[] WnN = new double[2];

        /// <summary>
        /// Nodal vapour contents, set by GetStartVC, BuildIterV, UpdateV or Saturate.
        /// </summary>
        protected double[] VCN = new double[2];
        protected double[] VPN = new double[2];
        protected double[] XN = new double[2];
        protected double[] RHN = new double[2];
        protected double[] WeN = new double[2];

        /// <summary>
        /// Builds the element between x1 and x2 and allocates the per-point arrays only for the
        /// block kinds that use them.
        /// </summary>
        public HMCElement1D(double x1, double x2, double wakeuptime, HMCBlock2DProxy block)
        {
            this.X1 = x1;
            this.X2 = x2;
            this.HCBlock = block;
            ElementID = -1;
            WakeupTime = wakeuptime;

            Bounds = new HMCAbsBoundary[2];
            BoundsME = new HMCBoundary[2];
            NodeNr = new int[2];
            NodeNrME = new int[2];
            Y = new double[2];

            this.Y[0] = x1;
            this.Y[1] = x2;
            this.DX = Y[1] - Y[0];
            if (IsMoist)
            {
                ListMtrlState = new List<HMCMtrlStateAbs>();
                for (int i = 0; i < Gauss.PointCount; i++)
                {
                    // The three type tests are independent, so a material of one of these types
                    // adds one matching state per Gauss point.
                    if (block.Mtrl is HMCMtrlYCME2018)
                        ListMtrlState.Add(new HMCMtrlStateYC2018((HMCMtrlYCME2018)block.Mtrl));
                    if (block.Mtrl is HMCMtrlYCME2020)
                        ListMtrlState.Add(new HMCMtrlStateYC2020((HMCMtrlYCME2020)block.Mtrl));
                    if (block.Mtrl is HMCMtrlNonYCME2020)
                        ListMtrlState.Add(new HMCMtrlStateNonYC2020((HMCMtrlNonYCME2020)block.Mtrl));
                }
                // Young-concrete arrays stay null for other moist blocks, and all per-point arrays
                // stay null for dry blocks.
                We = new double[Gauss.PointCount];
                if (IsYoungConcrete)
                {
                    TE = new double[Gauss.PointCount];
                    Fcc = new double[Gauss.PointCount];
                    Wn = new double[Gauss.PointCount];
                }
            }

            // Non-moist blocks start with a sleeping moisture state, so all moisture methods
            // return early for them. Young concrete's moisture sleeps until its block wakes it
            // (14 days after casting), when GetStartVC sets the start vapour content.
            if (IsYoungConcrete)
            {
                StateT = ElementStateType.AwakeFromStart;
                StateV = ElementStateType.Sleeping;
            }
            else if (IsMoist)
            {
                StateT = StateV = ElementStateType.AwakeFromStart;
            }
            else
            {
                StateT = ElementStateType.AwakeFromStart;
                StateV = ElementStateType.Sleeping;
            }
        }

        /// <summary>
        /// Runs at the start of step [t0, t1]. Temperature wakes only from Sleeping, only while the
        /// block's temperature state is WakingUp, and only once WakeupTime·3600 ≤ t1; for example,
        /// WakeupTime 2 wakes at t1 ≥ 7200. Moisture wakes as soon as the block's moisture state is
        /// WakingUp, with no time check.
        /// </summary>
        public void UpdateStatePre(double t0, double t1)
        {
            var state = StateT;
            if (StateT == ElementStateType.Sleeping && HCBlock.StateT == HMCBlock.BlockStateType.WakingUp)
            {
                if (WakeupTime * 3600 <= t1)
                {
                    state = ElementStateType.WakingUp;
                }
            }
            StateT = state;
            if (IsMoist)
            {
                state = StateV;
                if (StateV == ElementStateType.Sleeping && HCBlock.StateV == HMCBlock.BlockStateType.WakingUp)
                {
                    state = ElementStateType.WakingUp;
                }
                StateV = state;
            }
        }

        /// <summary>
        /// Runs after the step. AwakeFromStart and WakingUp both become Awake, so each lasts
        /// exactly one Pre/Post cycle, during which the start methods initialise from start data
        /// instead of old results. Sleeping and Awake stay unchanged.
        /// </summary>
        public void UpdateStatePost(double t0, double t1)
        {
            var state = StateT;
            switch (StateT)
            {
                case ElementStateType.Sleeping:
                    break;
                case ElementStateType.AwakeFromStart:
                    state = ElementStateType.Awake;
                    break;
                case ElementStateType.WakingUp:
                    state = ElementStateType.Awake;
                    break;
                case ElementStateType.Awake:
                    break;
                default:
                    break;
            }
            StateT = state;
            if (IsMoist)
            {
                state = StateV;
                switch (StateV)
                {
                    case ElementStateType.Sleeping:
                        break;
                    case ElementStateType.AwakeFromStart:
                        state = ElementStateType.Awake;
                        break;
                    case ElementStateType.WakingUp:
                        state = ElementStateType.Awake;
                        break;
                    case ElementStateType.Awake:
                        break;
                    default:
                        break;
                }
                StateV= state;
            }
        }
        #region starttemperatur

        /// <summary>
        /// Temperature of node 1, the node at X2.
        /// </summary>
        public double TopTemp => TN[1];

        /// <summary>
        /// Writes both node coordinates into row ElementID, so ElementID must already be a valid
        /// row index.
        /// </summary>
        internal void SetXWe(double[,] xwe)
        {
            xwe[ElementID, 0] = Y[0];
            xwe[ElementID, 1] = Y[1];
        }
        /// <summary>
        /// Adds the element's starting nodal temperatures into temp and counts each contribution in
        /// cc, so a node shared by two elements ends with the sum of two temperatures and a count
        /// of two. On the first step of a freshly awake element, it also hands the starting
        /// temperatures to the material states.
        /// </summary>
        public void GetStartTemp(double[] temp, double[] tempold, double[] cc, Object lockobj)
        {
            switch (StateT)
            {
                case ElementStateType.Sleeping:
                    return;
                case ElementStateType.AwakeFromStart:
                case ElementStateType.WakingUp:
                    // Fresh elements sample the block's start temperature field at points YDiff
                    // inside each end, not on the ends themselves.
                    TN[0] = HCBlock.StartTemp[new GPoint(0.0, Y[0] + YDiff)];
                    TN[1] = HCBlock.StartTemp[new GPoint(0.0, Y[1] - YDiff)];
                    break;
                case ElementStateType.Awake:
                    // An element that is already awake carries over the previous step's nodal
                    // temperatures.
                    TN[0] = tempold[NodeNr[0]];
                    TN[1] = tempold[NodeNr[1]];
                    break;
                default:
                    break;
            }

            if (this.StateT != ElementStateType.Sleeping)
            {
                // A lock object is passed when elements are assembled concurrently into the shared
                // arrays; with null, the caller has to keep the calls sequential.
                if (lockobj != null)
                {
                    lock (lockobj)
                    {
                        temp[NodeNr[0]] += TN[0];
                        temp[NodeNr[1]] += TN[1];

                        cc[NodeNr[0]] = cc[NodeNr[0]] + 1;
                        cc[NodeNr[1]] = cc[NodeNr[1]] + 1;
                    }
                }
                else
                {
                    temp[NodeNr[0]] += TN[0];
                    temp[NodeNr[1]] += TN[1];

                    cc[NodeNr[0]] = cc[NodeNr[0]] + 1;
                    cc[NodeNr[1]] = cc[NodeNr[1]] + 1;
                }
            }

            if (IsMoist)
            {
                if (StateT == ElementStateType.AwakeFromStart || StateT == ElementStateType.WakingUp)
                {
                    for (int i = 0; i < ListMtrlState.Count; i++)
                    {
                        // Each Gauss point gets the temperature interpolated from the two nodal
                        // values. Young concrete then copies the states' initial Wn, TE and Fcc
                        // and maps them to the nodes.
                        ListMtrlState[i].SetStartDataT(Gauss.Points[i].Value(TN));
                        if (IsYoungConcrete)
                        {
                            Wn[i] = ListMtrlState[i].Wn0;
                            TE[i] = ListMtrlState[i].TE0;
                            Fcc[i] = ListMtrlState[i].Fcc0;
                        }
                    }
                    if (IsYoungConcrete)
                    {
                        Gauss.Vertices(Wn, ref WnN);
                        Gauss.Vertices(TE, ref TEN);
                        Gauss.Vertices(Fcc, ref FccN);
                    }
                }
            }
        }

        /// <summary>
        /// Moisture counterpart of GetStartTemp: it adds nodal vapour contents into vc and counts
        /// the contributions in cc, both at the NodeNrME indices.
        /// </summary>
        public void GetStartVC(double[] vc, double[] vcold, double[] cc, Object vcclockobj)
        {
            double vc0;
            switch (StateV)
            {
                case ElementStateType.Sleeping:
                    return;
                case ElementStateType.AwakeFromStart:
                case ElementStateType.WakingUp:

                    // Fresh moisture starts uniform: both nodes get the mean of the states' VStart
                    // values. For example, Gauss values 10 and 12 give 11 at each node.
                    vc0 = 0;
                    for (int i = 0; i < ListMtrlState.Count; i++)
                    {
                        ListMtrlState[i].SetStartDataV();
                        vc0 += ListMtrlState[i].VStart;
                    }
                    vc0 /= ListMtrlState.Count;
                    for (int i = 0; i < 2; i++)
                    {
                        VCN[i] = vc0;
                    }
                    break;

                case ElementStateType.Awake:
                    // After Saturate, VCN already holds the saturated values, so vcold is ignored
                    // for this call.
                    if (!SaturationAdjusted)
                    {
                        VCN[0] = vcold[NodeNrME[0]];
                        VCN[1] = vcold[NodeNrME[1]];
                    }
                    break;

                default:
                    break;
            }

            if (this.StateV != ElementStateType.Sleeping)
            {
                if (vcclockobj != null)
                {
                    lock (vcclockobj)
                    {
                        vc[NodeNrME[0]] += VCN[0];
                        vc[NodeNrME[1]] += VCN[1];

                        cc[NodeNrME[0]] = cc[NodeNrME[0]] + 1;
                        cc[NodeNrME[1]] = cc[NodeNrME[1]] + 1;
                    }
                }
                else
                {
                    vc[NodeNrME[0]] += VCN[0];
                    vc[NodeNrME[1]] += VCN[1];

                    cc[NodeNrME[0]] = cc[NodeNrME[0]] + 1;
                    cc[NodeNrME[1]] = cc[NodeNrME[1]] + 1;
                }
            }

            // Cleared after use, so only the GetStartVC call that directly follows Saturate keeps
            // its values.
            SaturationAdjusted = false;
            if (IsMoist)
            {
                if (StateV == ElementStateType.AwakeFromStart || StateV == ElementStateType.WakingUp)
                {
                    for (int i = 0; i < ListMtrlState.Count; i++)
                    {
                        // Starting We is taken only when moisture is fresh; awake elements keep
                        // the WeN from the last UpdateV.
                        We[i] = ListMtrlState[i].We0;
                    }
                    Gauss.Vertices(We, ref WeN);
                }
            }
        }

        #endregion

        #region Materialmatrixen
        /// <summary>
        /// Builds the linear-element heat matrices: consistent capacity
        /// DX·Density·HeatCapacitivity/6·[2 1; 1 2] and conductance NewK/DX·[1 −1; −1 1], plus each
        /// boundary's HTC on its node's diagonal. Example: DX 0.1, density 2400 and capacity 1000
        /// give 80000 on the capacity diagonal and 40000 off it; NewK 2 gives ±20, and HTC 10 at
        /// node 0 makes KT[0,0] equal 30.
        /// </summary>
        private void BuildCKT()
        {
            double CellParam;

            CellParam = DX * HCBlock.Mtrl.Density * HCBlock.Mtrl.HeatCapacitivity / 6.0;

            CT[1, 1] = CT[0, 0] = 2.0 * CellParam;
            CT[0, 1] = CT[1, 0] = CellParam;

            // NewK has to be set by UpdateHeatCond before this runs; it starts at zero.
            CellParam = NewK / DX;
            KT[1, 1] = KT[0, 0] = CellParam;
            KT[0, 1] = KT[1, 0] = -CellParam;

            if (Bounds[0] != null && Bounds[0].BC != null)
                KT[0, 0] += Bounds[0].BC.HTC;

            if (Bounds[1] != null && Bounds[1].BC != null)
                KT[1, 1] += Bounds[1].BC.HTC;
        }

        /// <summary>
        /// Adds the heat matrix and right-hand side. Multiplying (C/dt + ⅔K)·T₁ = (C/dt − ⅓K)·T₀ by
        /// 6 gives the 6C/dt + 4K used here and the 6C/dt − 2K used in the overload, so the scheme
        /// is two-thirds implicit. With the BuildCKT example and dt 3600, node 0's diagonal gets
        /// 6·80000/3600 + 4·30 ≈ 253.3.
        /// </summary>
        public void BuildT(double[] mmdiag, double[] mmsubdiag, double[] rsv,
            double[] pOldTemp, double dt, Object mmlockobj, Object rslockobj)
        {
            double ksv11, ksv12, ksv22;

            if (this.StateT == ElementStateType.Sleeping)
                return;

            if (IsMoist)
            {
                for (int i = 0; i < ListMtrlState.Count; i++)
                {
                    // The material states are told the new step length before anything reads their
                    // rates.
                    ListMtrlState[i].SetStartTimeStep(dt);
                }
            }
            var curtempvect = pOldTemp[NodeNr[0]];
            var curtempvect2 = pOldTemp[NodeNr[1]];

            BuildCKT();
            ksv11 = 6.0 * CT[0, 0] / dt + 4 * KT[0, 0];
            ksv12 = 6.0 * CT[0, 1] / dt + 4 * KT[0, 1];
            ksv22 = 6.0 * CT[1, 1] / dt + 4 * KT[1, 1];

            if (mmlockobj != null)
            {
                lock (mmlockobj)
                {
                    mmdiag[NodeNr[0]] += ksv11;
                    // The global matrix is stored as a diagonal plus one sub-diagonal, so the
                    // symmetric coupling of the two nodes is added only once, at NodeNr[0].
                    mmsubdiag[NodeNr[0]] += ksv12;
                    mmdiag[NodeNr[1]] += ksv22;
                }
            }
            else
            {
                mmdiag[NodeNr[0]] += ksv11;
                mmsubdiag[NodeNr[0]] += ksv12;
                mmdiag[NodeNr[1]] += ksv22;
            }

            // The right-hand side uses the CT and KT just rebuilt above.
            BuildT(rsv, pOldTemp, dt, rslockobj);
        }

        /// <summary>
        /// Adds only the right-hand side. It relies on CT and KT from the last BuildCKT, so its
        /// result matches the current conductivity only after the five-argument BuildT has run in
        /// the same step.
        /// </summary>
        public void BuildT(double[] rsv, double[] pOldTemp, double dt, Object rslockobj)
        {
            if (this.StateT == ElementStateType.Sleeping)
                return;

            var curtempvect = pOldTemp[NodeNr[0]];
            var curtempvect2 = pOldTemp[NodeNr[1]];

            // Old-temperature part (6C/dt − 2K)·T₀ for node 0.
            var tsum = ((6.0 * CT[0, 0] / dt - 2 * KT[0, 0]) * curtempvect +
                (6.0 * CT[0, 1] / dt - 2 * KT[0, 1]) * curtempvect2);

            // Boundary load HTC·BC.T + BC.P is added in full, scaled by 6 like the rest of the
            // system.
            if (Bounds[0] != null && Bounds[0].BC != null)
                tsum += 6.0 * (Bounds[0].BC.HTC * Bounds[0].BC.T + Bounds[0].BC.P);


            var tsum2 = ((6.0 * CT[1, 0] / dt - 2 * KT[1, 0]) * curtempvect +
                (6.0 * CT[1, 1] / dt - 2 * KT[1, 1]) * curtempvect2);

            if (this.Bounds[1] != null && this.Bounds[1].BC != null)
                tsum2 += 6.0 * (Bounds[1].BC.HTC * Bounds[1].BC.T + Bounds[1].BC.P);


            // Young concrete adds its heat rate dQdt1, integrated against each node's LoCo weight.
            // The factor 2·DX here and the factor 4·DX in BuildTQ add up to the 6 of the scaled
            // system.
            if (IsYoungConcrete)
            {
                double tq = 0.0;
                for (int i = 0; i < Gauss.PointCount; i++)
                {
                    tq += this.ListMtrlState[i].dQdt1 * Gauss.Points[i].LoCo[0] * Gauss.Points[i].Weight;
                }
                tsum += tq * 2.0 * DX;
                tq = 0.0;
                for (int i = 0; i < Gauss.PointCount; i++)
                {
                    tq += this.ListMtrlState[i].dQdt1 * Gauss.Points[i].LoCo[1] * Gauss.Points[i].Weight;
                }
                tsum2 += tq * 2.0 * DX;
            }


            if (rslockobj != null)
            {
                lock (rslockobj)
                {
                    rsv[NodeNr[0]] += tsum;
                    rsv[NodeNr[1]] += tsum2;
                }
            }
            else
            {
                rsv[NodeNr[0]] += tsum;
                rsv[NodeNr[1]] += tsum2;
            }
        }

        /// <summary>
        /// Adds the young-concrete heat rate at the current temperature iterate into pQ, separately
        /// from rsv, with factor 4·DX; other blocks add nothing.
        /// </summary>
        public void BuildTQ(double[] pQ, double[] pTemp, double dt, Object rslockobj)
        {
            if (this.StateT == ElementStateType.Sleeping)
                return;

            // The temperature iterate becomes the nodal state before the material states are
            // updated, so the dQdt1 values read below reflect it.
            this.TN[0] = pTemp[NodeNr[0]];
            this.TN[1] = pTemp[NodeNr[1]];
            if (IsYoungConcrete)
            {
                for (int i = 0; i < ListMtrlState.Count; i++)
                {
                    ListMtrlState[i].SetPrelTemp(Gauss.Points[i].Value(TN));
                }
                var qh = new double[2];
                qh[0] = qh[1] = 0.0;
                for (int i = 0; i < Gauss.PointCount; i++)
                {
                    qh[0] += this.ListMtrlState[i].dQdt1 * Gauss.Points[i].LoCo[0] * Gauss.Points[i].Weight;
                }
                qh[0] *= 4.0 * DX;
                // auf 1. Node
                for (int i = 0; i < Gauss.PointCount; i++)
                {
                    qh[1] += this.ListMtrlState[i].dQdt1 * Gauss.Points[i].LoCo[1] * Gauss.Points[i].Weight;
                }
                qh[1] *= 4.0 * DX;
                // auf 2. Node

                if (rslockobj != null)
                {
                    lock (rslockobj)
                    {
                        pQ[NodeNr[0]] += qh[0];
                        pQ[NodeNr[1]] += qh[1];
                    }
                }
                else
                {
                    pQ[NodeNr[0]] += qh[0];
                    pQ[NodeNr[1]] += qh[1];
                }
            }
        }

        /// <summary>
        /// Accepts the solved temperatures: each state gets its final Gauss-point temperature, and
        /// young concrete refreshes the nodal TE, Fcc and Wn from them.
        /// </summary>
        public void UpdateT(double[] pNewTemp, double dt)
        {
            if (this.StateT == ElementStateType.Sleeping)
                return;

            TN[0] = pNewTemp[NodeNr[0]];
            TN[1] = pNewTemp[NodeNr[1]];

            if (IsMoist)
            {
                for (int i = 0; i < ListMtrlState.Count; i++)
                {
                    ListMtrlState[i].SetFinalTemp(Gauss.Points[i].Value(TN));
                    if (IsYoungConcrete)
                    {
                        TE[i] = ListMtrlState[i].TE1;
                        Fcc[i] = ListMtrlState[i].Fcc1;
                        Wn[i] = ListMtrlState[i].Wn1;
                    }
                }
                if (IsYoungConcrete)
                {
                    Gauss.Vertices(TE, ref TEN);
                    Gauss.Vertices(Fcc, ref FccN);
                    Gauss.Vertices(Wn, ref WnN);
                }
            }

            // Clearing here ends the suppression of boundary moisture exchange set by GetCurEuler.
            IsFrozenZeroTransport = false;
        }
        /// <summary>
        /// Accepts the solved vapour contents and updates We. PostProcessTimeStep runs for every
        /// state of a moist element even while its moisture sleeps, but nothing runs while its
        /// temperature sleeps.
        /// </summary>
        public void UpdateV(double[] pNewVC, double dt)
        {
            if (this.StateT == ElementStateType.Sleeping)
                return;

            if (StateV!= ElementStateType.Sleeping)
            {
                if (IsMoist)
                {
                    VCN[0] = pNewVC[NodeNrME[0]];
                    VCN[1] = pNewVC[NodeNrME[1]];
                    for (int i = 0; i < ListMtrlState.Count; i++)
                    {
                        // Each Gauss point gets its final interpolated vapour content, and the
                        // resulting We1 values are mapped back to the nodal WeN.
                        ListMtrlState[i].SetFinalVC(Gauss.Points[i].Value(VCN));
                        We[i] = ListMtrlState[i].We1;
                    }
                    Gauss.Vertices(We, ref WeN);
                }
            }
            if (IsMoist)
                for (int i = 0; i < ListMtrlState.Count; i++)
                {
                    ListMtrlState[i].PostProcessTimeStep();
                }
        }
        /// <summary>
        /// Returns −1 when moisture sleeps, the block is dry, or any transport coefficient is ≤ 0
        /// (which also sets IsFrozenZeroTransport), and 900 while moisture is waking up. Otherwise
        /// it returns DX²·mean(DWeDv0)/effective transport. Example: DX 0.02, mean capacity 50,
        /// mean transport 0.5 and AdditionalZMoist 0.02 give 1/(1 + 2) = 1/3 and 0.0004·50·3 =
        /// 0.06; outside young concrete the transport is divided by 10, giving 0.6.
        /// </summary>
        internal double GetCurEuler()
        {
            if (StateV==ElementStateType.Sleeping)
                return -1;
            if (!IsMoist)
                return -1;
            if (StateV == ElementStateType.WakingUp)
                return 900;
             
            double avec = 0;
            double avet = 0;
           
            IsFrozenZeroTransport = false;
            // All points are summed before the flag is tested, so one non-positive coefficient at
            // any point is enough to set it.
            this.ListMtrlState.ForEach(m =>
            {
                avec += m.DWeDv0;
                var tc = m.TranspCoeff0;
                if (tc.Item1 <= 0)
                    IsFrozenZeroTransport = true;
                avet += tc.Item1;
            });
            if (IsFrozenZeroTransport)
                return -1;
            avec /= ListMtrlState.Count;
            avet /= ListMtrlState.Count;
            // AdditionalZMoist/DX acts as an extra series resistance in front of the element's own
            // resistance 1/avet.
            avet = 1.0 / (this.AdditionalZMoist / DX + 1.0 / avet);
            if (!HCBlock.IsYoungConcrete)
                avet /= 10.0;
            return DX * DX * avec / avet;
        }
        #region Wärmeleitfähigkeit
        /// <summary>
        /// Plain mean of the Gauss-point conductivities; it is called only for moist blocks.
        /// </summary>
        private double HeatCond
        {
            get
            {
                var sum = 0.0;
                ListMtrlState.ForEach(s => sum += s.HeatCond);
                return sum / ListMtrlState.Count;
            }
        }
        /// <summary>
        /// Returns true only when NewK differs exactly from the previous value. Dry blocks use the
        /// material's HeatConductivity at argument 0 instead of the state average.
        /// </summary>
        public bool UpdateHeatCond()
        {
            OldK = NewK;
            if (IsMoist)
                NewK = HeatCond;
            else
                NewK = HCBlock.Mtrl.HeatConductivity(0);

            return OldK != NewK;
        }
        #endregion

        #region CK-Matrix Feuchtetransport
        /// <summary>
        /// Builds the moisture matrices from the states' start-of-step derivatives, the properties
        /// ending in 0. Each capacity entry is DX·Σ weight·LoCo_a·LoCo_b·derivative over the Gauss
        /// points, and the conductances use the weighted transport sums.
        /// </summary>
        private void BuildCKV0()
        {
            double tf = 0;
            for (int i = 0; i < ListMtrlState.Count; i++)
            {
                // Weighted by LoCo[0]·LoCo[0]; the next loops use LoCo[0]·LoCo[1] and
                // LoCo[1]·LoCo[1], and the mixed entry fills both off-diagonal cells.
                tf += Gauss.Points[i].Weight * Gauss.Points[i].LoCo[0] * Gauss.Points[i].LoCo[0] * ListMtrlState[i].DWeDv0;
            }
            CVV[0, 0] = DX * tf;
            tf = 0;
            for (int i = 0; i < ListMtrlState.Count; i++)
            {
                tf += Gauss.Points[i].Weight * Gauss.Points[i].LoCo[0] * Gauss.Points[i].LoCo[1] * ListMtrlState[i].DWeDv0;
            }
            CVV[0, 1] = CVV[1, 0] = DX * tf;
            tf = 0;
            for (int i = 0; i < ListMtrlState.Count; i++)
            {
                tf += Gauss.Points[i].Weight * Gauss.Points[i].LoCo[1] * Gauss.Points[i].LoCo[1] * ListMtrlState[i].DWeDv0;
            }
            CVV[1, 1] = DX * tf;
            tf = 0;
            for (int i = 0; i < ListMtrlState.Count; i++)
            {
                tf += Gauss.Points[i].Weight * Gauss.Points[i].LoCo[0] * Gauss.Points[i].LoCo[0] * ListMtrlState[i].DWeDT0;
            }
            CVT[0, 0] = DX * tf;
            tf = 0;
            for (int i = 0; i < ListMtrlState.Count; i++)
            {
                tf += Gauss.Points[i].Weight * Gauss.Points[i].LoCo[0] * Gauss.Points[i].LoCo[1] * ListMtrlState[i].DWeDT0;
            }
            CVT[0, 1] = CVT[1, 0] = DX * tf;
            tf = 0;
            for (int i = 0; i < ListMtrlState.Count; i++)
            {
                tf += Gauss.Points[i].Weight * Gauss.Points[i].LoCo[1] * Gauss.Points[i].LoCo[1] * ListMtrlState[i].DWeDT0;
            }
            CVT[1, 1] = DX * tf;
            double td1 = 0, td2 = 0;
            for (int i = 0; i < ListMtrlState.Count; i++)
            {
                var tp = ListMtrlState[i].TranspCoeff0;
                td1 += Gauss.Points[i].Weight * tp.Item1;
                td2 += Gauss.Points[i].Weight * tp.Item2;
            }
            // The weighted transport sum is put in series with AdditionalZMoist/DX. For example,
            // AdditionalZMoist equal to DX and a sum of 2 give 1/(1 + 0.5) = 2/3.
            td1 = 1.0 / (AdditionalZMoist / DX + 1 / td1);
            KVV[1, 1] = KVV[0, 0] = td1 / DX;
            KVV[0, 1] = KVV[1, 0] = -td1 / DX;
            KVT[1, 1] = KVT[0, 0] = td2 / DX;
            KVT[0, 1] = KVT[1, 0] = -td2 / DX;
            // damit der Schleier nicht in den durchgezogenen Feuchteknoten austrocknen kann! 
            if (!IsFrozenZeroTransport)
            {
                double js = 0;
                // A moisture boundary's MTC takes precedence; otherwise the thermal boundary
                // supplies a sorption-dependent coefficient. Only a positive coefficient is added
                // to the diagonal.
                if (BoundsME[0] != null && BoundsME[0].BCME != null)
                    js = BoundsME[0].BCME.MTC;
                else if (this.Bounds[0] != null && this.Bounds[0].BC != null)
                {
                    if (this.HCBlock.IsYoungConcrete)
                        js = this.Bounds[0].BC.GetMTCSorp(WeN[0] / 1000);
                    else
                        js = this.Bounds[0].BC.GetMTCSorp(SorpFactScreed);
                }
                if (js > 0)
                    KVV[0, 0] += js;
                js = 0;
                if (BoundsME[1] != null && BoundsME[1].BCME != null)
                    js = BoundsME[1].BCME.MTC;
                else if (this.Bounds[1] != null && this.Bounds[1].BC != null)
                {
                    if (this.HCBlock.IsYoungConcrete)
                        js = this.Bounds[1].BC.GetMTCSorp(WeN[1] / 1000);
                    else
                        js = this.Bounds[1].BC.GetMTCSorp(SorpFactScreed);
                }
                if (js > 0)
                    KVV[1, 1] += js;
            }
        }
        /// <summary>
        /// Same assembly as BuildCKV0 but from the iterate derivatives ending in 1, which
        /// BuildIterV sets beforehand through SetPrelVC.
        /// </summary>
        private void BuildCKV1()
        {
            double tf = 0;
            for (int i = 0; i < ListMtrlState.Count; i++)
            {
                tf += Gauss.Points[i].Weight * Gauss.Points[i].LoCo[0] * Gauss.Points[i].LoCo[0] * ListMtrlState[i].DWeDv1;
            }
            CVV[0, 0] = DX * tf;
            tf = 0;
            for (int i = 0; i < ListMtrlState.Count; i++)
            {
                tf += Gauss.Points[i].Weight * Gauss.Points[i].LoCo[0] * Gauss.Points[i].LoCo[1] * ListMtrlState[i].DWeDv1;
            }
            CVV[0, 1] = CVV[1, 0] = DX * tf;
            tf = 0;
            for (int i = 0; i < ListMtrlState.Count; i++)
            {
                tf += Gauss.Points[i].Weight * Gauss.Points[i].LoCo[1] * Gauss.Points[i].LoCo[1] * ListMtrlState[i].DWeDv1;
            }
            CVV[1, 1] = DX * tf;
            tf = 0;
            for (int i = 0; i < ListMtrlState.Count; i++)
            {
                tf += Gauss.Points[i].Weight * Gauss.Points[i].LoCo[0] * Gauss.Points[i].LoCo[0] * ListMtrlState[i].DWeDT1;
            }
            CVT[0, 0] = DX * tf;
            tf = 0;
            for (int i = 0; i < ListMtrlState.Count; i++)
            {
                tf += Gauss.Points[i].Weight * Gauss.Points[i].LoCo[0] * Gauss.Points[i].LoCo[1] * ListMtrlState[i].DWeDT1;
            }
            CVT[0, 1] = CVT[1, 0] = DX * tf;
            tf = 0;
            for (int i = 0; i < ListMtrlState.Count; i++)
            {
                tf += Gauss.Points[i].Weight * Gauss.Points[i].LoCo[1] * Gauss.Points[i].LoCo[1] * ListMtrlState[i].DWeDT1;
            }
            CVT[1, 1] = DX * tf;
            double td1 = 0, td2 = 0;
            for (int i = 0; i < ListMtrlState.Count; i++)
            {
                var tp = ListMtrlState[i].TranspCoeff1;
                td1 += Gauss.Points[i].Weight * tp.Item1;
                td2 += Gauss.Points[i].Weight * tp.Item2;
            }
            td1 = 1.0 / (AdditionalZMoist / DX + 1 / td1);
            KVV[1, 1] = KVV[0, 0] = td1 / DX;
            KVV[0, 1] = KVV[1, 0] = -td1 / DX;
            KVT[1, 1] = KVT[0, 0] = td2 / DX;
            KVT[0, 1] = KVT[1, 0] = -td2 / DX;
            // damit der Schleier nicht in den durchgezogenen Feuchteknoten austrocknen kann! 
            if (!IsFrozenZeroTransport)
            {
                double js = 0;
                if (BoundsME[0] != null && BoundsME[0].BCME != null)
                    js = BoundsME[0].BCME.MTC;
                else if (this.Bounds[0] != null && this.Bounds[0].BC != null)
                {
                    if (this.HCBlock.IsYoungConcrete)
                        js = this.Bounds[0].BC.GetMTCSorp(WeN[0] / 1000);
                    else
                        js = this.Bounds[0].BC.GetMTCSorp(SorpFactScreed);
                }
                if (js > 0)
                    KVV[0, 0] += js;
                js = 0;
                if (BoundsME[1] != null && BoundsME[1].BCME != null)
                    js = BoundsME[1].BCME.MTC;
                else if (this.Bounds[1] != null && this.Bounds[1].BC != null)
                {
                    if (this.HCBlock.IsYoungConcrete)
                        js = this.Bounds[1].BC.GetMTCSorp(WeN[1] / 1000);
                    else
                        js = this.Bounds[1].BC.GetMTCSorp(SorpFactScreed);
                }
                if (js > 0)
                    KVV[1, 1] += js;
            }
        }
        #endregion
        #region Feuchte: 0), Iter


        #region 0)
        /// <summary>
        /// Diese Gleichung beschreibt den Zustand am Anfang des Zeitschrittes (n=0) bzw.
        /// vor der Iteration(n=1) : d.h. vc0-results=vc(neu iteriert) bzw vc(konvergiert)=von einer früheren Periode.
        /// Einbaufeuchte: AdditionalZMoist = Kummulierte Betonadeckung der anderen Blöcke.
        /// Mittels GetStartVC wird die vor diesem Timestep iterierte (errechnete) VC als Mittelwert aus den Gaußpunkten abgefragt,
        /// so wird sie in der BuildIterV() verforne Differenziale eingetragen.
        /// Differenzielle: 1. Kv(n=0): Durch Einlesen der Materialeigenschaften wird das diff. Matrix aufgebaut
        ///                 2. pCVV/pTimeStep aus der diff. Matrix wird mit dem Wert VCall(alle aktuallen VC aus den vorigen Iterationswirden ist =0)
        ///                    multipliziert und wird auf den Gitterknoten übertragen
        ///                 3. Kv*VCall(aus 0) --> Wird mit %2, und -Vorzeichen aus der diff. Matrix ausgelesen, mit der aktuallen VC multipliziert
        ///                 4. pT/pTimeStep(aus Temperaturdifferentialen(.n0, .n1)) --> wird mit Wert %2 aus der diff. Matrix, und CVT multipliziert
        ///                    und wird auf die Gitterknoten übertragen, letztlich -Vorzeichen ist dabei 
        ///                 5. Kvt*tn(aus 1., 0.) --> -Vorzeichen führt Kvt/2 äquivalent mit 2.
        ///                 6. Kv*tn0(bzw.0, nur ein Temperaturwert ist bekannt) --> wird mit %2 und -Vorzeichen aus der diff. Matrix ausgelesen, mit der 
        ///                    aktuallen Temperature multipliziert
        ///              Im nächsten Schritt wird die Gesamt Matrix über alle Elemete bergestellt, das Ganze integriert, und aufgelöst, am 
        ///              Ende wird dann ein Vektor erhalten, dessen "Untervektoren" die Änderung liefern, eine Ergebnis
        /// </summary>
        internal void BuildStartTimeStepV(double[] mmdiag, double[] mmsubdiag, double[] rsv,
            double[] vc0, double[] temp0, double[] temp1, double dt, Object genlockobj)
        {
            // The left side 2C/dt + K and the right side (2C/dt − K)·v₀ are Crank–Nicolson
            // multiplied by 2. Temperature enters as −(2CVT/dt + KVT)·T₁ + (2CVT/dt − KVT)·T₀,
            // where temp0 holds T₀ and temp1 holds T₁.
            double mmk00, mmk01, mmk11, rs0, rs1;

            if (this.StateV == ElementStateType.Sleeping)
                return;

            // Vapour contents at the start of the step, taken from vc0.
            var vc0_local = vc0[NodeNrME[0]];
            var vc1_local = vc0[NodeNrME[1]];

            var temp0_local = temp0[NodeNr[0]];
            var temp1_local = temp0[NodeNr[1]];
            var temp2_local = temp1[NodeNr[0]];
            var temp3_local = temp1[NodeNr[1]];

            // Matrices are rebuilt from the start-of-step derivatives before they are combined
            // below.
            BuildCKV0();

            // links unten
            mmk00 = (2.0 * CVV[0, 0] / dt + this.KVV[0, 0]);
            // rechts oben
            mmk01 = (2.0 * CVV[0, 1] / dt + this.KVV[0, 1]);
            mmk11 = (2.0 * CVV[1, 1] / dt + this.KVV[1, 1]);

            rs0 = (2.0 * CVV[0, 0] / dt - this.KVV[0, 0]) * vc0_local +
                (2.0 * CVV[0, 1] / dt - this.KVV[0, 1]) * vc1_local;
            rs1 = (2.0 * CVV[1, 0] / dt - this.KVV[1, 0]) * vc0_local +
                (2.0 * CVV[1, 1] / dt - this.KVV[1, 1]) * vc1_local;


            // New-temperature terms move to the right side with a minus sign.
            rs0 += (-2.0 * CVT[0, 0] / dt - this.KVT[0, 0]) * temp2_local +
                (-2.0 * CVT[0, 1] / dt - this.KVT[0, 1]) * temp3_local;
            rs1 += (-2.0 * CVT[1, 0] / dt - this.KVT[1, 0]) * temp2_local +
                (-2.0 * CVT[1, 1] / dt - this.KVT[1, 1]) * temp3_local;

            rs0 += (2.0 * CVT[0, 0] / dt - this.KVT[0, 0]) * temp0_local +
                (2.0 * CVT[0, 1] / dt - this.KVT[0, 1]) * temp1_local;
            rs1 += (2.0 * CVT[1, 0] / dt - this.KVT[1, 0]) * temp0_local +
                (2.0 * CVT[1, 1] / dt - this.KVT[1, 1]) * temp1_local;

            if (!IsFrozenZeroTransport)
            {
                //am Rand ist der Dampfdruck vorgegeben
                double rsrande = 0;
                if (BoundsME[0] != null && BoundsME[0].BCME != null)
                {
                    // A moisture boundary with its own temperature gives VC directly. Otherwise
                    // its RH is converted at the mean of the old and new node temperatures; for
                    // example, 20 and 22 give 21.
                    if (BoundsME[0].BCME.HasTemp)
                        rsrande = BoundsME[0].BCME.MTC * BoundsME[0].BCME.VC;
                    else
                        rsrande = BoundsME[0].BCME.MTC * NonIsoThermal.VOfFiT(BoundsME[0].BCME.RH, (temp0_local + temp2_local) / 2);
                }
                else if (this.Bounds[0] != null && this.Bounds[0].BC != null)
                {
                    // The fallback flux uses the same sorption coefficient that BuildCKV0 added to
                    // KVV, multiplied by the boundary's VC.
                    if (this.HCBlock.IsYoungConcrete)
                        rsrande = this.Bounds[0].BC.GetMTCSorp(WeN[0] / 1000) *
                            this.Bounds[0].BC.VC;
                    else
                        rsrande = this.Bounds[0].BC.GetMTCSorp(SorpFactScreed) *
                            this.Bounds[0].BC.VC;
                }
                // The boundary flux is scaled by 6: each iteration adds its BuildIterV terms to
                // this system, so the boundary coefficient counts 1 + 1 here and 3 + 1 there.
                rsrande *= 2.0 * 3.0;
                rs0 += rsrande;
                //am Rand ist der Dampfdruck vorgegeben
                rsrande = 0;
                if (BoundsME[1] != null && BoundsME[1].BCME != null)
                {
                    if (BoundsME[1].BCME.HasTemp)
                        rsrande = BoundsME[1].BCME.MTC * BoundsME[1].BCME.VC;
                    else
                        rsrande = BoundsME[1].BCME.MTC * NonIsoThermal.VOfFiT(BoundsME[1].BCME.RH, (temp1_local + temp3_local) / 2);
                }
                else if (this.Bounds[1] != null && this.Bounds[1].BC != null)
                {
                    if (this.HCBlock.IsYoungConcrete)
                        rsrande = this.Bounds[1].BC.GetMTCSorp(WeN[1] / 1000) *
                            this.Bounds[1].BC.VC;
                    else
                        rsrande = this.Bounds[1].BC.GetMTCSorp(SorpFactScreed) *
                            this.Bounds[1].BC.VC;
                }
                rsrande *= 2.0 * 3.0;
                rs1 += rsrande;
            }

            // Young concrete subtracts the rates dWnDt0 + DWeDalfat0, integrated per node against
            // LoCo, with factor 2·DX to match the scale of 2.
            if (IsYoungConcrete)
            {
                double tq = 0.0;
                for (int i = 0; i < ListMtrlState.Count; i++)
                {
                    tq += this.Gauss.Points[i].Weight * this.Gauss.Points[i].LoCo[0] *
                        (this.ListMtrlState[i].dWnDt0 + this.ListMtrlState[i].DWeDalfat0);
                }
                rs0 -= 2 * DX * tq;
                tq = 0.0;
                for (int i = 0; i < ListMtrlState.Count; i++)
                {
                    tq += this.Gauss.Points[i].Weight * this.Gauss.Points[i].LoCo[1] *
                        (this.ListMtrlState[i].dWnDt0 + this.ListMtrlState[i].DWeDalfat0);
                }
                rs1 -= 2 * DX * tq;
            }


            // Matrix and right-hand side are updated under one lock, unlike the heat assembly,
            // which takes separate locks.
            if (genlockobj != null)
            {
                lock (genlockobj)
                {
                    mmdiag[NodeNrME[0]] += mmk00;
                    mmsubdiag[NodeNrME[0]] += mmk01;
                    mmdiag[NodeNrME[1]] += mmk11;
                    rsv[NodeNrME[0]] += rs0;
                    rsv[NodeNrME[1]] += rs1;
                }
            }
            else
            {
                mmdiag[NodeNrME[0]] += mmk00;
                mmsubdiag[NodeNrME[0]] += mmk01;
                mmdiag[NodeNrME[1]] += mmk11;
                rsv[NodeNrME[0]] += rs0;
                rsv[NodeNrME[1]] += rs1;
            }
        }

        #endregion

        /// <summary>
        /// Die Gleichung prüft die Iteration. serh ähnlich wie BuildStartTimeStepV(),
        /// der wesentliche Unterschied liegt bei der Aktuallisation der Zustände.
        /// Die Berechnungen erfolgen mit aktullen (const.) VC (.vcN) Wert. Zusätzlich werden | Temp0
        /// die Temperaturdifferentialen aktualisiert, damit die rechte Seite der GL keine ungültige Werte
        /// zugrunde legt. Ebenfalls wird der VC-Wert integriert, danch als iterative errechnete VC 
        /// vorgelegt und im nächsten Iterationen als VC1 (global eingeben).
        /// </summary>
        internal void BuildIterV(double[] mmdiag, double[] mmsubdiag, double[] rsv, double[] vc0, double[] vc1,  
            double[] temp0, double[] temp1, double dt, Object genlockobj)
        {
            // The left side 4C/dt + 3K and the right side (4C/dt − K)·v₀ are the
            // three-quarters-implicit scheme multiplied by 4, and the temperature coupling uses
            // the same weights. The matrices come from the iterate in vc1, while the right-hand
            // side still uses the start values in vc0. No boundary flux is added to rsv here.
            double mmk00, mmk01, mmk11, rs0, rs1;

            if (this.StateV == ElementStateType.Sleeping)
                return;

            for (int i = 0; i < 2; i++)
            {
                VCN[i] = vc1[NodeNrME[i]];
            }
            // Material states receive the interpolated iterate first, so BuildCKV1 reads the
            // derivatives at that iterate.
            for (int i = 0; i < ListMtrlState.Count; i++)
            {
                ListMtrlState[i].SetPrelVC(Gauss.Points[i].Value(VCN));
            }

            var vc0_local = vc0[NodeNrME[0]];
            var vc1_local = vc0[NodeNrME[1]];

            var temp0_local = temp0[NodeNr[0]];
            var temp1_local = temp0[NodeNr[1]];
            var temp2_local = temp1[NodeNr[0]];
            var temp3_local = temp1[NodeNr[1]];

            BuildCKV1();

            // links unten
            mmk00 = (4.0 * CVV[0, 0] / dt + 3.0 * this.KVV[0, 0]);
            // rechts oben
            mmk01 = (4.0 * CVV[0, 1] / dt + 3.0 * this.KVV[0, 1]);
            mmk11 = (4.0 * CVV[1, 1] / dt + 3.0 * this.KVV[1, 1]);

            rs0 = (4.0 * CVV[0, 0] / dt - this.KVV[0, 0]) * vc0_local +
                (4.0 * CVV[0, 1] / dt - this.KVV[0, 1]) * vc1_local;
            rs1 = (4.0 * CVV[1, 0] / dt - this.KVV[1, 0]) * vc0_local +
                (4.0 * CVV[1, 1] / dt - this.KVV[1, 1]) * vc1_local;


            rs0 += (-4.0 * CVT[0, 0] / dt - 3.0 * this.KVT[0, 0]) * temp2_local +
                (-4.0 * CVT[0, 1] / dt - 3.0 * this.KVT[0, 1]) * temp3_local;
            rs1 += (-4.0 * CVT[1, 0] / dt - 3.0 * this.KVT[1, 0]) * temp2_local +
                (-4.0 * CVT[1, 1] / dt - 3.0 * this.KVT[1, 1]) * temp3_local;

            rs0 += (4.0 * CVT[0, 0] / dt - this.KVT[0, 0]) * temp0_local +
                (4.0 * CVT[0, 1] / dt - this.KVT[0, 1]) * temp1_local;
            rs1 += (4.0 * CVT[1, 0] / dt - this.KVT[1, 0]) * temp0_local +
                (4.0 * CVT[1, 1] / dt - this.KVT[1, 1]) * temp1_local;

            if (IsYoungConcrete)
            {
                double tq = 0.0;
                for (int i = 0; i < ListMtrlState.Count; i++)
                {
                    tq += this.Gauss.Points[i].Weight * this.Gauss.Points[i].LoCo[0] *
                        (this.ListMtrlState[i].dWnDt1 + this.ListMtrlState[i].DWeDalfat1);
                }
                // Source rates at the iterate are subtracted with factor 4·DX to match the scale
                // of 4.
                rs0 -= 4 * DX * tq;
                tq = 0.0;
                for (int i = 0; i < ListMtrlState.Count; i++)
                {
                    tq += this.Gauss.Points[i].Weight * this.Gauss.Points[i].LoCo[1] *
                        (this.ListMtrlState[i].dWnDt1 + this.ListMtrlState[i].DWeDalfat1);
                }
                rs1 -= 4 * DX * tq;
            }

            if (genlockobj != null)
            {
                lock (genlockobj)
                {
                    mmdiag[NodeNrME[0]] += mmk00;
                    mmsubdiag[NodeNrME[0]] += mmk01;
                    mmdiag[NodeNrME[1]] += mmk11;
                    rsv[NodeNrME[0]] += rs0;
                    rsv[NodeNrME[1]] += rs1;
                }
            }
            else
            {
                mmdiag[NodeNrME[0]] += mmk00;
                mmsubdiag[NodeNrME[0]] += mmk01;
                mmdiag[NodeNrME[1]] += mmk11;
                rsv[NodeNrME[0]] += rs0;
                rsv[NodeNrME[1]] += rs1;
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Writes the nodal TE, Fcc, Wn and We into row ElementID, or NaN where a quantity does not
        /// apply: the young-concrete fields for other blocks or while temperature sleeps, and We
        /// for dry blocks or while moisture sleeps.
        /// </summary>
        internal void GetCurWeWnResult(double[,] te, double[,] fcc, double[,] we, double[,] wn)
        {
            #region We_en
            if (!IsYoungConcrete)
            {
                te[ElementID, 0] = double.NaN;
                te[ElementID, 1] = double.NaN;

                fcc[ElementID, 0] = double.NaN;
                fcc[ElementID, 1] = double.NaN;

                wn[ElementID, 0] = double.NaN;
                wn[ElementID, 1] = double.NaN;
            }
            else if (StateT == ElementStateType.Sleeping)
            {
                te[ElementID, 0] = double.NaN;
                te[ElementID, 1] = double.NaN;

                fcc[ElementID, 0] = double.NaN;
                fcc[ElementID, 1] = double.NaN;

                wn[ElementID, 0] = double.NaN;
                wn[ElementID, 1] = double.NaN;
            }
            else
            {
                te[ElementID, 0] = TEN[0];
                te[ElementID, 1] = TEN[1];

                fcc[ElementID, 0] = FccN[0];
                fcc[ElementID, 1] = FccN[1];

                wn[ElementID, 0] = WnN[0];
                wn[ElementID, 1] = WnN[1];
            }

            // Moisture output returns early after writing NaN, so only awake moist elements report
            // their WeN values.
            if (!IsMoist)
            {
                we[ElementID, 0] = double.NaN;
                we[ElementID, 1] = double.NaN;
                return;
            }
            if (StateV == ElementStateType.Sleeping)
            {
                we[ElementID, 0] = double.NaN;
                we[ElementID, 1] = double.NaN;
                return;
            }
            else
            {
                we[ElementID, 0] = WeN[0];
                we[ElementID, 1] = WeN[1];
            }
            #endregion

        }

        /// <summary>
        /// Calls Saturate(targetfi) on each Gauss-point state and returns DX·Σ weight·result. The
        /// nodes get targetfi·Vs(TN); for example, 0.9 and Vs 0.017 give 0.0153. The flag makes the
        /// next GetStartVC keep these values.
        /// </summary>
        internal double Saturate(double targetfi)
        {
            double sq = 0.0;
            for (int i = 0; i < ListMtrlState.Count; i++)
            {
                sq += Gauss.Points[i].Weight * ListMtrlState[i].Saturate(targetfi);
            }
            SaturationAdjusted = true;
            VCN[0] = targetfi * NonIsoThermal.Vs(TN[0]);
            VCN[1] = targetfi * NonIsoThermal.Vs(TN[1]);
            return sq * DX;
        }
    }
}
