/*
 * A requirement met when relative humidity in a block has dropped to the required final level
 * while the block's moisture state is Awake. For the point-based position types, the constructor
 * places a control point at the horizontal centre of the block's bounding rectangle, a depth d
 * below the centre of its upper edge, and keeps the local coordinate of the first result element
 * that contains it. The constructor also registers a requirement level with the results.
 * IsFulFilled then reads the cached RH at that point, or the block's average or maximum RH.
 */
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Mesh;
using TELVINO.ConTeSt.Results;

namespace TELVINO.ConTeSt.HeatMoistComputation
{
  internal class HMCReqRHCtrl : HMCAbsReqOneEvent
  {
    private RSBlock RBlock;
    private HMCBlock HBlock;
    private RSLoCoTri2D Loco;

    public CDReqRH CDReq { get; private set; }
    private RSResults Results;

    public HMCReqRHCtrl(CDReqRH req, CDBlock bl, HMCHeatMoistComp hc) : base(
      new RSDoubleBasedStringSpec(bl.Block.Name.Name + ": " + req.ToString(),
        RSSourceCompTypeEnum.Heat, true), hc.Results)
    {
      CDReq = req;
      RBlock = hc.Results.Mesh.BlockMapping[bl.Block];
      HBlock = hc.BlockMapping[bl.Block];
      Results = hc.Results;

      // Find control elements / controlnode
      GRect r = RBlock.MBlock.BoundRect;
      // With Equivalent, EquDepth 20 and height 0.5 give d = 0.1. With Millimieter, a Depth of 50
      // gives 0.05. With Percent, 25 and height 0.4 give 0.1.
      double d = 0;
      GPoint p;
      switch(req.PosType)
      {
        case CDReqRH.ReqRHPosEnum.Equivalent:
          // Block boundary
          d = (bl.Moist.EquDepth / 100d) * r.Height;

          p = new GPoint(r.Center.X, r.EdgeUpper.Center.Y - d);

          // The first element whose GetLoCoTest returns non-null wins. If none contains the point,
          // Loco stays null and this requirement can never be met.
          foreach (RSElement rel in RBlock.ListElements)
          {
            Loco = rel.GetLoCoTest(p);
            if (Loco != null)
            {
              break;
            }
          }
          break;
        case CDReqRH.ReqRHPosEnum.Millimieter:
          d = req.Depth / 1000d;

          p = new GPoint(r.Center.X, r.EdgeUpper.Center.Y - d);
          foreach (RSElement rel in RBlock.ListElements)
          {
            Loco = rel.GetLoCoTest(p);
            if (Loco != null)
            {
              break;
            }
          }
          break;
        case CDReqRH.ReqRHPosEnum.Percent:
          d = req.Depth / 100d * r.Height;

          p = new GPoint(r.Center.X, r.EdgeUpper.Center.Y - d);
          foreach (RSElement rel in RBlock.ListElements)
          {
            Loco = rel.GetLoCoTest(p);
            if (Loco != null)
            {
              break;
            }
          }
          break;
      }
      // The level is named from the block name and ReqLevelName, and it uses the same FinalRHLevel
      // that IsFulFilled compares against.
      hc.Results.AddReqLevels(new RSReqLevel(bl.Block.Name.Name + ": " + req.ReqLevelName, CDReq.FinalRHLevel,
        RSResultValueTypeEnum.RelativeHumidity));
    }

    public override bool IsFulFilled(double t)
    {
      switch (CDReq.PosType)
      {
        case CDReqRH.ReqRHPosEnum.Equivalent:
        case CDReqRH.ReqRHPosEnum.Percent:
        case CDReqRH.ReqRHPosEnum.Millimieter:
          if(Loco == null)
          {
            return false;
          }
          // A NaN RH counts as not fulfilled rather than being compared.
          double rh = Results.RelativeHumidity.GetCacheValue(Loco);
          if(double.IsNaN(rh))
          {
            return false;
          }
          return rh <= CDReq.FinalRHLevel && HBlock.StateV == HMCBlock.BlockStateType.Awake;

        // Average and Max never search for a point, so Loco is not used for them.
        case CDReqRH.ReqRHPosEnum.Average:
          return RBlock.AveRH <= CDReq.FinalRHLevel && HBlock.StateV == HMCBlock.BlockStateType.Awake;

        case CDReqRH.ReqRHPosEnum.Max:
          return RBlock.MaxRH <= CDReq.FinalRHLevel && HBlock.StateV == HMCBlock.BlockStateType.Awake;
      }
      // Any position type not listed is never fulfilled.
      return false;
    }

    /// <summary>
    /// Compares the requirement, the result block and the located coordinate. HBlock and Results
    /// take no part.
    /// </summary>
    public override bool Equals(object obj)
    {
      if (obj is HMCReqRHCtrl)
      {
        HMCReqRHCtrl ch = (HMCReqRHCtrl)obj;

        if(CDReq != ch.CDReq)
        {
          return false;
        }

        if(RBlock != ch.RBlock)
        {
          return false;
        }

        if(Loco != ch.Loco)
        {
          return false;
        }

        return true;
      }
      else
      {
        return false;
      }

    }

    public override int GetHashCode()
    {
      // A constant hash matches any Equals result, so equal objects always hash alike.
      return 0;
    }


  }
}
