/*
 * Holds one free-movement measurement sample: rows of position readings over time, a temperature
 * curve and one temperature factor per raw value column. UpdateUsedList builds
 * temperature-compensated rows and filters them into UsedList. PrepareForAdapt then sums
 * equivalent age from casting onward and fills PreparedList with age, strain and temperature
 * parts. The Get methods turn PreparedList into curves of measured or calculated strain for a
 * given FreeMovementParam. SetNewRawList, ImportDataChanged and UpdateUsedList all empty
 * PreparedList, so IsPrepared is true only after PrepareForAdapt has run since then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
   [CanonicalTargetAttribute("984ABCA2-3CF3-46A7-AD74-B625F0DC340A",
      Scope.Solver | Scope.Adapter)]
   public class FreeMovementSample : FuncOfDoubleValueRowMap
   {
      /// <summary>
      /// Owning free movement; it supplies the start time, the casting time and temperature, and
      /// the material parameters.
      /// </summary>
      private FreeMovement FM;

      public string Name { get; private set; }
      public FuncOfDoubleValueRow Temperature { get; private set; }
      public double MeasuringLength { get; set; }

      /// <summary>
      /// One factor per raw value column; SetNewRawList keeps the count equal to the first new
      /// row's RawValues count.
      /// </summary>
      public List<double> TempFactorList { get; private set; }
      public List<DoubleValueRow> RawMappedCompList { get; private set; }

      /// <summary>
      /// X is equivalent age, Y1 is strain since start, Y2 is temperature rise up to the peak and
      /// Y3 is temperature change after the peak.
      /// </summary>
      public List<Point3DofD> PreparedList { get; private set; }
      /// <summary>
      /// Equivalent age reached at FM.StartTime, used as the zero point for shrinkage.
      /// </summary>
      public double Age0 { get; private set; }

      protected FreeMovementSample(CanonicalTargetAttribute ct) : base(ct)
      {
         PreparedList = new List<Point3DofD>(); 
      }

      public FreeMovementSample(FreeMovement fm, string name)
      {
         FM = fm;
         Name = name;
         Temperature = new FuncOfDoubleValueRow();
         MeasuringLength = 0.1;

         TempFactorList = new List<double>();
         RawMappedCompList = new List<DoubleValueRow>();

         PreparedList = new List<Point3DofD>(); 
      }

      /// <summary>
      /// Deep copy of the lists and rows; the given fm lets the copy attach to another owner.
      /// </summary>
      public FreeMovementSample(FreeMovementSample s, FreeMovement fm) : base(s)
      {
         FM = fm;
         Name = s.Name;
         Temperature = new FuncOfDoubleValueRow(s.Temperature);
         MeasuringLength = s.MeasuringLength;

         TempFactorList = new List<double>();
         foreach (double a in s.TempFactorList)
            TempFactorList.Add(a);

         RawMappedCompList = new List<DoubleValueRow>();
         foreach (DoubleValueRow a in s.RawMappedCompList)
            RawMappedCompList.Add(new DoubleValueRow(a));

         PreparedList = new List<Point3DofD>();
         s.PreparedList.ForEach(p => PreparedList.Add(new Point3DofD(p)));
         Age0 = s.Age0;
      }
      
      public override void UpdateUsedList()
      {
         RawMappedCompList.Clear();
         // Each row's temperature correction is taken relative to the temperature at StartTime.
         double TempOffset = Temperature[FM.StartTime];
         RawMappedList.ForEach(row => RawMappedCompList.Add(new DoubleValueRow(row, TempFactorList, Temperature[row.RealTime] - TempOffset)));

         UsedList.Clear();
         foreach (DoubleValueRow row in RawMappedCompList)
            if(row.UsedTime && row.ResultValid) UsedList.Add(row);

         PreparedList.Clear();
      }


      public override void SetNewRawList(List<DoubleValueRow> nrl)
      {
         // nrl must hold at least one row. If there are 3 factors and 2 raw values, the last
         // factor is dropped; with 4 raw values, a 0.0 factor is appended.
         while (TempFactorList.Count() > nrl[0].RawValues.Count())
            TempFactorList.RemoveAt(TempFactorList.Count() - 1);
         while (TempFactorList.Count() < nrl[0].RawValues.Count())
            TempFactorList.Add(0.0);

         base.SetNewRawList(nrl);

         PreparedList.Clear(); 
      }
      public void ImportDataChanged()
      {
         PreparedList.Clear(); 
         FM.ImportDataChanged();
      }

      public bool IsPrepared { get { return PreparedList.Count > 0; } }


      public void PrepareForAdapt()
      {
         UpdateUsedList();

         MatParam mp = FM.AMix.AMatFcc.AdMat.GetMatParam();
         // Reading at StartTime; it is the zero reference for strain.
         double Epsci = this[FM.StartTime];

         // Age starts at Dte0 and each interval adds mp.Dte of the interval's mean temperature and
         // its length in hours.
         double dte = mp.Dte0;

         int i = 0;
         DateTime previoustime = FM.CastingTime;
         double previoustemp = FM.CastingTemp;
         while (i < Temperature.UsedList.Count && Temperature.UsedList[i].RealTime <= FM.CastingTime) i++;
         while (Temperature.UsedList[i].RealTime < FM.StartTime)
         {
            dte += mp.Dte((Temperature.UsedList[i].ResultValue + previoustemp) / 2,
                         (Temperature.UsedList[i].RealTime - previoustime).TotalHours);
            previoustemp = Temperature.UsedList[i].ResultValue;
            previoustime = Temperature.UsedList[i].RealTime;
            i++;
         }

         // Closes the partial interval up to StartTime: last reading 18, start temperature 22, 3
         // hours later gives Dte(20, 3).
         dte += mp.Dte((Temperature[FM.StartTime] + previoustemp) / 2,
                       (FM.StartTime - previoustime).TotalHours);

         previoustemp = Temperature[FM.StartTime];
         previoustime = FM.StartTime;

         Age0 = dte;
         double Temp0 = previoustemp;
         double dTemp;

         foreach (DoubleValueRow row in UsedList)
         {
            // Only rows after StartTime count; each one adds the interval since the previous
            // point.
            if (row.RealTime > FM.StartTime)
            {
               double temp = Temperature[row.RealTime];
               dte += mp.Dte((temp + previoustemp) / 2,
                             (row.RealTime - previoustime).TotalHours);
               previoustemp = temp;
               previoustime = row.RealTime;
               // A reading 0.02 above Epsci with MeasuringLength 0.1 gives strain 0.2.
               PreparedList.Add(new Point3DofD(dte,
                                               (row.ResultValue - Epsci) / MeasuringLength,
                                               temp - Temp0,
                                               0.0));
            }
         }

         // Finds the peak temperature rise; the strict > keeps the first index on ties.
         // PreparedList must not be empty here.
         dTemp = PreparedList[0].Y2;
         int dTempIndex = 0;
         i = 1;
         while (i < PreparedList.Count)
         {
            if (PreparedList[i].Y2 > dTemp)
            {
               dTemp = PreparedList[i].Y2;
               dTempIndex = i;
            }
            i++;
         }
         // After the peak, Y2 is held at the peak and Y3 takes the change from it: peak 15 and a
         // later rise of 9 give Y2 15 and Y3 -6.
         i = dTempIndex + 1;
         while(i < PreparedList.Count)
         {
            PreparedList[i].Y3 = PreparedList[i].Y2 - dTemp;
            PreparedList[i].Y2 = dTemp;
            i++;
         }
      }

      /// <summary>
      /// Checks both conditions and adds one message for each failure, so every problem is
      /// reported.
      /// </summary>
      public bool CanAdapt(List<string> errorlist)
      {
         bool canAdapt = true;
         if (Temperature.UsedList.Count <= 1)
         {
            errorlist.Add(Name + ": " + Xlator.XI("a09d5f2e-1870-45e4-83d9-baaf37eb2a80", "För få värden för temperatur"));
            canAdapt = false;
         }
         if (UsedList.Count <= 1)
         {
            errorlist.Add(Name + ": " + Xlator.XI("9fe1f4a1-5822-413e-8db0-e291ff8dc261", "För få värden för position"));
            canAdapt = false;
         }
         return canAdapt;
      }

      public LinearFuncOfDouble GetEpsSHRel(FreeMovementParam fmp)
      {
         LinearFuncOfDouble lfod = new LinearFuncOfDouble(true);

         // Shrinkage relative to Age0, so the curve is zero at the start age.
         PreparedList.ForEach(p => lfod.AddChange(p.X, fmp.EpsFi(p.X) - fmp.EpsFi(Age0)));

         return lfod;
      }

      public LinearFuncOfDouble GetThermalRel(FreeMovementParam fmp)
      {
         LinearFuncOfDouble lfod = new LinearFuncOfDouble(true);

         // Heating part uses AlfaH and cooling part uses AlfaC.
         PreparedList.ForEach(p => lfod.AddChange(p.X, fmp.AlfaH * p.Y2 +
                                                       fmp.AlfaC * p.Y3));

         return lfod;
      }


      public LinearFuncOfDouble GetMeasuredTotalRel(FreeMovementParam fmp)
      {
         LinearFuncOfDouble lfod = new LinearFuncOfDouble(true);

         PreparedList.ForEach(p => lfod.AddChange(p.X, p.Y1));

         return lfod;
      }
      
      public LinearFuncOfDouble GetCalculatedTotalRel(FreeMovementParam fmp)
      {
         LinearFuncOfDouble lfod = new LinearFuncOfDouble(true);

         // Model total strain per point, relative to Age0.
         PreparedList.ForEach(p => lfod.AddChange(p.X, fmp.EpsRel(p, Age0)));

         return lfod;
      }

      public LinearFuncOfDouble GetMeasuredThermalOfTempDiff(FreeMovementParam fmp)
      {
         LinearFuncOfDouble lfod = new LinearFuncOfDouble(true);

         // Against the total temperature change, gives measured strain minus model shrinkage; this
         // is the measured thermal part to compare with GetCalcThermalOfTempDiff.
         PreparedList.ForEach(p => lfod.Append(p.Y2 + p.Y3,
                                               p.Y1 - (fmp.EpsFi(p.X) - fmp.EpsFi(Age0))));

         return lfod;
      }

      public LinearFuncOfDouble GetCalcThermalOfTempDiff(FreeMovementParam fmp)
      {
         LinearFuncOfDouble lfod = new LinearFuncOfDouble(true);

         PreparedList.ForEach(p => lfod.Append(p.Y2 + p.Y3,
                                               fmp.AlfaH * p.Y2 + fmp.AlfaC * p.Y3));

         return lfod;
      }
   }
}
