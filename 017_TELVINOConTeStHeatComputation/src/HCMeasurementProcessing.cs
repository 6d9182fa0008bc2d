/*
 * Recomputes maturity and strength curves for measurement channels. Each channel is cleared first
 * and stays cleared if unused. Channels that are not young concrete get results without curves;
 * the rest are integrated with the material of their block or their own measurement material.
 */
using System.Collections.Generic;

using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Results;

namespace TELVINO.ConTeSt.HeatComputation
{
  // Klass för behandling av mätdata
  public static class HCMeasurementProcessing
  {
    public static void UpdateChannel(RSMeasurementChannel ch)
    {
      // Radera tidigare beräkning
      ch.Invalidate();

      // Om ej använd
      if (!ch.SGChannel.IsUsed) return;

      // Om ingen hållfasthetsutvecklning beräknas
      if (!ch.CDChannel.IsYoungConcrete)
      {
        ch.SetResults();
        return;
      }

      // Util
      HCMeasurementChannel mChannel;
      // Structure channels take their material from the young-concrete handling of their block.
      // Channel types other than these two get results without curves.
      switch (ch.SGChannel.ChannelType)
      {
        case StructureGeometry.SGMeasurementChannel.TypeEnum.Structure:
          mChannel = new HCMeasurementChannel(ch.CDChannel.ResultingTemp, HCFactoriesMaterials.CreateYC(((CastingDescription.CDBlHYoungConcrete)ch.CDChannel.MyBlock.Handling).MaterialDescr.EditObj));
          break;
        case StructureGeometry.SGMeasurementChannel.TypeEnum.OnlyMeasurement:
          mChannel = new HCMeasurementChannel(ch.CDChannel.ResultingTemp, HCFactoriesMaterials.CreateYC(ch.CDChannel.OnlyMeasMaterialDescr.EditObj));
          break;
        default:
          mChannel = null;
          break;
      }

      if (mChannel == null)
      {
        ch.SetResults();
      }
      else
      {
        ch.SetResults(mChannel.ResMaturity, mChannel.ResStrength);
      }
    }

    public static void UpdateChannel(List<RSMeasurementChannel> listCh)
    {
      foreach (RSMeasurementChannel ch in listCh)
      {
        UpdateChannel(ch);
      }
    }
  }
}
