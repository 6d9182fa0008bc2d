/*
 * Tracks per-triangle values for young concrete that the element solver cannot hold itself: TE at
 * three sample points, the heat source it drives, and nodal strength values. Each sample point
 * lies at the midpoint of the edge opposite a node. BuildQ0 must run first in a time step, because
 * it stores the old temperatures that BuildQ1 and Update read later. BuildQ1 adds a trial heat
 * load for the new temperatures without changing any state. Update then commits the TE advance,
 * recomputes nodal TE and strength, and latches the early-freezing flag.
 */
using System.Linq;

using TELVINO.ConTeSt.GeneralComputation;

using TELVINO.ConTeSt.Misc;

namespace TELVINO.ConTeSt.HeatComputation
{
  /// <summary>
  /// 
  /// </summary>
  public class HCElemQIntegr
  {
    /// <summary>
    /// Sample point i takes alf times node i plus bet times each other node, which is the midpoint
    /// of the edge opposite node i; nodal values 10, 20, 30 give sample values 25, 20, 15.
    /// </summary>
    private const double alf=0;
    private const double bet=0.5;
    private const double gam=-1;
    private const double del=1;

    private HCAbsMtrlYC YCMtrl;

    /// <summary>
    /// TE at the three sample points; Age is their mean, and Update is the only method after
    /// construction that advances it.
    /// </summary>
    private double[] TE = new double[3];

    private double[] TOld = new double[3];
    /// <summary>
    /// Nodal copies: TOldN holds the old nodal temperatures from BuildQ0, TEN the current nodal TE,
    /// and TEOld the nodal TE from the previous Update, which GetFccRed uses as its start value.
    /// </summary>
    private double[] TOldN = new double[3];
    private double[] TEN = new double[3];
    private double[] TEOld = new double[3];

    /// <summary>
    /// FccOldN holds the last nodal GetFcc results, which are fed back into GetFccRed on the next
    /// Update; FccRedN holds what GetFccRed returned.
    /// </summary>
    private double[] FccOldN = new double[3];
    private double[] FccRedN = new double[3];

    private double VJ18;
    private double VJ9;

    /// <summary>
    /// One material-allocated store per node, handed to GetFccRed together with that node's values.
    /// </summary>
    private object[] Store; // HCMtrlYCStore

