/*
 * Maps a 1D temporary solution onto a triangular 2D element: each of the three nodes P(0) to P(2)
 * reads the 1D profile at its own Y coordinate, so the element's values depend only on height.
 * UpdateT and UpdateV copy those values into the node arrays TN, TEN, FccN, WnN and WeN held by
 * the base element. CollectResults and AdjustResultsForWakingup then write one row per element,
 * indexed by MElement.ResultIndex, into the shared result tables. Young-concrete and We columns
 * come from the node arrays rather than a fresh read, so the update calls must run before
 * collecting for the same step.
 */
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.Mesh;
using TELVINO.ConTeSt.Results;
using System.Linq;

namespace TELVINO.ConTeSt.HeatMoistComputation
{
    public class HMCElement2DProxy : HMCElement
    {
        public HMCElement2DProxy(HMCBlock block,  MHMElement mel) : base(block, mel) { }

        public override void InitValues()
        {
            base.InitValues();
        }

        /// <summary>
        /// Fills the node arrays from the 1D profile, but only for awake elements whose own
        /// IsYoungConcrete flag is set. Other awake elements keep whatever node values they already
        /// had.
        /// </summary>
        public void UpdateT(HMCTmpResults1D tmpres)
        {
            if (StateT == ElementStateType.Sleeping) return; 

            if (IsYoungConcrete)
            {
                TN[0] = (float)tmpres.GetTemp(P(0).Y);
                TN[1] = (float)tmpres.GetTemp(P(1).Y);
                TN[2] = (float)tmpres.GetTemp(P(2).Y);
                TEN[0] = (float)tmpres.GetTE(P(0).Y);
                TEN[1] = (float)tmpres.GetTE(P(1).Y);
                TEN[2] = (float)tmpres.GetTE(P(2).Y);
                FccN[0] = (float)tmpres.GetFcc(P(0).Y);
                FccN[1] = (float)tmpres.GetFcc(P(1).Y);
                FccN[2] = (float)tmpres.GetFcc(P(2).Y);
                WnN[0] = (float)tmpres.GetWn(P(0).Y);
                WnN[1] = (float)tmpres.GetWn(P(1).Y);
                WnN[2] = (float)tmpres.GetWn(P(2).Y);
                // Both flags latch: once set, nothing here clears them. EarlyFreezing needs the
                // weakest node strength below 5 and the coldest node below 0 at the same time. For
                // example, FccN {4, 7, 9} with TN {-1, 2, 3} sets it, while FccN {6, 7, 9} does
                // not.
                if (!EarlyFreezing && FccN.Min() < 5 && TN.Min() < 0) EarlyFreezing = true;
                // TMax is nullable, so with no limit set the check is skipped; otherwise any
                // single node above TMax sets the flag.
                if (!TMaxExceeded && TMax != null && (TN.Max() > TMax)) TMaxExceeded = true;
            }

        }

        /// <summary>
        /// Stores the We value for each node, clamped at zero. It does nothing unless both the
        /// thermal and moisture states are awake and the block is moist. CollectResults later
        /// writes WeN, not a fresh read, into the We table, so a skipped update leaves the previous
        /// values in that table.
        /// </summary>
        public void UpdateV(HMCTmpResults1D tmpres)
        {
            if (StateT == ElementStateType.Sleeping) return;

            if (StateV == ElementStateType.Sleeping || !HCBlock.IsMoist) return;

            for(int i = 0;  i < 3;  i++)
            {
                WeN[i] = tmpres.GetWe(P(i).Y);
                if (WeN[i] < 0) WeN[i] = 0;
            }
        }

