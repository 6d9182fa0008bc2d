/*
 * Three-node triangle element for coupled transient heat and moisture computation, built on
 * HMCElement's node numbering, boundary and state fields. InitValues computes the geometry once:
 * shape-function gradients, twice the area and edge lengths. The build methods then add element
 * matrices and right-hand sides into shared global systems, heat through NodeNr and moisture
 * through NodeNrME, and the update methods pass the solved nodal values back to one material state
 * per Gauss point. Heat weights new and old temperatures 2/3 and 1/3; moisture is first assembled
 * with equal weights from start-of-step properties (BuildStartTimeStepV), then with 3/4 and 1/4
 * from preliminary properties (BuildIterV). Scratch arrays such as TN, TN0, VCN and CKT are
 * overwritten by each call, so one element must not be driven by two threads at once; the lock
 * parameters guard only the shared global arrays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.Mesh;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.GeneralComputation;
using TELVINO.ConTeSt.Misc;

namespace TELVINO.ConTeSt.HeatMoistComputation
{
    /// <summary>
    /// Nodes are P(0), P(1), P(2), and edge k is the edge opposite node k, joining the other two
    /// nodes. Bounds[k] and BoundsME[k] hold that edge's boundary conditions, which is why a
    /// condition on edge 0 only ever touches rows and columns 1 and 2.
    /// </summary>
    public class HMCElement2D : HMCElement
    {
        #region Gaussian integration

        /// <summary>
        /// Every per-point array here has one entry per Gauss point, index n matching
        /// Gauss.Points[n]: ListMtrlState, TE, Fcc, We and Wn. Points[n].Value(nodal) takes three
        /// nodal values and gives the value at that point, and Gauss.Vertices maps per-point values
        /// back onto three nodal entries.
        /// </summary>
        GaussInt2D Gauss = GaussInt2DDef.ListGaussInt2D[3];

        #endregion

        /// <summary>
        /// Highest node of the element and its temperature.
        /// </summary>
        public double TopY => System.Math.Max(P(0).Y, System.Math.Max(P(1).Y, P(2).Y));
        /// <summary>
        /// Picks the highest node; on equal Y the lower index wins, so if P(0) and P(2) share the
        /// top height it reads TN[0]. TN holds whatever nodal temperatures the last build or update
        /// loaded, so the value depends on which call ran last.
        /// </summary>
        public double TopTemp => TN[P(0).Y >= P(1).Y ? (P(0).Y >= P(2).Y ? 0 : 2) : (P(1).Y >= P(2).Y ? 1 : 2)];

        /// <summary>
        /// Set by InitValues. VJ/2 is the area and VJ/6 is area/3; for nodes (0,0), (1,0), (0,1) VJ
        /// is 1.
        /// </summary>
        double VJ;                      //Twice the area
        /// <summary>
        /// rho*c*VJ/24 equals rho*c*Area/12, the off-diagonal entry of a linear triangle's
        /// consistent capacity matrix; BuildT doubles it on the diagonal.
        /// </summary>
        double RocVJ24;

        double[] HTCCorr = new double[3];

        double[] DG = new double[3];    //length of edge between opposing vertices
        /// <summary>
        /// Used instead of DG on an edge whose boundary is moving, so that edge's terms scale with
        /// its x-extent only; a vertical moving edge then contributes nothing.
        /// </summary>
        double[] DGP = new double[3];   //length of edge between opposing vertices projected along x-or-r axis

        /// <summary>
        /// After InitValues, D[i,0] and D[i,1] are dN_i/dx and dN_i/dy of node i's linear shape
        /// function, that is b and c divided by twice the area; they are constant over the element.
        /// </summary>
        double[,] D = new double[3, 2]; //Shape functions D = [b//c], D/area
        /// <summary>
        /// Df[i,j] = (grad N_i · grad N_j)·Area/3. For nodes (0,0), (1,0), (0,1): Df[0,0] = 2·1/6 =
        /// 1/3 and Df[0,1] = −1/6. Heat uses it as one third of the conduction matrix, moisture
        /// multiplies it by 3 to get the full matrix.
        /// </summary>
        double[,] Df = new double[3, 3]; //D*D'*VJ/6

        /// <summary>
        /// Entry k holds edge k's direction components divided by its length, dy/L here and dx/L in
        /// dTdyf, fixed by InitValues.
        /// </summary>
        double[] dTdxf = new double[3]; // dT/dx
        double[] dTdyf = new double[3]; // dT/dy

        /// <summary>
        /// Reused inside BuildT: first the capacity matrix over dt, then, once the global matrix
        /// has its share, capacity over dt minus one third of conduction, which the right-hand-side
        /// overload multiplies by the old temperatures.
        /// </summary>
        double[,] CKT = new double[3, 3];   //C/dt*Area
        /// <summary>
        /// Filled by BuildCKV0/BuildCKV1: CVV[i,j] = Area·Σ w·LoCo[i]·LoCo[j]·DWeDv and CVT the
        /// same with DWeDT. Both are symmetric; only six entries of each are computed and mirrored.
        /// </summary>
        double[,] CVV = new double[3, 3];   //CVV/dt*Area
        double[,] CVT = new double[3, 3];   //CVT/dt*Area

        /// <summary>
        /// KVV multiplies moisture and KVT multiplies temperature in the moisture equations. Each
        /// is the full gradient matrix scaled by a weighted sum of one TranspCoeff item, and KVV
        /// also receives the surface transfer terms. Both are rebuilt on every BuildCKV call.
        /// </summary>
        double[,] KVT = new double[3, 3];
        double[,] KVV = new double[3, 3];

        /// <summary>
        /// NewK is the conductivity BuildT uses; UpdateHeatCond moves it into OldK before computing
        /// a new one. InitValues resets both to 0.
        /// </summary>
        double OldK, NewK;
        /// <summary>
        /// Per-Gauss-point copies of the states' TE, Fcc, We and Wn values, refreshed at start-up
        /// and after each final update, then mapped to the nodal TEN, FccN, WeN and WnN used in
        /// results.
        /// </summary>
        double[] TE;    
        double[] Fcc;   
        double[] We;    
        double[] Wn;    

        /// <summary>
        /// One material state per Gauss point, in the order of Gauss.Points, created only when
        /// IsMoist is true.
        /// </summary>
        List<HMCMtrlStateYC2018> ListMtrlState;

       /// <summary>
       /// Allocates the per-point arrays and, for moist blocks, the states; no geometry is computed
       /// here, so InitValues has to run before any build or update.
       /// </summary>
       public HMCElement2D(HMCBlock block, MHMElement mel)
            : base(block, mel)
        {
           if(IsMoist) 
            {
                ListMtrlState = new List<HMCMtrlStateYC2018>();
                for(int n = 0; n < Gauss.PointCount; n++)
                {
                    // The block's material is cast to HMCMtrlYCME2018, and any other material type
                    // makes this cast throw InvalidCastException.
                    ListMtrlState.Add(new HMCMtrlStateYC2018((HMCMtrlYCME2018)block.Mtrl));
                }
            }

            // Per-point arrays are allocated for every element, but only the moist and
            // young-concrete paths fill them.
            TE = new double[Gauss.PointCount];
            Fcc = new double[Gauss.PointCount];
            We = new double[Gauss.PointCount];
            Wn = new double[Gauss.PointCount];
        }

        #region Init

        /// <summary>
        /// Computes every geometry-only factor once, and throws for an element whose node order
        /// gives zero or negative area, so nodes have to run counter-clockwise.
        /// </summary>
        public override void InitValues()
        {
            base.InitValues();

            OldK = 0.0;
            NewK = 0.0;

            //B-matrix = [b//c]
            D[0, 0] = P(1).Y - P(2).Y;
            // Row i holds b_i = y_j − y_k and c_i = x_k − x_j for the cyclic order (i, j, k). For
            // nodes (0,0), (1,0), (0,1) the rows are (−1, −1), (1, 0) and (0, 1).
            D[0, 1] = P(2).X - P(1).X;

            D[1, 0] = P(2).Y - P(0).Y;
            D[1, 1] = P(0).X - P(2).X;

            D[2, 0] = P(0).Y - P(1).Y;
            D[2, 1] = P(1).X - P(0).X;

            // 2*Area
            double temp = P(0).X * D[0, 0] +
                          P(0).Y * D[0, 1] +
                          P(1).X * P(2).Y -
                          P(2).X * P(1).Y;

            // temp is twice the signed area: in the example 0·(−1) + 0·(−1) + 1·1 − 0·0 = 1.
            // Clockwise or collinear nodes give temp ≤ 0 and stop the run with
            // UnrecoverableException before anything is divided by it.
            if(temp <= 0) 
                throw new UnrecoverableException(Xlator.X("Elementvolymen är noll"));

            //B = [b//c]
            for(int i = 0; i < 3; i++)
            {
                for(int j = 0; j < 2; j++)
                {
                    // Turns b and c into shape-function gradients; with temp = 1 in the example
                    // they stay unchanged.
                    D[i, j] /= temp;    //B/(2*Area)
                }
            }

            //Twice the area
            VJ = ((P(0).X - P(2).X) * (P(1).Y - P(2).Y)) -
                 ((P(1).X - P(2).X) * (P(0).Y - P(2).Y));

            // VJ above is the same twice-area value by another expression, 1 in the example. DG[k]
            // is the length of the edge opposite node k, √2 for edge 0 there; any zero-length edge
            // would already have failed the area check.
            DG[0] = (P(2) - P(1)).Abs;
            DG[1] = (P(0) - P(2)).Abs;
            DG[2] = (P(1) - P(0)).Abs;

            // Only the x-extent: for the edge from (1,0) to (0,1), DGP[0] = 1 while DG[0] ≈ 1.414.
            DGP[0] = Math.Abs(P(2).X - P(1).X);
            DGP[1] = Math.Abs(P(0).X - P(2).X);
            DGP[2] = Math.Abs(P(1).X - P(0).X);

            //Shape
            for(int i = 0; i < 3; i++) 
                for(int j = 0; j < 3; j++) 
                    Df[i, j] = (D[i, 0] * D[j, 0] + D[i, 1] * D[j, 1]) * VJ / 6.0;

            // For edge 0 of the example: (1 − 0)/√2 ≈ 0.707 into dTdxf[0] and (0 − 1)/√2 ≈ −0.707
            // into dTdyf[0].
            dTdxf[0] = (P(2).Y - P(1).Y) / DG[0];
            dTdyf[0] = (P(2).X - P(1).X) / DG[0];
            dTdxf[1] = (P(0).Y - P(2).Y) / DG[1];
            dTdyf[1] = (P(0).X - P(2).X) / DG[1];
            dTdxf[2] = (P(1).Y - P(0).Y) / DG[2];
            dTdyf[2] = (P(1).X - P(0).X) / DG[2];

            // Density and heat capacity are read only here, so a later change in the material
            // reaches BuildT only after InitValues runs again.
            RocVJ24 = HCBlock.Mtrl.Density * HCBlock.Mtrl.HeatCapacitivity * VJ / 24.0;

        }


        /// <summary>
        /// Chooses the element's starting nodal temperatures by state and adds them into StartT,
        /// counting each addition in countST per global node, so a shared node ends with the sum
        /// over its non-sleeping elements and how many there were. A sleeping element changes
        /// nothing.
        /// </summary>
        public void GetStartTemp(double[] StartT, double[] OldT, double[] countST, object lockobj)
        {
            switch(StateT)
            {
                case(ElementStateType.AwakeFromStart):
                case(ElementStateType.WakingUp):
                    // A freshly started or waking element takes the block's start temperature at
                    // each node point, while an awake one continues from the previous solution
                    // OldT.
                    for(int i = 0; i < 3; i++)
                        TN[i] = HCBlock.StartTemp[P(i)];
                    break;
                case(ElementStateType.Awake):
                    for(int i = 0; i < 3; i++)
                        TN[i] = OldT[NodeNr[i]];
                    break;
            }
            if(StateT != ElementStateType.Sleeping)
            {
                // The same accumulation runs with or without the lock; a non-null lockobj
                // serializes it when several elements add into the shared arrays in parallel.
                if(lockobj != null)
                {
                    lock(lockobj)
                    {
                        for(int i = 0; i < 3; i++)
                        {
                            StartT[NodeNr[i]] += TN[i];
                            countST[NodeNr[i]]++;
                        }
                    }
                }
                else
                {
                    for(int i = 0; i < 3; i++)
                    {
                        StartT[NodeNr[i]] += TN[i];
                        countST[NodeNr[i]]++;
                    }
                }
            }

            if(IsYoungConcrete)
            {
                // Only at start or wake-up: each state is seeded with the temperature at its Gauss
                // point, and its TE0, Fcc0 and Wn0 are copied and mapped to the nodes so results
                // exist before the first step.
                if(StateT == ElementStateType.AwakeFromStart || StateT == ElementStateType.WakingUp)
                {
                    //Fill startdegreeofhydration or setup connections between timesteps 

                    for(int i = 0; i < ListMtrlState.Count; i++)
                    {
                        // Value(TN) reads the nodal temperatures chosen above, so TN has to be set
                        // before this loop.
                        ListMtrlState[i].SetStartDataT(Gauss.Points[i].Value(TN));
                        Wn[i] = ListMtrlState[i].Wn0;
                        TE[i] = ListMtrlState[i].TE0;
                        Fcc[i] = ListMtrlState[i].Fcc0;
                    }

                    Gauss.Vertices(Wn, ref WnN);
                    Gauss.Vertices(TE, ref TEN);
                    Gauss.Vertices(Fcc, ref FccN);
                }
            }
        }

        /// <summary>
        /// Moisture counterpart of GetStartTemp, indexed through NodeNrME; it returns at once for
        /// blocks that are not moist.
        /// </summary>
        public void GetStartVC(double[] StartVC, double[] OldVC, double[] countSVC, object lockobj)
        {
            if(!HCBlock.IsMoist)
                return;

            switch(StateV)
            {
                case(ElementStateType.AwakeFromStart):
                case(ElementStateType.WakingUp):
                    // A starting or waking element begins uniform: every state is seeded and the
                    // mean of their VStart goes to all three nodes. Two points at 0.02 and 0.04
                    // give 0.03 at each node.
                    double vcav = 0;
                    for(int i = 0; i < ListMtrlState.Count; i++)
                    {
                        ListMtrlState[i].SetStartDataV();
                        vcav += ListMtrlState[i].VStart;
                    }
                    double vc = vcav / ListMtrlState.Count;
                    for(int i = 0; i < 3; i++)
                        VCN[i] = vc;
                    break;
                case(ElementStateType.Awake):
                    // An awake element continues from the previous moisture solution at its
                    // NodeNrME nodes.
                    for(int i = 0; i < 3; i++)
                        VCN[i] = OldVC[NodeNrME[i]];
                    break;
            }
            if(StateV != ElementStateType.Sleeping)
            {
                if(lockobj != null)
                {
                    lock(lockobj)
                    {
                        for(int i = 0; i < 3; i++)
                        {
                            StartVC[NodeNrME[i]] += VCN[i];
                            countSVC[NodeNrME[i]]++;
                        }
                    }
                }
                else
                {
                    for(int i = 0; i < 3; i++)
                    {
                        StartVC[NodeNrME[i]] += VCN[i];
                        countSVC[NodeNrME[i]]++;
                    }
                }
            }

            if(IsMoist)
            {
                if(StateV == ElementStateType.AwakeFromStart || StateV == ElementStateType.WakingUp)
                {
                    //Fill startdegreeofhydration or setup connections between timesteps 

                    for(int i = 0; i < ListMtrlState.Count; i++)
                    {
                        // Start We values are mapped to the nodes through WeN so moisture results
                        // exist from the start.
                        We[i] = ListMtrlState[i].We0;
                    }

                    Gauss.Vertices(We, ref WeN);
                }
            }
        }

        /// <summary>
        /// Returns an element time measure, or −1 when moisture is sleeping, the block is not
        /// moist, or any point has a transport coefficient ≤ 0; a waking element returns a fixed
        /// 900.0. Otherwise it is Area·mean(DWeDv0)/mean(TranspCoeff0.Item1): Area 0.5, mean
        /// capacity 2 and mean coefficient 0.1 give 10.
        /// </summary>
        internal double GetCurEuler()
        {
            if(StateV == ElementStateType.Sleeping)
                return -1;

            if(!IsMoist)
                return -1;

            if(StateV == ElementStateType.WakingUp)
                return 900.0;

            //Compute Euler time
            double avec = 0, avet = 0;
            // Side effect: IsFrozenZeroTransport is recomputed from the start-of-step
            // coefficients, and the moisture matrices and assembly read it afterwards. Clearing it
            // first lets an element that has thawed transport again.
            IsFrozenZeroTransport = false;
            ListMtrlState.ForEach(m =>
            {
                avec += m.DWeDv0;

                var tc = m.TranspCoeff0;
                if(tc.Item1 <= 0)
                {
                    IsFrozenZeroTransport = true;
                }

                avet += tc.Item1;
            });
            // Tested after the loop, so a single non-positive coefficient is enough; it also keeps
            // a zero or negative avet out of the division.
            if(IsFrozenZeroTransport)
                return -1;
            avec /= ListMtrlState.Count;
            avet /= ListMtrlState.Count;
            return VJ / 2.0 * avec / avet;
        }
        #endregion // Init


        #region Nödvändiga medlemmar i ConTeSt:
        #region Access
        /// <summary>
        /// Unweighted mean of the states' TE0 over the Gauss points; it needs the states, so it
        /// applies to moist blocks only.
        /// </summary>
        public double Age
        {
            get
            {
                double sum = 0.0;
                ListMtrlState.ForEach(s => sum += s.TE0);
                return sum / ListMtrlState.Count;
            }
        }

        /// <summary>
        /// Unweighted mean of the states' conductivities, used by UpdateHeatCond for moist blocks.
        /// </summary>
        public double HeatCond
        {
            get
            {
                double sum = 0.0;
                ListMtrlState.ForEach(s => sum += s.HeatCond);
                return sum / ListMtrlState.Count;
            }
        }
        #endregion


        #region Thermals
        //Update thermal properties
        public bool UpdateHeatCond()
        {
            // Returns whether the conductivity differs from the one in use before, by exact
            // comparison. Since InitValues sets OldK to 0, the first call reports a change
            // whenever the new value is non-zero. Non-moist blocks ask the material with argument
            // 0.0.
            OldK = NewK;

            //for simulation of moist materials
            if (IsMoist == true)
            {
                NewK = this.HeatCond;
            }
            else NewK = HCBlock.Mtrl.HeatConductivity(0.0);
            return OldK != NewK;
        }

        //Build new stiffness matrix

        public void BuildT(SparseMatrix pMM, double[] pRS, double[] pOldTemp, double dt, object mmlockobj, object rslockobj)

        {
            //skip
            if (StateT == ElementStateType.Sleeping)
                return;
            // Young-concrete states get the new step length before any of their source rates are
            // read by the right-hand-side overload below.
            if (IsYoungConcrete == true)
                for (int n = 0; n < ListMtrlState.Count; n++)
                    ListMtrlState[n].SetStartTimeStep(dt);

            // CKT becomes the consistent capacity over dt: rho·c·Area/12/dt off the diagonal and
            // twice that on it. With rho·c = 2e6, VJ = 1 and dt = 3600, o ≈ 23.1 and the diagonal
            // ≈ 46.3.
            double o = RocVJ24 / dt;
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    CKT[i, j] = (i == j ? 2.0 : 1.0) * o;

            //K = kDf
            double[,] K = new double[3, 3];
            // Because Df carries Area/3, K is one third of the conduction matrix.
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    K[i, j] = NewK * Df[i, j];

            //Boundary
            if (Bounds[0] != null && Bounds[0].BC != null)
            {
                // Edge 0 adds a film term coupling nodes 1 and 2 only: hL/9 on each diagonal and
                // hL/18 off it, one third of the full edge matrix hL/6·[2 1; 1 2]. With h = 9 and
                // L = 2 that is 2 and 1.
                double temp = Bounds[0].BC.HTC / 18.0;  //h/6 for element, /3 for surface integral
                if (Bounds[0].IsMoving) temp *= DGP[0]; else temp *= DG[0];
                double temp2 = temp * 2.0;
                K[1, 1] += temp2;
                K[1, 2] += temp;
                K[2, 1] += temp;
                K[2, 2] += temp2;
            }
            // Edges 1 and 2 repeat this for node pairs (0,2) and (0,1).
            if (Bounds[1] != null && Bounds[1].BC != null)
            {
                double temp = Bounds[1].BC.HTC / 18.0;  //h/6 for element, /3 for surface integral
                if (Bounds[1].IsMoving) temp *= DGP[1]; else temp *= DG[1];
                double temp2 = temp * 2.0;
                K[0, 0] += temp2;
                K[0, 2] += temp;
                K[2, 0] += temp;
                K[2, 2] += temp2;
            }
            if (Bounds[2] != null && Bounds[2].BC != null)
            {
                double temp = Bounds[2].BC.HTC / 18.0;  //h/6 for element, /3 for surface integral
                if (Bounds[2].IsMoving) temp *= DGP[2]; else temp *= DG[2];
                double temp2 = temp * 2.0;
                K[0, 0] += temp2;
                K[0, 1] += temp;
                K[1, 0] += temp;
                K[1, 1] += temp2;
            }


            // Adds C/dt + 2K, that is C/dt + (2/3)·Kc with Kc the full conduction-plus-film
            // matrix. The lock protects only the shared sparse matrix.
            if (mmlockobj != null)
            {
                lock (mmlockobj) //Multi thread thing
                    for (int i = 0; i < 3; i++)
                        for (int j = 0; j < 3; j++)
                        {
                            pMM[NodeNr[i]][NodeNr[j]] += CKT[i, j];
                            pMM[NodeNr[i]][NodeNr[j]] += 2.0 * K[i, j];
                        }
            }
            else
                for (int i = 0; i < 3; i++)
                    for (int j = 0; j < 3; j++)
                    {
                        pMM[NodeNr[i]][NodeNr[j]] += CKT[i, j];
                        pMM[NodeNr[i]][NodeNr[j]] += 2.0 * K[i, j];
                    }

            //dCdT
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    CKT[i, j] -= K[i, j];

            // CKT was just turned into C/dt − K = C/dt − (1/3)·Kc, the operator for the old
            // temperatures, so the right side must be built after the matrix and from the same K.
            // Together the sides weight new and old temperatures 2/3 and 1/3.
            BuildT(pRS, pOldTemp, rslockobj);
        }

        /// <summary>
        /// Right-hand-side overload. It uses CKT as the matrix overload left it, so calling it
        /// alone reuses the most recent operator and conductivity.
        /// </summary>
        public void BuildT(double[] pRS, double[] pOldTemp, object rslockobj)
        {
            //skip
            if (StateT == ElementStateType.Sleeping)
                return;
            //Generate right hand side
            for (int i = 0; i < 3; i++)
                TN[i] = pOldTemp[NodeNr[i]];
            // C = CKT·T_old for the element's three nodes.
            double[] C = new double[3];
            for (int i = 0; i < 3; i++)
                C[i] = CKT[i, 0] * TN[0] + CKT[i, 1] * TN[1] + CKT[i, 2] * TN[2];

            //Boundary
            double[] R = new double[3];
            // The load on edge 0 is (h·T∞ + P)·L/2 and goes to both end nodes 1 and 2: h = 10, T∞
            // = 20, P = 0 and L = 2 give 200 per node. Unlike the film matrix it is not divided by
            // 3.
            if (Bounds[0] != null && Bounds[0].BC != null)
            {
                R[0] = (Bounds[0].BC.HTC * Bounds[0].BC.T + Bounds[0].BC.P) / 2.0;
                if (Bounds[0].IsMoving) R[0] *= DGP[0]; else R[0] *= DG[0];
            }
            if (Bounds[1] != null && Bounds[1].BC != null)
            {
                R[1] = (Bounds[1].BC.HTC * Bounds[1].BC.T + Bounds[1].BC.P) / 2.0;
                if (Bounds[1].IsMoving) R[1] *= DGP[1]; else R[1] *= DG[1];
            }
            if (Bounds[2] != null && Bounds[2].BC != null)
            {
                R[2] = (Bounds[2].BC.HTC * Bounds[2].BC.T + Bounds[2].BC.P) / 2.0;
                if (Bounds[2].IsMoving) R[2] *= DGP[2]; else R[2] *= DG[2];
            }

            //Assemble
            if (rslockobj != null)
            {
                lock (rslockobj) //Multi thread thing
                {
                    for (int i = 0; i < 3; i++)
                        pRS[NodeNr[i]] += C[i];
                    if (Bounds[0] != null && Bounds[0].BC != null)
                    {
                        pRS[NodeNr[1]] += R[0];
                        pRS[NodeNr[2]] += R[0];
                    }
                    if (Bounds[1] != null && Bounds[1].BC != null)
                    {
                        pRS[NodeNr[0]] += R[1];
                        pRS[NodeNr[2]] += R[1];
                    }
                    if (Bounds[2] != null && Bounds[2].BC != null)
                    {
                        pRS[NodeNr[0]] += R[2];
                        pRS[NodeNr[1]] += R[2];
                    }
                }
            }
            else
            {
                for (int i = 0; i < 3; i++)
                    pRS[NodeNr[i]] += C[i];
                if (Bounds[0] != null && Bounds[0].BC != null)
                {
                    pRS[NodeNr[1]] += R[0];
                    pRS[NodeNr[2]] += R[0];
                }
                if (Bounds[1] != null && Bounds[1].BC != null)
                {
                    pRS[NodeNr[0]] += R[1];
                    pRS[NodeNr[2]] += R[1];
                }
                if (Bounds[2] != null && Bounds[2].BC != null)
                {
                    pRS[NodeNr[0]] += R[2];
                    pRS[NodeNr[1]] += R[2];
                }
            }
            //young 
            if (HCBlock.IsYoungConcrete)
            {
                // Heat source from the states' old rate: q_i = VJ/6·Σ w·dQdt0·LoCo[i]. VJ/6 is
                // half the VJ/3 that BuildTQ applies to dQdt1, so old and new rates enter one to
                // two, the same 1/3 and 2/3 split as conduction.
                double[] q = new double[3];
                q[0] = q[1] = q[2] = 0.0;
                //
                for (int i = 0; i < Gauss.PointCount; i++)
                    q[0] += ListMtrlState[i].dQdt0 * Gauss.Points[i].LoCo[0] * Gauss.Points[i].Weight;
                q[0] *= VJ / 6.0;       //J/m3, /6 for area integral, includes area
                                        //
                for (int i = 0; i < Gauss.PointCount; i++)
                    q[1] += ListMtrlState[i].dQdt0 * Gauss.Points[i].LoCo[1] * Gauss.Points[i].Weight;
                q[1] *= VJ / 6.0;       //J/m3, /6 for area integral, includes area
                                        //
                for (int i = 0; i < Gauss.PointCount; i++)
                    q[2] += ListMtrlState[i].dQdt0 * Gauss.Points[i].LoCo[2] * Gauss.Points[i].Weight;
                q[2] *= VJ / 6.0;       //J/m3, /6 for area integral, includes area
                if (rslockobj != null)
                    lock (rslockobj) //Multi thread thing
                    {
                        pRS[NodeNr[0]] += q[0];
                        pRS[NodeNr[1]] += q[1];
                        pRS[NodeNr[2]] += q[2];
                    }
                else
                {
                    pRS[NodeNr[0]] += q[0];
                    pRS[NodeNr[1]] += q[1];
                    pRS[NodeNr[2]] += q[2];
                }
            }
        }

        /// <summary>
        /// Source for the new end of the step: the current estimate pTemp is interpolated to each
        /// Gauss point and passed to SetPrelTemp, then dQdt1 is integrated with VJ/3 and added into
        /// pQ, a vector separate from pRS. For blocks that are not young concrete it only loads TN.
        /// </summary>
        public void BuildTQ(double[] pQ, double[] pTemp, double dt, object  rslockobj)
        {
            //skip
            if (StateT == ElementStateType.Sleeping)
                return;

            for (int i = 0; i < 3; i++)
                TN[i] = pTemp[NodeNr[i]];
            if (IsYoungConcrete == true)
            {
                for (int n = 0; n < ListMtrlState.Count; n++)
                    ListMtrlState[n].SetPrelTemp(Gauss.Points[n].Value(TN));

                //young 
                double[] q = new double[3];
                q[0] = q[1] = q[2] = 0.0;
                //
                for (int i = 0; i < Gauss.PointCount; i++)
                    q[0] += ListMtrlState[i].dQdt1 * Gauss.Points[i].LoCo[0] * Gauss.Points[i].Weight;
                // One point with LoCo (1/3, 1/3, 1/3), weight 1, dQdt1 = 9 and VJ = 1 gives q_i =
                // 9·(1/3)·1/3 = 1 for each node.
                q[0] *= VJ / 3.0;       //J/m3, includes area
                for (int i = 0; i < Gauss.PointCount; i++)
                    q[1] += ListMtrlState[i].dQdt1 * Gauss.Points[i].LoCo[1] * Gauss.Points[i].Weight;
                q[1] *= VJ / 3.0;       //J/m3, includes area
                for (int i = 0; i < Gauss.PointCount; i++)
                    q[2] += ListMtrlState[i].dQdt1 * Gauss.Points[i].LoCo[2] * Gauss.Points[i].Weight;
                q[2] *= VJ / 3.0;       //J/m3, includes area
                
                if (rslockobj != null)
                {
                    lock (rslockobj) //Multi thread thing
                    {
                        pQ[NodeNr[0]] += q[0];                                          
                        pQ[NodeNr[1]] += q[1];                                          
                        pQ[NodeNr[2]] += q[2];                                          
                    }   
                }
                else
                {
                    pQ[NodeNr[0]] += q[0];             
                    pQ[NodeNr[1]] += q[1];             
                    pQ[NodeNr[2]] += q[2];             
                }
            }
        }
        //Update degree of hydration and heataccumulation
        public void UpdateT(double[] pNewTemp, double dt)
        {
            if (StateT == ElementStateType.Sleeping)
                return;
            // Young concrete only: final nodal temperatures go to each state through SetFinalTemp,
            // and the states' TE1, Fcc1 and Wn1 replace the per-point arrays and their nodal maps.
            if (IsYoungConcrete == true)
            {
                for (int i = 0; i < 3; i++)
                    TN[i] = pNewTemp[NodeNr[i]];
                for (int n = 0; n < ListMtrlState.Count; n++)
                {
                    ListMtrlState[n].SetFinalTemp(Gauss.Points[n].Value(TN));
                    TE[n] = ListMtrlState[n].TE1;
                    Fcc[n] = ListMtrlState[n].Fcc1;
                    Wn[n] = ListMtrlState[n].Wn1;
                }
                Gauss.Vertices(TE, ref TEN);
                Gauss.Vertices(Fcc, ref FccN);
                Gauss.Vertices(Wn, ref WnN);
                {
                    // EarlyFreezing and TMaxExceeded are only ever set here, never cleared: the
                    // first trips once the lowest nodal Fcc is under 5.0 while any node is below
                    // 0, the second once any node exceeds a non-null TMax. IsFrozenZeroTransport
                    // is recomputed each call from the nodal temperatures, and GetCurEuler also
                    // writes it, so whichever ran last decides.
                    if (!EarlyFreezing && FccN.Min() < 5.0 && TN.Min() < 0.0)
                        EarlyFreezing = true;
                    if (!TMaxExceeded && TMax != null && TN.Max() > TMax)
                        TMaxExceeded = true;
                    IsFrozenZeroTransport = TN.Min() < 0.0;
                }
            }
        }

        #endregion


        #region Moistures
        /// <summary>
        /// Closes a step. Nothing happens while temperature is sleeping, even if moisture is awake.
        /// For moist blocks with moisture awake, final nodal moisture goes to the states and
        /// refreshes We and WeN; young-concrete states then run PostProcessTimeStep, after any
        /// SetFinalVC above.
        /// </summary>
        public void UpdateV(double[] pNewVC, double dt)
        {
            if (StateT == ElementStateType.Sleeping)
                return;
            if (StateV != ElementStateType.Sleeping)
            {
                if (HCBlock.IsMoist == true)
                {
                    for (int i = 0; i < 3; i++)
                        VCN[i] = pNewVC[NodeNrME[i]];
                    for (int n = 0; n < ListMtrlState.Count; n++)
                    {
                        ListMtrlState[n].SetFinalVC(Gauss.Points[n].Value(VCN));
                        We[n] = ListMtrlState[n].We1;
                    }
                    Gauss.Vertices(We, ref WeN);
                }
            }
            if (IsYoungConcrete == true)
            {
                for (int n = 0; n < ListMtrlState.Count; n++)
                    ListMtrlState[n].PostProcessTimeStep();
            }
        }
        #endregion
        #endregion
        #region Moisture matrices
        /// <summary>
        /// Moisture matrices from the start-of-step (…0) state values: capacities CVV and CVT by
        /// Gauss quadrature with factor VJ/2 = Area, and KVV and KVT as the full gradient matrix
        /// scaled by Σ w·Item1 and Σ w·Item2 of TranspCoeff0.
        /// </summary>
        void BuildCKV0()
        {
            double sum = 0.0;
            for (int i = 0; i < ListMtrlState.Count; i++)
                sum += Gauss.Points[i].Weight * Gauss.Points[i].LoCo[0] * Gauss.Points[i].LoCo[0] * ListMtrlState[i].DWeDv0;
            CVV[0, 0] = VJ / 2.0 * sum;
            sum = 0.0;
            for (int i = 0; i < ListMtrlState.Count; i++)
                sum += Gauss.Points[i].Weight * Gauss.Points[i].LoCo[0] * Gauss.Points[i].LoCo[1] * ListMtrlState[i].DWeDv0;
            CVV[1, 0] = CVV[0, 1] = VJ / 2.0 * sum;
            sum = 0.0;
            for (int i = 0; i < ListMtrlState.Count; i++)
                sum += Gauss.Points[i].Weight * Gauss.Points[i].LoCo[0] * Gauss.Points[i].LoCo[2] * ListMtrlState[i].DWeDv0;
            CVV[2, 0] = CVV[0, 2] = VJ / 2.0 * sum;
            sum = 0.0;
            for (int i = 0; i < ListMtrlState.Count; i++)
                sum += Gauss.Points[i].Weight * Gauss.Points[i].LoCo[1] * Gauss.Points[i].LoCo[1] * ListMtrlState[i].DWeDv0;
            CVV[1, 1] = VJ / 2.0 * sum;
            sum = 0.0;
            for (int i = 0; i < ListMtrlState.Count; i++)
                sum += Gauss.Points[i].Weight * Gauss.Points[i].LoCo[1] * Gauss.Points[i].LoCo[2] * ListMtrlState[i].DWeDv0;
            CVV[2, 1] = CVV[1, 2] = VJ / 2.0 * sum;
            sum = 0.0;
            for (int i = 0; i < ListMtrlState.Count; i++)
                sum += Gauss.Points[i].Weight * Gauss.Points[i].LoCo[2] * Gauss.Points[i].LoCo[2] * ListMtrlState[i].DWeDv0;
            CVV[2, 2] = VJ / 2.0 * sum;
            sum = 0.0;
            for (int i = 0; i < ListMtrlState.Count; i++)
                sum += Gauss.Points[i].Weight * Gauss.Points[i].LoCo[0] * Gauss.Points[i].LoCo[0] * ListMtrlState[i].DWeDT0;
            CVT[0, 0] = VJ / 2.0 * sum;
            sum = 0.0;
            for (int i = 0; i < ListMtrlState.Count; i++)
                sum += Gauss.Points[i].Weight * Gauss.Points[i].LoCo[0] * Gauss.Points[i].LoCo[1] * ListMtrlState[i].DWeDT0;
            CVT[1, 0] = CVT[0, 1] = VJ / 2.0 * sum;
            sum = 0.0;
            for (int i = 0; i < ListMtrlState.Count; i++)
                sum += Gauss.Points[i].Weight * Gauss.Points[i].LoCo[0] * Gauss.Points[i].LoCo[2] * ListMtrlState[i].DWeDT0;
            CVT[2, 0] = CVT[0, 2] = VJ / 2.0 * sum;
            sum = 0.0;
            for (int i = 0; i < ListMtrlState.Count; i++)
                sum += Gauss.Points[i].Weight * Gauss.Points[i].LoCo[1] * Gauss.Points[i].LoCo[1] * ListMtrlState[i].DWeDT0;
            CVT[1, 1] = VJ / 2.0 * sum;
            sum = 0.0;
            for (int i = 0; i < ListMtrlState.Count; i++)
                sum += Gauss.Points[i].Weight * Gauss.Points[i].LoCo[1] * Gauss.Points[i].LoCo[2] * ListMtrlState[i].DWeDT0;
            CVT[2, 1] = CVT[1, 2] = VJ / 2.0 * sum;
            sum = 0.0;
            for (int i = 0; i < ListMtrlState.Count; i++)
                sum += Gauss.Points[i].Weight * Gauss.Points[i].LoCo[2] * Gauss.Points[i].LoCo[2] * ListMtrlState[i].DWeDT0;
            CVT[2, 2] = VJ / 2.0 * sum;
            double testsum = 0.0;
            double sumte = 0.0;
            for (int i = 0; i < ListMtrlState.Count; i++)
            {
                var TC = ListMtrlState[i].TranspCoeff0;
                testsum += Gauss.Points[i].Weight * TC.Item1;
                sumte += Gauss.Points[i].Weight * TC.Item2;
            }
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                {
                    KVV[i, j] = testsum * Df[i, j] * 3.0;//Df is a third of the canonical stiffness matrix
                    KVT[i, j] = sumte * Df[i, j] * 3.0;//TranspCoeff0.Item2
                }

           // Surface transfer is added only while transport is not frozen. A moisture condition on
           // the edge wins; otherwise the thermal boundary's GetMTCSorp is evaluated at the edge's
           // mean nodal We divided by 1000. The term is MTC·L/3 on diagonals and MTC·L/6 off them
           // (MTC 0.6, L 2 give 0.4 and 0.2), and a coefficient ≤ 0 adds nothing.
           if (IsFrozenZeroTransport == false)
            {
                //Boundary
                double temp = 0;
                if (BoundsME[0] != null && BoundsME[0].BCME != null)
                    temp = BoundsME[0].BCME.MTC / 6.0;  //mtc/6 for element
                else if (Bounds[0] != null && Bounds[0].BC != null)
                    temp = Bounds[0].BC.GetMTCSorp((WeN[1] + WeN[2]) / 2.0 / 1000.0) / 6.0;  //mtc/6 for element, kg/m3->g/cm3
                if (temp > 0)
                {
                    temp *= DG[0];
                    double temp2 = temp * 2.0;

                    KVV[1, 1] += temp2;
                    KVV[1, 2] += temp;
                    KVV[2, 1] += temp;
                    KVV[2, 2] += temp2;
                }

                temp = 0;
                if (BoundsME[1] != null && BoundsME[1].BCME != null)
                    temp = BoundsME[1].BCME.MTC / 6.0;  //mtc/6 for element 
                else if (Bounds[1] != null && Bounds[1].BC != null)
                    temp = Bounds[1].BC.GetMTCSorp((WeN[0] + WeN[2]) / 2.0 / 1000.0) / 6.0;  //mtc/6 for element, kg/m3->g/cm3
                if (temp > 0)
                {
                    temp *= DG[1];
                    double temp2 = temp * 2.0;

                    KVV[0, 0] += temp2;
                    KVV[0, 2] += temp;
                    KVV[2, 0] += temp;
                    KVV[2, 2] += temp2;
                }

                temp = 0;
                if (BoundsME[2] != null && BoundsME[2].BCME != null)
                    temp = BoundsME[2].BCME.MTC / 6.0;  //mtc/6 for element 
                else if (Bounds[2] != null && Bounds[2].BC != null)
                    temp = Bounds[2].BC.GetMTCSorp((WeN[0] + WeN[1]) / 2.0 / 1000.0) / 6.0;  //mtc/6 for element, kg/m3->g/cm3
                if (temp > 0)
                {
                    temp *= DG[2];
                    double temp2 = temp * 2.0;

                    KVV[0, 0] += temp2;
                    KVV[0, 1] += temp;
                    KVV[1, 0] += temp;
                    KVV[1, 1] += temp2;
                }
            }
        }
        /// <summary>
        /// Same as BuildCKV0 but from the states' …1 values left by SetPrelVC; its sorption
        /// fallback averages the per-point We entries at the edge's indices instead of the nodal
        /// WeN.
        /// </summary>
        void BuildCKV1()
        {
            double sum = 0.0;
            for (int i = 0; i < ListMtrlState.Count; i++)
                sum += Gauss.Points[i].Weight * Gauss.Points[i].LoCo[0] * Gauss.Points[i].LoCo[0] * ListMtrlState[i].DWeDv1;
            CVV[0, 0] = VJ / 2.0 * sum;
            sum = 0.0;
            for (int i = 0; i < ListMtrlState.Count; i++)
                sum += Gauss.Points[i].Weight * Gauss.Points[i].LoCo[0] * Gauss.Points[i].LoCo[1] * ListMtrlState[i].DWeDv1;
            CVV[1, 0] = CVV[0, 1] = VJ / 2.0 * sum;
            sum = 0.0;
            for (int i = 0; i < ListMtrlState.Count; i++)
                sum += Gauss.Points[i].Weight * Gauss.Points[i].LoCo[0] * Gauss.Points[i].LoCo[2] * ListMtrlState[i].DWeDv1;
            CVV[2, 0] = CVV[0, 2] = VJ / 2.0 * sum;
            sum = 0.0;
            for (int i = 0; i < ListMtrlState.Count; i++)
                sum += Gauss.Points[i].Weight * Gauss.Points[i].LoCo[1] * Gauss.Points[i].LoCo[1] * ListMtrlState[i].DWeDv1;
            CVV[1, 1] = VJ / 2.0 * sum;
            sum = 0.0;
            for (int i = 0; i < ListMtrlState.Count; i++)
                sum += Gauss.Points[i].Weight * Gauss.Points[i].LoCo[1] * Gauss.Points[i].LoCo[2] * ListMtrlState[i].DWeDv1;
            CVV[2, 1] = CVV[1, 2] = VJ / 2.0 * sum;
            sum = 0.0;
            for (int i = 0; i < ListMtrlState.Count; i++)
                sum += Gauss.Points[i].Weight * Gauss.Points[i].LoCo[2] * Gauss.Points[i].LoCo[2] * ListMtrlState[i].DWeDv1;
            CVV[2, 2] = VJ / 2.0 * sum;
            sum = 0.0;
            for (int i = 0; i < ListMtrlState.Count; i++)
                sum += Gauss.Points[i].Weight * Gauss.Points[i].LoCo[0] * Gauss.Points[i].LoCo[0] * ListMtrlState[i].DWeDT1;
            CVT[0, 0] = VJ / 2.0 * sum;
            sum = 0.0;
            for (int i = 0; i < ListMtrlState.Count; i++)
                sum += Gauss.Points[i].Weight * Gauss.Points[i].LoCo[0] * Gauss.Points[i].LoCo[1] * ListMtrlState[i].DWeDT1;
            CVT[1, 0] = CVT[0, 1] = VJ / 2.0 * sum;
            sum = 0.0;
            for (int i = 0; i < ListMtrlState.Count; i++)
                sum += Gauss.Points[i].Weight * Gauss.Points[i].LoCo[0] * Gauss.Points[i].LoCo[2] * ListMtrlState[i].DWeDT1;
            CVT[2, 0] = CVT[0, 2] = VJ / 2.0 * sum;
            sum = 0.0;
            for (int i = 0; i < ListMtrlState.Count; i++)
                sum += Gauss.Points[i].Weight * Gauss.Points[i].LoCo[1] * Gauss.Points[i].LoCo[1] * ListMtrlState[i].DWeDT1;
            CVT[1, 1] = VJ / 2.0 * sum;
            sum = 0.0;
            for (int i = 0; i < ListMtrlState.Count; i++)
                sum += Gauss.Points[i].Weight * Gauss.Points[i].LoCo[1] * Gauss.Points[i].LoCo[2] * ListMtrlState[i].DWeDT1;
            CVT[2, 1] = CVT[1, 2] = VJ / 2.0 * sum;
            sum = 0.0;
            for (int i = 0; i < ListMtrlState.Count; i++)
                sum += Gauss.Points[i].Weight * Gauss.Points[i].LoCo[2] * Gauss.Points[i].LoCo[2] * ListMtrlState[i].DWeDT1;
            CVT[2, 2] = VJ / 2.0 * sum;
            double testsum = 0.0;
            double sumte = 0.0;
            for (int i = 0; i < ListMtrlState.Count; i++)
            {
                var TC = ListMtrlState[i].TranspCoeff1;
                testsum += Gauss.Points[i].Weight * TC.Item1;
                sumte += Gauss.Points[i].Weight * TC.Item2;
            }
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                {
                    KVV[i, j] = testsum * Df[i, j] * 3.0;
                    KVT[i, j] = sumte * Df[i, j] * 3.0;
                }

            if (IsFrozenZeroTransport == false)
            {
                //Boundary
                double temp = 0;
                if (BoundsME[0] != null && BoundsME[0].BCME != null)
                    temp = BoundsME[0].BCME.MTC / 6.0;  //mtc/6 for element
                else if (Bounds[0] != null && Bounds[0].BC != null)
                    temp = Bounds[0].BC.GetMTCSorp((We[1] + We[2]) / 2.0 / 1000.0) / 6.0;  //mtc/6 for element, kg/m3->g/cm3
                if (temp > 0)
                {
                    temp *= DG[0];
                    double temp2 = temp * 2.0;

                    KVV[1, 1] += temp2;
                    KVV[1, 2] += temp;
                    KVV[2, 1] += temp;
                    KVV[2, 2] += temp2;
                }

                temp = 0;
                if (BoundsME[1] != null && BoundsME[1].BCME != null)
                    temp = BoundsME[1].BCME.MTC / 6.0;  //mtc/6 for element 
                else if (Bounds[1] != null && Bounds[1].BC != null)
                    temp = Bounds[1].BC.GetMTCSorp((We[0] + We[2]) / 2.0 / 1000.0) / 6.0;  //mtc/6 for element, kg/m3->g/cm3
                if (temp > 0)
                {
                    temp *= DG[1];
                    double temp2 = temp * 2.0;

                    KVV[0, 0] += temp2;
                    KVV[0, 2] += temp;
                    KVV[2, 0] += temp;
                    KVV[2, 2] += temp2;
                }

                temp = 0;
                if (BoundsME[2] != null && BoundsME[2].BCME != null)
                    temp = BoundsME[2].BCME.MTC / 6.0;  //mtc/6 for element
                else if (Bounds[2] != null && Bounds[2].BC != null)
                    temp = Bounds[2].BC.GetMTCSorp((We[0] + We[1]) / 2.0 / 1000.0) / 6.0;  //mtc/6 for element, kg/m3->g/cm3
                if (temp > 0)
                {
                    temp *= DG[2];
                    double temp2 = temp * 2.0;

                    KVV[0, 0] += temp2;
                    KVV[0, 1] += temp;
                    KVV[1, 0] += temp;
                    KVV[1, 1] += temp2;
                }
            }
        }
        #endregion

        #region Moisture assembly
        /// <summary>
        /// First moisture solve of a step, from start-of-step properties. The matrix is 2·CVV/dt +
        /// KVV and the right side (2·CVV/dt − KVV)·v0, the equal-weight scheme multiplied by 2.
        /// Temperature enters as −CVT·2(T1 − T0)/dt − KVT·(T1 + T0), with T0 from temp0 and T1 from
        /// temp1.
        /// </summary>
        internal void BuildStartTimeStepV(SparseMatrix pMM, double[] rsv, double[] vc0, double[] temp0, double[] temp1, double dt, object mmlockobj, object rslockobj)
        {
            //skip
            if (StateV == ElementStateType.Sleeping)
                return;
            if (IsMoist == false)
                return;
            //
            for (int i = 0; i < 3; i++)
            {
                // Moisture values use NodeNrME while both temperature sets use NodeNr, since the
                // two fields have separate numberings.
                VCN[i] = vc0[NodeNrME[i]];
                TN0[i] = temp0[NodeNr[i]];
                TN[i] = temp1[NodeNr[i]];
            }

            BuildCKV0();

            //K = 2*CVV0/dt+KVV
            double[,] K = new double[3, 3];
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    K[i, j] = (2.0 * CVV[i, j] / dt) + KVV[i, j];
            //Generate right hand side
            double[] C = new double[3];
            for (int i = 0; i < 3; i++)
                C[i] = ((2.0 * CVV[i, 0] / dt) - KVV[i, 0]) * VCN[0] + ((2.0 * CVV[i, 1] / dt) - KVV[i, 1]) * VCN[1] + ((2.0 * CVV[i, 2] / dt) - KVV[i, 2]) * VCN[2];
            for (int i = 0; i < 3; i++)
                C[i] += (-(2.0 * CVT[i, 0] / dt) - KVT[i, 0]) * TN[0] + (-(2.0 * CVT[i, 1] / dt) - KVT[i, 1]) * TN[1] + (-(2.0 * CVT[i, 2] / dt) - KVT[i, 2]) * TN[2];
            for (int i = 0; i < 3; i++)
                C[i] += ((2.0 * CVT[i, 0] / dt) - KVT[i, 0]) * TN0[0] + ((2.0 * CVT[i, 1] / dt) - KVT[i, 1]) * TN0[1] + ((2.0 * CVT[i, 2] / dt) - KVT[i, 2]) * TN0[2];

            //Convective moisture transport
            if (IsFrozenZeroTransport == false)
            {
                double temp;
                temp = 0;
                // Edge 0 inflow to nodes 1 and 2 is MTC times the edge's VC (moisture condition
                // with HasTemp), times VOfFiT of its RH at the mean old and new edge temperature
                // (moisture condition without), or GetMTCSorp times BC.VC. The /2 and ·DG·6 give
                // MTC·VC·L·3 per node: 0.5, 0.01 and 2 give 0.03.
                if (BoundsME[0] != null && BoundsME[0].BCME != null)
                {
                    if (BoundsME[0].BCME.HasTemp)
                        temp = BoundsME[0].BCME.MTC * BoundsME[0].BCME.VC / 2.0; //mtc/2 for surface, mtc/6 for element       
                    else
                        temp = BoundsME[0].BCME.MTC * NonIsoThermal.VOfFiT(BoundsME[0].BCME.RH, (TN0[1] + TN0[2] + TN[1] + TN[2]) / 4.0) / 2.0;
                }
                else if (Bounds[0] != null && Bounds[0].BC != null)
                    temp = Bounds[0].BC.GetMTCSorp((We[1] + We[2]) / 2.0 / 1000.0) * Bounds[0].BC.VC / 2.0;//mtc/6 for element, mtc/2 for surface, kg/m3->g/cm3
                temp *= DG[0] * 6.0;
                C[1] += temp;
                C[2] += temp;

                temp = 0;
                if (BoundsME[1] != null && BoundsME[1].BCME != null)
                {
                    if (BoundsME[1].BCME.HasTemp)
                        temp = BoundsME[1].BCME.MTC * BoundsME[1].BCME.VC / 2.0; //mtc/2 for surface, mtc/6 for element       
                    else
                        temp = BoundsME[1].BCME.MTC * NonIsoThermal.VOfFiT(BoundsME[1].BCME.RH, (TN0[0] + TN0[2] + TN[0] + TN[2]) / 4.0) / 2.0;
                }
                else if (Bounds[1] != null && Bounds[1].BC != null)
                    temp = Bounds[1].BC.GetMTCSorp((We[0] + We[2]) / 2.0 / 1000.0) * Bounds[1].BC.VC / 2.0; //mtc/6 for element, mtc/2 for surface, kg/m3->g/cm3
                temp *= DG[1] * 6.0;
                C[0] += temp;
                C[2] += temp;

                temp = 0;
                if (BoundsME[2] != null && BoundsME[2].BCME != null)
                {
                    if (BoundsME[2].BCME.HasTemp)
                        temp = BoundsME[2].BCME.MTC * BoundsME[2].BCME.VC / 2.0; //mtc/2 for surface, mtc/6 for element       
                    else
                        temp = BoundsME[2].BCME.MTC * NonIsoThermal.VOfFiT(BoundsME[2].BCME.RH, (TN0[1] + TN0[0] + TN[1] + TN[0]) / 4.0) / 2.0;
                }
                else if (Bounds[2] != null && Bounds[2].BC != null)
                    temp = Bounds[2].BC.GetMTCSorp((We[0] + We[1]) / 2.0 / 1000.0) * Bounds[2].BC.VC / 2.0; //mtc/6 for element, mtc/2 for surface, kg/m3->g/cm3
                temp *= DG[2] * 6.0;
                C[0] += temp;
                C[1] += temp;
            }
            // Sink from the states' dWnDt0 + DWeDalfat0 weighted by LoCo[i] and scaled by VJ =
            // 2·Area, matching the factor 2 on the other terms.
            for (int i = 0; i < 3; i++)
            {
                double temp = 0;
                for (int n = 0; n < ListMtrlState.Count; n ++)
                    temp += Gauss.Points[n].Weight * Gauss.Points[n].LoCo[i] * (ListMtrlState[n].dWnDt0 + ListMtrlState[n].DWeDalfat0);
                C[i] -= VJ * temp;
            }

            // Matrix and right side have separate locks, so each shared structure is guarded on
            // its own.
            if (mmlockobj != null)
            {
                lock (mmlockobj) //Multi thread thing
                    for (int i = 0; i < 3; i++)
                        for (int j = 0; j < 3; j++)
                            pMM[NodeNrME[i]][NodeNrME[j]] += K[i, j];
            }
            else
            {
                for (int i = 0; i < 3; i++)
                    for (int j = 0; j < 3; j++)
                        pMM[NodeNrME[i]][NodeNrME[j]] += K[i, j];
            }
            if (rslockobj != null)
            {
                lock (rslockobj) //Multi thread thing
                    for (int i = 0; i < 3; i++)
                        rsv[NodeNrME[i]] += C[i];
            }
            else
            {
                for (int i = 0; i < 3; i++)
                    rsv[NodeNrME[i]] += C[i];
            }
        }

        /// <summary>
        /// Later moisture solves in a step. The current iterate vc1 is interpolated to each Gauss
        /// point and given to SetPrelVC before BuildCKV1 reads the …1 properties; VCN is then
        /// reloaded with the start values vc0 for the right side, so these two loads keep this
        /// order.
        /// </summary>
        internal void BuildIterV(SparseMatrix pMM, double[] rsv, double[] vc0, double[] vc1, double[] temp0, double[] temp1, double dt, object mmlockobj, object rslockobj)
        {
            //skip
            if (StateV == ElementStateType.Sleeping)
                return;
            if (IsMoist == false)
                return;

            for (int i = 0; i < 3; i++)
                VCN[i] = vc1[NodeNrME[i]];
            for (int n = 0; n < ListMtrlState.Count; n++)
                ListMtrlState[n].SetPrelVC(Gauss.Points[n].Value(VCN));
            //
            for (int i = 0; i < 3; i++)
            {
                VCN[i] = vc0[NodeNrME[i]];
                TN0[i] = temp0[NodeNr[i]];
                TN[i] = temp1[NodeNr[i]];
            }

            BuildCKV1();

            //K = 4*CVV1/dt+3*KVV
            double[,] K = new double[3, 3];
            // The matrix 4·CVV/dt + 3·KVV against the right side (4·CVV/dt − KVV)·v0, divided by
            // 4, weights new moisture 3/4 and old 1/4. Temperature enters as −CVT·4(T1 − T0)/dt −
            // KVT·(3·T1 + T0).
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    K[i, j] = 4.0 * CVV[i, j] / dt + 3.0 * KVV[i, j];
            //Generate right hand side
            double[] C = new double[3];
            for (int i = 0; i < 3; i++)
                C[i] = (4.0 * CVV[i, 0] / dt - KVV[i, 0]) * VCN[0] + (4.0 * CVV[i, 1] / dt - KVV[i, 1]) * VCN[1] + (4.0 * CVV[i, 2] / dt - KVV[i, 2]) * VCN[2];
            for (int i = 0; i < 3; i++)
                C[i] += (-4.0 * CVT[i, 0] / dt - 3.0 * KVT[i, 0]) * TN[0] + (-4.0 * CVT[i, 1] / dt - 3.0 * KVT[i, 1]) * TN[1] + (-4.0 * CVT[i, 2] / dt - 3.0 * KVT[i, 2]) * TN[2];
            for (int i = 0; i < 3; i++)
                C[i] += (4.0 * CVT[i, 0] / dt - KVT[i, 0]) * TN0[0] + (4.0 * CVT[i, 1] / dt - KVT[i, 1]) * TN0[1] + (4.0 * CVT[i, 2] / dt - KVT[i, 2]) * TN0[2];
            // Sink from the …1 rates, scaled by 2·VJ = 4·Area to match the factor 4 on the other
            // terms.
            for (int i = 0; i < 3; i++)
            {
                double sum = 0;
                for (int n = 0; n < ListMtrlState.Count; n++)
                    sum += Gauss.Points[n].Weight * Gauss.Points[n].LoCo[i] * (ListMtrlState[n].dWnDt1 + ListMtrlState[n].DWeDalfat1);
                C[i] -= 2.0 * VJ * sum;
            }

            if (mmlockobj != null)
            {
                lock (mmlockobj)//Multi thread thing
                    for (int i = 0; i < 3; i++)
                        for (int j = 0; j < 3; j++)
                            pMM[NodeNrME[i]][NodeNrME[j]] += K[i, j];
            }
            else
                for (int i = 0; i < 3; i++)
                    for (int j = 0; j < 3; j++)
                        pMM[NodeNrME[i]][NodeNrME[j]] += K[i, j];
            if (rslockobj != null)
            {
                lock (rslockobj) //Multi thread thing
                    for (int i = 0; i < 3; i++)
                        rsv[NodeNrME[i]] += C[i];
            }
            else
                for (int i = 0; i < 3; i++)
                    rsv[NodeNrME[i]] += C[i];
        }
        #endregion
        #region Resultat
        /// <summary>
        /// Marks sleeping elements before any results are collected: temperature, plus te, fcc and
        /// Wn for young concrete, set to NaN when temperature sleeps; the four moisture arrays when
        /// a moist element's moisture sleeps. Rows of awake elements are left as they are.
        /// </summary>
        public void SetupFirstResults(float[,] rT, float[,] rte, float[,] rfcc, float[,] rRH, float[,] rVC, float[,] rVP, float[,] rWe, float[,] rWn)
        {
            if (StateT == ElementStateType.Sleeping)
            {
                rT[MElement.ResultIndex, 0] = float.NaN;
                rT[MElement.ResultIndex, 1] = float.NaN;
                rT[MElement.ResultIndex, 2] = float.NaN;
                if (HCBlock.IsYoungConcrete)
                {
                    rte[MElement.ResultIndex, 0] = float.NaN;
                    rte[MElement.ResultIndex, 1] = float.NaN;
                    rte[MElement.ResultIndex, 2] = float.NaN;
                    rfcc[MElement.ResultIndex, 0] = float.NaN;
                    rfcc[MElement.ResultIndex, 1] = float.NaN;
                    rfcc[MElement.ResultIndex, 2] = float.NaN;
                    rWn[MElement.ResultIndex, 0] = float.NaN;
                    rWn[MElement.ResultIndex, 1] = float.NaN;
                    rWn[MElement.ResultIndex, 2] = float.NaN;
                }
            }
            if (IsMoist && StateV == ElementStateType.Sleeping)
            {

                rRH[MElement.ResultIndex, 0] = float.NaN;
                rRH[MElement.ResultIndex, 1] = float.NaN;
                rRH[MElement.ResultIndex, 2] = float.NaN;
                rVC[MElement.ResultIndex, 0] = float.NaN;
                rVC[MElement.ResultIndex, 1] = float.NaN;
                rVC[MElement.ResultIndex, 2] = float.NaN;
                rVP[MElement.ResultIndex, 0] = float.NaN;
                rVP[MElement.ResultIndex, 1] = float.NaN;
                rVP[MElement.ResultIndex, 2] = float.NaN;
                rWe[MElement.ResultIndex, 0] = float.NaN;
                rWe[MElement.ResultIndex, 1] = float.NaN;
                rWe[MElement.ResultIndex, 2] = float.NaN;
            }
        }

        /// <summary>
        /// Writes this element's row in each result array, one column per local node: global nodal
        /// solutions for T, RH, VC and VP, and the nodal maps TEN, FccN, WnN and WeN for quantities
        /// held per Gauss point.
        /// </summary>
        public void CollectResults(float[,] rT, float[,] rte, float[,] rfcc, float[,] rRH, float[,] rVC, float[,] rVP, float[,] rWe, float[,] rWn, double[] pT, double[] pVC, double[] pRH, double[] pVP)
        {
            //Temperature
            if (StateT == ElementStateType.Sleeping)
            {
                rT[MElement.ResultIndex, 0] = float.NaN;

                rT[MElement.ResultIndex, 1] = float.NaN;
                rT[MElement.ResultIndex, 2] = float.NaN;

                if (HCBlock.IsYoungConcrete)
                {
                    rte[MElement.ResultIndex, 0] = float.NaN;
                    rte[MElement.ResultIndex, 1] = float.NaN;
                    rte[MElement.ResultIndex, 2] = float.NaN;
                    rfcc[MElement.ResultIndex, 0] = float.NaN;
                    rfcc[MElement.ResultIndex, 1] = float.NaN;
                    rfcc[MElement.ResultIndex, 2] = float.NaN;
                    rWn[MElement.ResultIndex, 0] = float.NaN;
                    rWn[MElement.ResultIndex, 1] = float.NaN;
                    rWn[MElement.ResultIndex, 2] = float.NaN;
                }
            }
            else
            {
                // Nodal temperatures are narrowed to float.
                rT[MElement.ResultIndex, 0] = (float)pT[NodeNr[0]];
                rT[MElement.ResultIndex, 1] = (float)pT[NodeNr[1]];
                rT[MElement.ResultIndex, 2] = (float)pT[NodeNr[2]];
                if (HCBlock.IsYoungConcrete)
                {

                    rte[MElement.ResultIndex, 0] = (float)TEN[0];
                    rte[MElement.ResultIndex, 1] = (float)TEN[1];
                    rte[MElement.ResultIndex, 2] = (float)TEN[2];
                    rfcc[MElement.ResultIndex, 0] = (float)FccN[0];
                    rfcc[MElement.ResultIndex, 1] = (float)FccN[1];
                    rfcc[MElement.ResultIndex, 2] = (float)FccN[2];
                    rWn[MElement.ResultIndex, 0] = (float)WnN[0];
                    rWn[MElement.ResultIndex, 1] = (float)WnN[1];
                    rWn[MElement.ResultIndex, 2] = (float)WnN[2];
                }
            }

            //Moisture
            if (IsMoist)
            {
                if (StateV == ElementStateType.Sleeping)
                {
                    rRH[MElement.ResultIndex, 0] = float.NaN;
                    rRH[MElement.ResultIndex, 1] = float.NaN;
                    rRH[MElement.ResultIndex, 2] = float.NaN;
                    rVC[MElement.ResultIndex, 0] = float.NaN;
                    rVC[MElement.ResultIndex, 1] = float.NaN;
                    rVC[MElement.ResultIndex, 2] = float.NaN;
                    rVP[MElement.ResultIndex, 0] = float.NaN;
                    rVP[MElement.ResultIndex, 1] = float.NaN;
                    rVP[MElement.ResultIndex, 2] = float.NaN;
                    rWe[MElement.ResultIndex, 0] = float.NaN;
                    rWe[MElement.ResultIndex, 1] = float.NaN;
                    rWe[MElement.ResultIndex, 2] = float.NaN;
                }
                else
                {
                    for (int i = 0; i < 3; i++)
                    {
                        // RH becomes percent clamped to 0–100, so 1.02 turns into 100; VC is
                        // multiplied by 1000, and VC, VP and We are floored at 0. VCN and XN serve
                        // as scratch, so VCN holds the scaled values afterwards.
                        RHN[i] = pRH[NodeNrME[i]] * 100.0;      //%
                        if (RHN[i] < 0.0)
                            RHN[i] = 0.0;
                        if (RHN[i] > 100.0)
                            RHN[i] = 100.0; // Lim!!
                        rRH[MElement.ResultIndex, i] = (float)RHN[i];
                        //
                        VCN[i] = pVC[NodeNrME[i]] * 1000;
                        if (VCN[i] < 0.0)
                            VCN[i] = 0.0;
                        rVC[MElement.ResultIndex, i] = (float)VCN[i];
                        //
                        XN[i] = pVP[NodeNrME[i]];
                        if (XN[i] < 0.0)
                            XN[i] = 0.0;
                        rVP[MElement.ResultIndex, i] = (float)XN[i];
                        //
                        XN[i] = WeN[i];
                        if (XN[i] < 0.0)
                            XN[i] = 0.0;
                        rWe[MElement.ResultIndex, i] = (float)XN[i];
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites an awake element's row after wake-up: temperatures always, the young-concrete
        /// fields only for a just-started or waking element, and the moisture fields with the same
        /// clamping as CollectResults when moisture is awake and the block is moist.
        /// </summary>
        public void AdjustResultsForWakingup(float[,] rT, float[,] rte, float[,] rfcc, float[,] rRH, float[,] rVC,
                                            float[,] rVP, float[,] rWe, float[,] rWn,
                                            double[] pT, double[] pVC, double[] pRH, double[] pVP)
        {
            if (StateT == ElementStateType.Sleeping)
                return;
            rT[MElement.ResultIndex, 0] = (float)pT[NodeNr[0]];
            rT[MElement.ResultIndex, 1] = (float)pT[NodeNr[1]];
            rT[MElement.ResultIndex, 2] = (float)pT[NodeNr[2]];
            if (StateT == ElementStateType.AwakeFromStart || StateT == ElementStateType.WakingUp)
            {
                if (HCBlock.IsYoungConcrete)
                {
                    rte[MElement.ResultIndex, 0] = (float)TEN[0];
                    rte[MElement.ResultIndex, 1] = (float)TEN[1];
                    rte[MElement.ResultIndex, 2] = (float)TEN[2];
                    rfcc[MElement.ResultIndex, 0] = (float)FccN[0];
                    rfcc[MElement.ResultIndex, 1] = (float)FccN[1];
                    rfcc[MElement.ResultIndex, 2] = (float)FccN[2];
                    rWn[MElement.ResultIndex, 0] = (float)WnN[0];
                    rWn[MElement.ResultIndex, 1] = (float)WnN[1];
                    rWn[MElement.ResultIndex, 2] = (float)WnN[2];
                }
            }

            if (StateV == ElementStateType.Sleeping)
                return;
            if (!IsMoist)
                return;
            //
            for (int i = 0; i < 3; i++)
            {
                RHN[i] = pRH[NodeNrME[i]] * 100.0;      //%
                if (RHN[i] < 0.0)
                    RHN[i] = 0.0;
                if (RHN[i] > 100.0)
                    RHN[i] = 100.0; // Lim!!
                rRH[MElement.ResultIndex, i] = (float)RHN[i];
                //
                VCN[i] = pVC[NodeNrME[i]] * 1000;
                if (VCN[i] < 0.0)
                    VCN[i] = 0.0;
                rVC[MElement.ResultIndex, i] = (float)VCN[i];
                //
                XN[i] = pVP[NodeNrME[i]];
                if (XN[i] < 0.0)
                    XN[i] = 0.0;
                rVP[MElement.ResultIndex, i] = (float)XN[i];
                //
                XN[i] = WeN[i];
                if (XN[i] < 0.0)
                    XN[i] = 0.0;
                rWe[MElement.ResultIndex, i] = (float)XN[i];
            }
        }
        #endregion
    }
}
