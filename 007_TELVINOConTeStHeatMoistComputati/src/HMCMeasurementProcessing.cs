/*
 * Recomputes results for measurement channels. UpdateChannel first invalidates the channel. An
 * unused channel stops there, and a channel that is not young concrete gets SetResults with no
 * series. Any other channel builds an HMCMeasurementChannel from its resulting temperature series
 * and a young-concrete material made by HMCFactoriesMaterials, then hands over that object's
 * maturity and strength functions. HMCMeasurementChannel adds one change point to each function at
 * the first sample time and one at each later sample time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Materials;


namespace TELVINO.ConTeSt.HeatMoistComputation
{
  internal class HMCMeasurementChannel
  {
    public LinearFuncOfDouble ResMaturity { get; private set; }
    public LinearFuncOfDouble ResStrength { get; private set; }

    public HMCMeasurementChannel(ConstFuncOfDouble<double> temp, HMCAbsMtrlYC mtrl)
    {
      ResMaturity = new LinearFuncOfDouble(true);
      ResStrength = new LinearFuncOfDouble(true);

      // With an empty temperature series, both functions stay empty.
      if (temp.Data.Count == 0)
      {
        return;
      }

      double sum = 0;
      double fc = 0;

      double lastt = temp.Data[0].Y;
      double t = temp.Data[0].X;
      double i = t;

      ResMaturity.AddChange(i, (sum > 0) ? sum : 0);
      ResStrength.AddChange(i, fc);

      // Lägess en startpunkt
      if (temp.Data.Count < 2)
      {
        // A single sample leaves only the starting point in each function.
        return;
      }

      for (int k = 1; k < temp.Data.Count; k++)
      {
        t = temp.Data[k].X;
        double curt = temp.Data[k].Y;

        ResMaturity.AddChange(t, sum);
        ResStrength.AddChange(t, fc);

        i = t;
      }
    }
  }


  public static class HMCMeasurementProcessing
  {
    public static void UpdateChannel(RSMeasurementChannel ch)
    {
      ch.Invalidate();

      if (!ch.SGChannel.IsUsed)
      {
        return;
      }

      if (!ch.CDChannel.IsYoungConcrete)
      {
        ch.SetResults();
        return;
      }

      HMCMeasurementChannel mp;
      switch (ch.SGChannel.ChannelType)
      {
        case SGMeasurementChannel.TypeEnum.Structure:
          // The material comes from the block's handling, and the cast throws InvalidCastException
          // if that handling is not CDBlHYoungConcrete.
          CDBlHYoungConcrete hy = (CDBlHYoungConcrete)ch.CDChannel.MyBlock.Handling;
          mp = new HMCMeasurementChannel(
            ch.CDChannel.ResultingTemp,
            HMCFactoriesMaterials.CreateYC(hy.MaterialDescr.EditObj));
          break;
        // Measurement-only channels take their material from the channel's own description rather
        // than from a block.
        case SGMeasurementChannel.TypeEnum.OnlyMeasurement:
          mp = new HMCMeasurementChannel(
            ch.CDChannel.ResultingTemp,
            HMCFactoriesMaterials.CreateYC(ch.CDChannel.OnlyMeasMaterialDescr.EditObj));
            break;

        default:
          // Any other channel type falls through to SetResults with no series.
          mp = null;
          break;
      }
      if (mp != null)
      {
        ch.SetResults(mp.ResMaturity, mp.ResStrength);
      }
      else
      {
        ch.SetResults();
      }
    }

    /// <summary>
    /// Each channel is processed on its own, in list order.
    /// </summary>
    public static void UpdateChannel(List<RSMeasurementChannel> listCh)
    {
      foreach (RSMeasurementChannel rsch in listCh)
      {
        UpdateChannel(rsch);
      }
    }
  }
}