        /// <summary>
        /// Marks the rows of elements that start asleep with NaN so they show as gaps, and leaves
        /// the rows of awake elements as the caller supplied them. The thermal and moisture groups
        /// are blanked independently, so an element can have NaN moisture next to a real
        /// temperature.
        /// </summary>
        public void SetupFirstResults(float[,] rT, float[,] rte, float[,] rfcc, float[,] rRH, float[,] rVC, float[,] rVP, float[,] rWe, float[,] rWn
        )
        {

            if (StateT == ElementStateType.Sleeping)
            {
                rT[MElement.ResultIndex, 0] = float.NaN;
                rT[MElement.ResultIndex, 1] = float.NaN;
                rT[MElement.ResultIndex, 2] = float.NaN;

                // -------- Young Concrete Part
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
        /// Writes the current step's row for this element into every table it uses. Temperature is
        /// read fresh from the 1D profile, while TE, Fcc and Wn come from the node arrays that
        /// UpdateT last filled.
        /// </summary>
        public void CollectResults(float[,] rT, float[,] rte, float[,] rfcc, float[,] rRH, float[,] rVC, float[,] rVP, float[,] rWe, float[,] rWn, HMCTmpResults1D tmpres)
        {
            if (StateT == ElementStateType.Sleeping)
            {
                rT[MElement.ResultIndex, 0] = float.NaN;
                rT[MElement.ResultIndex, 1] = float.NaN;
                rT[MElement.ResultIndex, 2] = float.NaN;

                // -------- Young Concrete part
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
                rT[MElement.ResultIndex, 0] = (float)tmpres.GetTemp(P(0).Y);
                rT[MElement.ResultIndex, 1] = (float)tmpres.GetTemp(P(1).Y);
                rT[MElement.ResultIndex, 2] = (float)tmpres.GetTemp(P(2).Y);

                // -------- Young Concrete part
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

            if (IsMoist)
            {
                if(StateV == ElementStateType.Sleeping)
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
                    // Returning here skips the moisture loop, which is the last step of the
                    // method, so the NaN values stay in place.
                    return;
                }

                for (int i = 0; i < 3; i++)
                {
                    // Fi is scaled to percent and clamped to the range 0 to 100. A value of 0.853
                    // gives 85.3, while 1.02 gives 102 and is stored as 100.
                    RHN[i] = tmpres.GetFi(P(i).Y) * 100; // in %

                    if (RHN[i] < 0) RHN[i] = 0;
                    if (RHN[i] > 100) RHN[i] = 100; // results might go over 100 after destruction of the model

                    rRH[MElement.ResultIndex, i] = (float)RHN[i];

                    // VC is scaled by 1000 and clamped at zero, so 0.0125 becomes 12.5 and -0.001
                    // becomes 0.
                    VCN[i] = tmpres.GetVC(P(i).Y) * 1000;

                    if (VCN[i] < 0) VCN[i] = 0;

                    rVC[MElement.ResultIndex, i] = (float)(VCN[i]);

                    // XN is scratch storage, used first for the VP value and then for the stored
                    // WeN value; only the clamped copies reach the tables.
                    XN[i] = tmpres.GetVP(P(i).Y);

                    if (XN[i] < 0) XN[i] = 0;

                    rVP[MElement.ResultIndex, i] = (float)(XN[i]); 

                    XN[i] = WeN[i];

                    if (XN[i] < 0) XN[i] = 0;

                    rWe[MElement.ResultIndex, i] = (float)(XN[i]);

                }
            }
        }

        /// <summary>
        /// Rewrites the rows of an element that is no longer sleeping, so values it had as NaN are
        /// replaced by current ones. Temperature is written for every awake state, but the
        /// young-concrete tables only for AwakeFromStart or WakingUp.
        /// </summary>
        public void AdjustResultsForWakingup(float[,] rT,float[,] rte, float[,] rfcc, float[,] rRH,float[,] rVC,float[,] rVP, float[,] rWe,float[,] rWn, HMCTmpResults1D tmpres)
        {
            // Nothing is rewritten while the element still sleeps, so its NaN row stays as it is.
            if (StateT == ElementStateType.Sleeping) return;
            rT[MElement.ResultIndex, 0] = (float)tmpres.GetTemp(P(0).Y);
            rT[MElement.ResultIndex, 1] = (float)tmpres.GetTemp(P(1).Y);
            rT[MElement.ResultIndex, 2] = (float)tmpres.GetTemp(P(2).Y);

            // -------- Young Concrete part
            if ((StateT == ElementStateType.AwakeFromStart || StateT == ElementStateType.WakingUp) && HCBlock.IsYoungConcrete)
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

            // Moisture rows are refreshed only when the moisture state is awake and the element is
            // moist. The loop below mirrors the one in CollectResults, including the clamping and
            // the use of WeN for the We table.
            if (StateV == ElementStateType.Sleeping || !IsMoist) return;

            for (int i = 0; i < 3; i++)
            {
                RHN[i] = tmpres.GetFi(P(i).Y) * 100; // in %

                if (RHN[i] < 0) RHN[i] = 0;
                if (RHN[i] > 100) RHN[i] = 100; // results might go over 100 after destruction of the model
                rRH[MElement.ResultIndex, i] = (float)RHN[i];

                VCN[i] = tmpres.GetVC(P(i).Y) * 1000;

                if (VCN[i] < 0) VCN[i] = 0;

                rVC[MElement.ResultIndex, i] = (float)(VCN[i]);

                XN[i] = tmpres.GetVP(P(i).Y);

                if (XN[i] < 0) XN[i] = 0;

                rVP[MElement.ResultIndex, i] = (float)(XN[i]);

                XN[i] = WeN[i];

                if (XN[i] < 0) XN[i] = 0;

                rWe[MElement.ResultIndex, i] = (float)(XN[i]);

            }
        }
    }
}
