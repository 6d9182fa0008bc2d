/*
 * Holds one linear triangle of the heat model, assembles its share of the global matrix and
 * right-hand side, and controls when the triangle takes part in the solution. Connect links
 * neighbours and boundaries through the mesh Tag fields, and InitValues precomputes geometry and
 * the time-independent factors. Each step, UpdateStatePre may switch a Sleeping element to
 * WakingUp, and Build adds capacity, conduction and boundary terms, then calls its right-hand-side
 * overload. For young concrete, the HCElemQIntegr instance adds the heat load and tracks TE,
 * strength, early freezing and TMax. UpdateStatePost moves WakingUp and AwakeFromStart to Awake,
 * and Sleeping elements are skipped by assembly and write NaN results.
 */
using System;

using TELVINO.ConTeSt.GeneralComputation;

using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.Mesh;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.HeatComputation
{
  /// <summary>
  /// HCElement
  /// </summary>
  public class HCElement : GAbsTri
  {
    /// <summary>
    /// 
    /// </summary>
    public enum ElementStateType { AwakeFromStart=0, Sleeping=1, WakingUp=2, Awake=3 };

    private double[] HTCCorr = new double[3];
    private double[] DG = new double[3];
    private double[] DGP = new double[3];
    /// <summary>
    /// After InitValues, row i holds the constant x and y gradient of node i's linear shape
    /// function; for corners (0,0), (1,0), (0,1) the rows are (−1,−1), (1,0), (0,1).
    /// </summary>
    private double[,] D = new double[3, 2];
    /// <summary>
    /// Df holds gradient dot products times VJ/6, which is one third of the conduction stiffness
    /// (gradient products times the area VJ/2) without the conductivity factor.
    /// </summary>
    private double[,] Df = new double[3, 3];
    private double[] dTdxf = new double[3];
    private double[] dTdyf = new double[3];

    /// <summary>
    /// CK first holds the capacity matrix divided by dt, then Build turns it into the
    /// right-hand-side operator that the second Build overload reads.
    /// </summary>
    private double[,] CK = new double[3, 3];

    /// <summary>
    /// 
    /// </summary>
    public HCBlock HCBlock { get; private set; }
    /// <summary>
    /// 
    /// </summary>
    public MHMElement MElement { get; private set; }
    /// <summary>
    /// 
    /// </summary>
    public HCElement[] Elements { get; private set; }
    /// <summary>
    /// 
    /// </summary>
    public HCAbsBoundary[] Bounds { get; private set; }
    /// <summary>
    /// 
    /// </summary>
    public int[] NodeNr { get; private set; }
    /// <summary>
    /// 
    /// </summary>
    public HCElemQIntegr qIntegr;

    /// <summary>
    /// VJ is twice the signed triangle area; RocVJ24 is density times heat capacity times VJ/24,
    /// the consistent mass factor whose diagonal entries are doubled in Build.
    /// </summary>
    private double VJ;
    private double RocVJ24;

    /// <summary>
    /// OldK and NewK are the conductivity from the previous and the latest UpdateHeatCond call;
    /// Build scales Df by NewK.
    /// </summary>
    private double OldK;
    private double NewK;

    /// <summary>
    /// Both flags latch: EarlyFreezing is set through HCElemQIntegr.Update, and TMaxExceeded is set
    /// in Update, and neither is cleared by this class.
    /// </summary>
    private bool EarlyFreezing;

    private bool TMaxExceeded;
    /// <summary>
    /// 
    /// </summary>
    public double? TMax;

    /// <summary>
    /// 
    /// </summary>
    public ElementStateType State { get; private set; }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="block"></param>
    /// <param name="mel"></param>
    public HCElement(HCBlock block, MHMElement mel)
    {
      this.HCBlock = block;
      this.MElement = mel;

      // Setting the mesh element's Tag lets Connect find this HCElement from its neighbours, so
      // every element must be constructed before any Connect call.
      mel.Tag = this;

      this.Elements = new HCElement[3];
      this.Bounds = new HCAbsBoundary[3];
      this.NodeNr = new int[3];
    }
    /// <summary>
    /// 
    /// </summary>
    /// <param name="i"></param>
    /// <returns></returns>
    public override GPoint P(int i) { return MElement.P(i); }

    /// <summary>
    /// 
    /// </summary>
    public void Connect()
    {
      for (int i = 0; i < 3; i++)
      {
        if (MElement.Elements[i] != null) {
          // Neighbour i comes from the mesh element's Tag, which is set in the constructor; an
          // edge with no neighbour leaves Elements[i] null.
          Elements[i] = (HCElement)MElement.Elements[i].Tag;
        }
      }
      for (int i = 0; i < 3; i++)
      {
        if (MElement.BoundSegs[i] != null) { Bounds[i] = (HCAbsBoundary)MElement.BoundSegs[i].MBound.Tag; }
      }

      // While filling is simulated, every edge without a boundary segment, including edges shared
      // with a neighbour, gets the block's moving boundary; CheckWakeupBounds later removes it on
      // edges between awake elements.
      if (this.HCBlock.IsSimulatingFilling)
      {
        for (int i = 0; i < 3; i++)
        {
          if (Bounds[i] == null) { Bounds[i] = this.HCBlock.HMovingBoundary; }
        }
      }

      // Global node indices; every assembly call uses them to address the matrix, the right-hand
      // side and the temperature vectors.
      for (int i = 0; i < 3; i++) { NodeNr[i] = MElement.Points[i].CalcIndex; }
    }
    /// <summary>
    /// 
    /// </summary>
    public void InitValues()
    {
      OldK = 0;
      NewK = 0;


      // D row i is the rotated opposite edge, which is the gradient of shape function i times
      // twice the area.
      D[0, 0] = P(1).Y - P(2).Y;
      D[0, 1] = -P(1).X + P(2).X;

      D[1, 0] = -P(0).Y + P(2).Y;
      D[1, 1] = P(0).X - P(2).X;

      D[2, 0] = P(0).Y - P(1).Y;
      D[2, 1] = -P(0).X + P(1).X;

      // Dsum is twice the signed area, so it is positive only when the corners run
      // counterclockwise; zero or clockwise triangles raise an UnrecoverableException.
      double Dsum = P(0).X * D[0, 0] + P(0).Y * D[0, 1] + P(1).X * P(2).Y - P(2).X * P(1).Y;

      if (Dsum <= 0)
      {
        throw new UnrecoverableException(Xlator.XI("fc1f4289-1326-49a0-aaa4-7dc27ac285eb", "Elementvolymen är noll"));
      }

      for (int i = 0; i < 3; i++)
      {
        for (int j = 0; j < 2; j++) { D[i, j] /= Dsum; }
      }

      // VJ is the same twice-signed-area value as Dsum, computed by a cross product about P(2);
      // the example triangle above gives 1.
      VJ = (P(0).X - P(2).X) * (P(1).Y - P(2).Y) - (P(1).X - P(2).X) * (P(0).Y - P(2).Y);

      // DG[i] is the length of the edge opposite node i; DGP[i] is only its x extent, which Build
      // uses instead when that edge's boundary is moving.
      DG[0] = (P(2) - P(1)).Abs;
      DG[1] = (P(0) - P(2)).Abs;
      DG[2] = (P(1) - P(0)).Abs;

      DGP[0] = Math.Abs(P(2).X - P(1).X);
      DGP[1] = Math.Abs(P(0).X - P(2).X);
      DGP[2] = Math.Abs(P(1).X - P(0).X);

      for (int i = 0; i < 3; i++)
      {
        for (int j = 0; j < 3; j++) { Df[i, j] = (D[i, 0] * D[j, 0] + D[i, 1] * D[j, 1]) * VJ / 6; }
      }

      dTdxf[0] = (P(2).Y - P(1).Y) / DG[0];
      dTdyf[0] = (P(2).X - P(1).X) / DG[0];

      dTdxf[1] = (P(0).Y - P(2).Y) / DG[1];
      dTdyf[1] = (P(0).X - P(2).X) / DG[1];

      dTdxf[2] = (P(1).Y - P(0).Y) / DG[2];
      dTdyf[2] = (P(1).X - P(0).X) / DG[2];

      // Only young-concrete blocks get a heat integrator, and they also start Sleeping, so the
      // heat load, TE and TMax tracking exist only for those elements.
      if (this.HCBlock.IsYoungConcrete)
      {
        this.qIntegr = new HCElemQIntegr(this.HCBlock.YCMtrl, VJ);

        EarlyFreezing = false;

        TMax = this.HCBlock.TMax;
      }

      RocVJ24 = this.HCBlock.Mtrl.Density * this.HCBlock.Mtrl.HeatCapacitivity * VJ / 24;

      if (this.HCBlock.IsYoungConcrete)
      {
        this.State = HCElement.ElementStateType.Sleeping;
      }
      else
      {
        this.State = HCElement.ElementStateType.AwakeFromStart;
      }
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="t0"></param>
    /// <param name="t1"></param>
    /// <returns></returns>
    public ElementStateType UpdateStatePre(TimeHourDouble t0, TimeHourDouble t1)
    {
      ElementStateType state = this.State;

      // A Sleeping element wakes in the step whose end time t1 has reached its wake-up time; t0 is
      // not used.
      if ((this.State == HCElement.ElementStateType.Sleeping) && ((TimeHourDouble)this.MElement.WakeupTime <= t1))
      {
        state = HCElement.ElementStateType.WakingUp;
      }

      this.State = state;

      return this.State;
    }
    /// <summary>
    /// 
    /// </summary>
    /// <param name="t0"></param>
    /// <param name="t1"></param>
    /// <returns></returns>
    public ElementStateType UpdateStatePost(TimeHourDouble t0, TimeHourDouble t1)
    {
      ElementStateType state = this.State;

      // Only WakingUp and AwakeFromStart change, so a woken element is WakingUp for exactly one
      // step between the Pre and Post calls.
      switch (this.State)
      {
        case HCElement.ElementStateType.WakingUp:
          {
            state = HCElement.ElementStateType.Awake;
          }
          break;
        case HCElement.ElementStateType.AwakeFromStart:
          {
            state = HCElement.ElementStateType.Awake;
          }
          break;
      }
      this.State = state;

      return this.State;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="StartT"></param>
    /// <param name="OldT"></param>
    /// <param name="countST"></param>
    public void GetStartTemp(double[] StartT, double[] OldT, double[] countST)
    {
      // Adds to a sum and a count per node: elements that are just starting use the block start
      // temperature at each corner, Awake ones use the old solution, and Sleeping ones add
      // nothing.
      switch (this.State)
      {
        case ElementStateType.WakingUp:
          {
            for (int i = 0; i < 3; i++)
            {
              StartT[this.NodeNr[i]] += this.HCBlock.StartTemp[this.P(i)];
              countST[this.NodeNr[i]]++;
            }
          }
          break;
        case ElementStateType.AwakeFromStart:
          {
            for (int i = 0; i < 3; i++)
            {
              StartT[this.NodeNr[i]] += this.HCBlock.StartTemp[this.P(i)];
              countST[this.NodeNr[i]]++;
            }
          }
          break;
        case ElementStateType.Awake:
          {
            for (int i = 0; i < 3; i++)
            {
              StartT[this.NodeNr[i]] += OldT[this.NodeNr[i]];
              countST[this.NodeNr[i]]++;
            }
          }
          break;
      }
    }

    /// <summary>
    /// 
    /// </summary>
    /// <returns></returns>
    public bool UpdateHeatCond()
    {
      double age = (this.qIntegr == null) ? (0) : this.qIntegr.Age;

      // The first call compares against 0, so it reports a change unless the conductivity at the
      // current age is 0; non-young elements always use age 0.
      OldK = NewK;

      NewK = this.HCBlock.Mtrl.HeatConductivity(age);

      return (OldK != NewK);
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="pMM"></param>
    /// <param name="pRS"></param>
    /// <param name="pOldTemp"></param>
    /// <param name="dt"></param>
    /// <param name="mmlockobj"></param>
    /// <param name="rslockobj"></param>
    public void Build(SparseMatrix pMM, double[] pRS, double[] pOldTemp, TimeSecondDouble dt, object mmlockobj, object rslockobj)
    {
      if (this.State == HCElement.ElementStateType.Sleeping) { return; }

      // The mass matrix over dt gives dts1 times 2 on the diagonal and dts1 off it; with VJ 1,
      // density times capacity 2400 and dt 100 s, dts1 is 1.
      double dts1 = RocVJ24 / dt.Seconds;
      for (int i = 0; i < 3; i++)
      {
        for (int j = 0; j < 3; j++)
        {
          CK[i, j] = (i == j ? 2 : 1) * dts1;
        }
      }

      // This local D shadows the gradient field D and holds NewK times Df plus the boundary terms.
      double[,] D;

      D = new double[3, 3];
      for (int i = 0; i < 3; i++)
      {
        for (int j = 0; j < 3; j++)
        {
          D[i, j] = NewK * Df[i, j];
        }
      }

      // Edge 0 lies opposite node 0, so its convection term HTC·length/18 goes into the rows and
      // columns of nodes 1 and 2, with the diagonal doubled.
      if ((Bounds[0] != null) && (Bounds[0].BC != null))
      {
        double x;
        x = Bounds[0].BC.HTC / 18;
        if (Bounds[0].IsMoving) { x *= DGP[0]; } else { x *= DG[0]; }
        double x2 = x * 2;
        D[1, 1] += x2;
        D[1, 2] += x;
        D[2, 1] += x;
        D[2, 2] += x2;
      }

      if ((Bounds[1] != null) && (Bounds[1].BC != null))
      {
        double x;
        x = Bounds[1].BC.HTC / 18;
        if (Bounds[1].IsMoving) { x *= DGP[1]; } else { x *= DG[1]; }
        double x2 = x * 2;
        D[0, 0] += x2;
        D[0, 2] += x;
        D[2, 0] += x;
        D[2, 2] += x2;
      }

      if ((Bounds[2] != null) && (Bounds[2].BC != null))
      {
        double x;
        x = Bounds[2].BC.HTC / 18;
        if (Bounds[2].IsMoving) { x *= DGP[2]; } else { x *= DG[2]; }
        double x2 = x * 2;
        D[0, 0] += x2;
        D[0, 1] += x;
        D[1, 0] += x;
        D[1, 1] += x2;
      }

      // The matrix gets CK plus two times D, which is two thirds of the full conduction and
      // boundary terms taken implicitly.
      if (!(mmlockobj is null))  // mmlockobj==null if not CPU time saving
      {
        lock (mmlockobj)
        {
          for (int i = 0; i < 3; i++)
          {
            for (int j = 0; j < 3; j++)
            {
              pMM[NodeNr[i]][NodeNr[j]] += CK[i, j];
              pMM[NodeNr[i]][NodeNr[j]] += 2 * D[i, j];
            }
          }
        }
      }
      else
      {
        for (int i = 0; i < 3; i++)
        {
          for (int j = 0; j < 3; j++)
          {
            pMM[NodeNr[i]][NodeNr[j]] += CK[i, j];
            pMM[NodeNr[i]][NodeNr[j]] += 2 * D[i, j];
          }
        }
      }

      // CK minus D adds the remaining third of those terms explicitly on the right-hand side; the
      // overload called next reads this CK.
      for (int i = 0; i < 3; i++)
      {
        for (int j = 0; j < 3; j++)
        {
          CK[i, j] -= D[i, j];
        }
      }

      // The overload also runs on its own, and then it uses the CK left by the last full Build.
      Build(pRS, pOldTemp, rslockobj);
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="pRS"></param>
    /// <param name="pOldTemp"></param>
    public void Build(double[] pRS, double[] pOldTemp, object rslockobj)  // rslocobj==null if not CPU time saving
    {
      if (this.State == HCElement.ElementStateType.Sleeping) { return; }

      double[] rsbuf1;

      rsbuf1 = new double[3];
      // Multiplies the old nodal temperatures by CK to get each node's right-hand-side
      // contribution.
      for (int i = 0; i < 3; i++) rsbuf1[i] = CK[i, 0] * pOldTemp[NodeNr[0]] + CK[i, 1] * pOldTemp[NodeNr[1]] + CK[i, 2] * pOldTemp[NodeNr[2]];

      double[] rsbuf2 = new double[3];

      if ((Bounds[0] != null) && (Bounds[0].BC != null))
      {
        // Boundary load per edge: (HTC times ambient T plus P) over 2 times the edge length (or
        // its x extent when moving), added to both nodes of that edge.
        rsbuf2[0] = (Bounds[0].BC.HTC * Bounds[0].BC.T + Bounds[0].BC.P) / 2;
        if (Bounds[0].IsMoving) { rsbuf2[0] *= DGP[0]; } else { rsbuf2[0] *= DG[0]; }
      }
      if ((Bounds[1] != null) && (Bounds[1].BC != null))
      {
        rsbuf2[1] = (Bounds[1].BC.HTC * Bounds[1].BC.T + Bounds[1].BC.P) / 2;
        if (Bounds[1].IsMoving) { rsbuf2[1] *= DGP[1]; } else { rsbuf2[1] *= DG[1]; }
      }
      if ((Bounds[2] != null) && (Bounds[2].BC != null))
      {
        rsbuf2[2] = (Bounds[2].BC.HTC * Bounds[2].BC.T + Bounds[2].BC.P) / 2;
        if (Bounds[2].IsMoving) { rsbuf2[2] *= DGP[2]; } else { rsbuf2[2] *= DG[2]; }
      }

      // The lock covers all right-hand-side additions of this element together.
      if (!(rslockobj is null))
      {
        lock (rslockobj)
        {
          for (int i = 0; i < 3; i++) { pRS[NodeNr[i]] += rsbuf1[i]; }

          if ((Bounds[0] != null) && (Bounds[0].BC != null))
          {
            pRS[NodeNr[1]] += rsbuf2[0];
            pRS[NodeNr[2]] += rsbuf2[0];
          }
          if ((Bounds[1] != null) && (Bounds[1].BC != null))
          {
            pRS[NodeNr[0]] += rsbuf2[1];
            pRS[NodeNr[2]] += rsbuf2[1];
          }
          if ((Bounds[2] != null) && (Bounds[2].BC != null))
          {
            pRS[NodeNr[0]] += rsbuf2[2];
            pRS[NodeNr[1]] += rsbuf2[2];
          }
        }
      }
      else
      {
        for (int i = 0; i < 3; i++) { pRS[NodeNr[i]] += rsbuf1[i]; }
        if ((Bounds[0] != null) && (Bounds[0].BC != null))
        {
          pRS[NodeNr[1]] += rsbuf2[0];
          pRS[NodeNr[2]] += rsbuf2[0];
        }
        if ((Bounds[1] != null) && (Bounds[1].BC != null))
        {
          pRS[NodeNr[0]] += rsbuf2[1];
          pRS[NodeNr[2]] += rsbuf2[1];
        }
        if ((Bounds[2] != null) && (Bounds[2].BC != null))
        {
          pRS[NodeNr[0]] += rsbuf2[2];
          pRS[NodeNr[1]] += rsbuf2[2];
        }
      }

      // The young-concrete heat load is added last; BuildQ0 also stores the old temperatures that
      // BuildQ and Update need later in the step.
      if (!(this.qIntegr is null)) { this.qIntegr.BuildQ0(pRS, pOldTemp, NodeNr, rslockobj); } // rslockobj==null if not CPU time saving
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="pQ"></param>
    /// <param name="pTemp"></param>
    /// <param name="dt"></param>
    public void BuildQ(double[] pQ, double[] pTemp, TimeSecondDouble dt, object rslockobj)
    {
      if (this.State == HCElement.ElementStateType.Sleeping) { return; }

      // Adds the trial heat load for the temperatures pTemp; the integrator state is left
      // unchanged.
      if (!(this.qIntegr is null)) { this.qIntegr.BuildQ1(pQ, pTemp, dt, this.NodeNr, rslockobj); }
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="pNewTemp"></param>
    /// <param name="dt"></param>
    public void Update(double[] pNewTemp, TimeSecondDouble dt)
    {
      if (this.State == HCElement.ElementStateType.Sleeping) { return; }
      if (!(this.qIntegr is null))
      {
        this.qIntegr.Update(pNewTemp, dt, NodeNr, ref this.EarlyFreezing);

        // TMax is compared against new nodal temperatures only, while TMax has a value and is not
        // yet exceeded.
        if (!this.TMaxExceeded && this.TMax.HasValue)
        {
          if ((pNewTemp[NodeNr[0]] > this.TMax) || (pNewTemp[NodeNr[1]] > this.TMax) || (pNewTemp[NodeNr[2]] > this.TMax))
          {
            this.TMaxExceeded = true;
          }
        }
      }
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="rT"></param>
    /// <param name="rte"></param>
    /// <param name="rfcc"></param>
    public void SetupFirstResults(float[,] rT, float[,] rte, float[,] rfcc)
    {
      // Only Sleeping elements write anything here; for the others the first results are left to
      // other code.
      if (this.State == HCElement.ElementStateType.Sleeping)
      {
        rT[MElement.ResultIndex, 0] = float.NaN;
        rT[MElement.ResultIndex, 1] = float.NaN;
        rT[MElement.ResultIndex, 2] = float.NaN;

        if (this.qIntegr != null)
        {
          rte[MElement.ResultIndex, 0] = float.NaN;
          rte[MElement.ResultIndex, 1] = float.NaN;
          rte[MElement.ResultIndex, 2] = float.NaN;

          rfcc[MElement.ResultIndex, 0] = float.NaN;
          rfcc[MElement.ResultIndex, 1] = float.NaN;
          rfcc[MElement.ResultIndex, 2] = float.NaN;
        }
      }
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="rT"></param>
    /// <param name="rte"></param>
    /// <param name="rfcc"></param>
    /// <param name="pT"></param>
    public void CollectResults(float[,] rT, float[,] rte, float[,] rfcc, double[] pT)
    {
      if (this.State == HCElement.ElementStateType.Sleeping)
      {
        rT[MElement.ResultIndex, 0] = float.NaN;
        rT[MElement.ResultIndex, 1] = float.NaN;
        rT[MElement.ResultIndex, 2] = float.NaN;
        if (this.qIntegr != null)
        {
          rte[MElement.ResultIndex, 0] = float.NaN;
          rte[MElement.ResultIndex, 1] = float.NaN;
          rte[MElement.ResultIndex, 2] = float.NaN;

          rfcc[MElement.ResultIndex, 0] = float.NaN;
          rfcc[MElement.ResultIndex, 1] = float.NaN;
          rfcc[MElement.ResultIndex, 2] = float.NaN;
          // A Sleeping element without an integrator writes NaN only to rT, because rte and rfcc
          // are touched only when qIntegr exists.
          return;
        }
      }
      else
      {
        rT[MElement.ResultIndex, 0] = (float)pT[NodeNr[0]];
        rT[MElement.ResultIndex, 1] = (float)pT[NodeNr[1]];
        rT[MElement.ResultIndex, 2] = (float)pT[NodeNr[2]];

        if (this.qIntegr != null)
        {
          this.qIntegr.CollectResults(rte, rfcc, MElement.ResultIndex);
        }
      }
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="ef"></param>
    public void CollectEarlyFreezing(bool[] ef)
    {
      // The early-freezing and TMax results are written only for elements with an integrator;
      // Sleeping ones report false.
      if (this.State == HCElement.ElementStateType.Sleeping)
      {
        if (this.qIntegr != null)
        {
          ef[MElement.ResultIndex] = false;
        }
      }
      else
      {
        if (this.qIntegr != null)
        {
          ef[MElement.ResultIndex] = EarlyFreezing;
        }
      }
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="tme"></param>
    public void CollectTMaxExceeded(bool[] tme)
    {
      if (this.State == HCElement.ElementStateType.Sleeping)
      {
        if (this.qIntegr != null)
        {
          tme[MElement.ResultIndex] = false;
        }
      }
      else
      {
        if (this.qIntegr != null)
        {
          tme[MElement.ResultIndex] = TMaxExceeded;
        }
      }
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="rT"></param>
    /// <param name="rte"></param>
    /// <param name="rfcc"></param>
    /// <param name="pT"></param>
    public void AdjustResultsForWakingup(float[,] rT, float[,] rte, float[,] rfcc, double[] pT)
    {
      if (this.State == HCElement.ElementStateType.Sleeping) { return; }

      rT[MElement.ResultIndex, 0] = (float)pT[NodeNr[0]];
      rT[MElement.ResultIndex, 1] = (float)pT[NodeNr[1]];
      rT[MElement.ResultIndex, 2] = (float)pT[NodeNr[2]];

      // TE and strength are refreshed only in the step an element starts, so this must run before
      // UpdateStatePost turns the state into Awake.
      if ((this.State == ElementStateType.AwakeFromStart) || (this.State == ElementStateType.WakingUp))
      {
        if (this.qIntegr != null)
        {
          this.qIntegr.CollectResults(rte, rfcc, MElement.ResultIndex);
        }
      }
    }
    /// <summary>
    /// 
    /// </summary>
    public void CheckWakeupBounds()
    {
      if (this.State != HCElement.ElementStateType.WakingUp) { return; }

      for (int b = 0; b < 3; b++)
      {
        // A waking element drops the boundary on each edge shared with a non-sleeping neighbour,
        // and that neighbour drops its matching boundary, so the shared edge becomes interior.
        if ((this.Elements[b] != null) && (this.Elements[b].State != HCElement.ElementStateType.Sleeping))
        {
          this.Bounds[b] = null;

          this.Elements[b].DetachBound(this);
        }
      }
    }
    /// <summary>
    /// 
    /// </summary>
    /// <param name="el"></param>
    public void DetachBound(HCElement el)
    {
      for (int b = 0; b < 3; b++)
      {
        // Clears only the first edge whose neighbour is el.
        if (el == this.Elements[b])
        {
          this.Bounds[b] = null;
          break;
        }
      }
    }

  }
}