    /// <summary>
    /// 
    /// </summary>
    /// <param name="ycmtrl"></param>
    /// <param name="vj"></param>
    public HCElemQIntegr(HCAbsMtrlYC ycmtrl, double vj)
    {
      this.YCMtrl = ycmtrl;

      // VJ divided by 18 and by 9 are the load weights for BuildQ0 and BuildQ1; the BuildQ1 weight
      // is twice as large.
      this.VJ18 = vj / 18;
      this.VJ9 = vj / 9;

      // old TE-values
      TE[0] = YCMtrl.Dte0;
      TE[1] = YCMtrl.Dte0;
      TE[2] = YCMtrl.Dte0;

      // new TE-values
      TEOld[0] = TEN[0] = -1 * TE[0] + 1 * TE[1] + 1 * TE[2];
      TEOld[1] = TEN[1] = 1 * TE[0] + -1 * TE[1] + 1 * TE[2];
      TEOld[2] = TEN[2] = 1 * TE[0] + 1 * TE[1] + -1 * TE[2];

      // new fcc
      FccOldN[0] = FccOldN[1] = FccOldN[2] = 0;

      FccRedN[0] = FccRedN[1] = FccRedN[2] = 0;

      this.Store = new object[3];
      for (int i = 0; i < 3; i++)
      {
        this.Store[i] = this.YCMtrl.AllocateStore();
      }
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="vQ"></param>
    /// <param name="vT0"></param>
    /// <param name="nodenr"></param>
    /// <param name="rslockobj"></param>
    public void BuildQ0(double[] vQ, double[] vT0, int[] nodenr, object rslockobj)
    {
      double[] Qbuf1 = new double[3];
      double[] Qbuf2 = new double[3];

      // TOldN and TOld are kept in fields because BuildQ1 and Update read TOld, and Update reads
      // TOldN, later in the same step.
      TOldN[0] = vT0[nodenr[0]];
      TOldN[1] = vT0[nodenr[1]];
      TOldN[2] = vT0[nodenr[2]];

      TOld[0] = alf * vT0[nodenr[0]] + bet * vT0[nodenr[1]] + bet * vT0[nodenr[2]];
      TOld[1] = bet * vT0[nodenr[0]] + alf * vT0[nodenr[1]] + bet * vT0[nodenr[2]];
      TOld[2] = bet * vT0[nodenr[0]] + bet * vT0[nodenr[1]] + alf * vT0[nodenr[2]];

      // Heat rate at each sample point from its old temperature and the TE it has not yet
      // advanced.
      Qbuf1[0] = YCMtrl.GetQ(TOld[0], TE[0]);
      Qbuf1[1] = YCMtrl.GetQ(TOld[1], TE[1]);
      Qbuf1[2] = YCMtrl.GetQ(TOld[2], TE[2]);

      // Node 0 gets half of the rates at samples 1 and 2, the two edge midpoints that touch it,
      // scaled by VJ/18; the other nodes follow the same pattern.
      Qbuf2[0] = VJ18 * (Qbuf1[0] * alf + Qbuf1[1] * bet + Qbuf1[2] * bet);
      Qbuf2[1] = VJ18 * (Qbuf1[0] * bet + Qbuf1[1] * alf + Qbuf1[2] * bet);
      Qbuf2[2] = VJ18 * (Qbuf1[0] * bet + Qbuf1[1] * bet + Qbuf1[2] * alf);

      // With a lock object, the three additions happen under the lock so elements that share nodes
      // do not interleave their writes to vQ.
      if (!(rslockobj is null))
      {
        lock (rslockobj)
        {
          vQ[nodenr[0]] += Qbuf2[0];
          vQ[nodenr[1]] += Qbuf2[1];
          vQ[nodenr[2]] += Qbuf2[2];
        }
      }
      else
      {
        vQ[nodenr[0]] += Qbuf2[0];
        vQ[nodenr[1]] += Qbuf2[1];
        vQ[nodenr[2]] += Qbuf2[2];
      }
    }
    /// <summary>
    /// 
    /// </summary>
    /// <param name="vQ"></param>
    /// <param name="vT1"></param>
    /// <param name="dt"></param>
    /// <param name="nodenr"></param>
    /// <param name="rslockobj"></param>
    public void BuildQ1(double[] vQ, double[] vT1, TimeSecondDouble dt, int[] nodenr, object rslockobj)
    {
      double[] Qbuf1 = new double[3];
      double[] Qbuf2 = new double[3];
      double[] Temp = new double[3];

      Temp[0] = alf * vT1[nodenr[0]] + bet * vT1[nodenr[1]] + bet * vT1[nodenr[2]];
      Temp[1] = bet * vT1[nodenr[0]] + alf * vT1[nodenr[1]] + bet * vT1[nodenr[2]];
      Temp[2] = bet * vT1[nodenr[0]] + bet * vT1[nodenr[1]] + alf * vT1[nodenr[2]];

      for (int i = 0; i < 3; i++)
      {
        // TE is advanced only into a temporary here, using GetDte at the mean of the trial and old
        // sample temperatures, so repeated calls with different vT1 in one step do not accumulate.
        Qbuf1[i] = YCMtrl.GetQ(Temp[i], TE[i] + YCMtrl.GetDte((Temp[i] + TOld[i]) / 2, dt, TE[i]));
      }

      Qbuf2[0] = VJ9 * (Qbuf1[0] * alf + Qbuf1[1] * bet + Qbuf1[2] * bet);
      Qbuf2[1] = VJ9 * (Qbuf1[0] * bet + Qbuf1[1] * alf + Qbuf1[2] * bet);
      Qbuf2[2] = VJ9 * (Qbuf1[0] * bet + Qbuf1[1] * bet + Qbuf1[2] * alf);

      if (!(rslockobj is null))
      {
        lock (rslockobj)
        {
          vQ[nodenr[0]] += Qbuf2[0];
          vQ[nodenr[1]] += Qbuf2[1];
          vQ[nodenr[2]] += Qbuf2[2];
        }
      }
      else
      {
        vQ[nodenr[0]] += Qbuf2[0];
        vQ[nodenr[1]] += Qbuf2[1];
        vQ[nodenr[2]] += Qbuf2[2];
      }
    }
    /// <summary>
    /// 
    /// </summary>
    /// <param name="pT1"></param>
    /// <param name="dt"></param>
    /// <param name="nodenr"></param>
    public void Update(double[] pT1, TimeSecondDouble dt, int[] nodenr, ref bool earlyfreezing)
    {
      double[] Temp = new double[3];

      Temp[0] = alf * pT1[nodenr[0]] + bet * pT1[nodenr[1]] + bet * pT1[nodenr[2]];
      Temp[1] = bet * pT1[nodenr[0]] + alf * pT1[nodenr[1]] + bet * pT1[nodenr[2]];
      Temp[2] = bet * pT1[nodenr[0]] + bet * pT1[nodenr[1]] + alf * pT1[nodenr[2]];

      for (int i = 0; i < 3; i++)
      {
        // This commits the TE advance with the same formula BuildQ1 used as a trial, which makes
        // the final TE match the last trial for the same pT1.
        TE[i] += YCMtrl.GetDte((Temp[i] + TOld[i]) / 2, dt, TE[i]);
      }

      TEN[0] = -1 * TE[0] + 1 * TE[1] + 1 * TE[2];
      TEN[1] = 1 * TE[0] + -1 * TE[1] + 1 * TE[2];
      TEN[2] = 1 * TE[0] + 1 * TE[1] + -1 * TE[2];

      for (int i = 0; i < 3; i++)
      {
        // FccRedN is computed from the previous TEOld and FccOldN before both are overwritten, so
        // this order inside the loop must stay.
        double tmp = YCMtrl.GetFcc(TEN[i]);
        FccRedN[i] = YCMtrl.GetFccRed(TOldN[i], pT1[nodenr[i]], TEOld[i], TEN[i], FccOldN[i], tmp, Store[i]);
        FccOldN[i] = tmp;
        TEOld[i] = TEN[i];
      }

      // The flag is only ever set, never cleared here: it latches once the lowest nodal strength
      // is below 5 while any sample temperature is below 0.
      if (!earlyfreezing && FccRedN.Min() < 5 && Temp.Min() < 0)
      {
        earlyfreezing = true;
      }
    }

    /// <summary>
    /// 
    /// </summary>
    public double Age { get { return (this.TE[0] + this.TE[1] + this.TE[2]) / 3; } }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="rte"></param>
    /// <param name="rfcc"></param>
    /// <param name="resindex"></param>
    public void CollectResults(float[,] rte, float[,] rfcc, int resindex)
    {
      // Copies the nodal TE and strength into row resindex as floats, so both arrays need at least
      // three columns.
      rte[resindex, 0] = (float)TEN[0];
      rte[resindex, 1] = (float)TEN[1];
      rte[resindex, 2] = (float)TEN[2];

      rfcc[resindex, 0] = (float)FccRedN[0];
      rfcc[resindex, 1] = (float)FccRedN[1];
      rfcc[resindex, 2] = (float)FccRedN[2];
    }
  }
}
