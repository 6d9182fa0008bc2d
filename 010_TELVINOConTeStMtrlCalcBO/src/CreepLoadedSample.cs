/*
 * Turns a loaded creep specimen's deformation readings into compliance values and an E-modulus.
 * Deformation rows arrive through SetNewRawList and force rows through SetNewForceList. The force
 * is averaged over a time window and divided by CrossSectionArea. PrepareForAdapt subtracts the
 * reading at TimeZeroLoad and the strain of the unloaded specimens, which are either this sample's
 * own Unloaded or the shared CAge.UnloadedSampleList. It then normalises by the averaged force per
 * area. CanAdapt checks the inputs this needs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
    [CanonicalTarget("81EB8D77-6234-4243-B643-F31D95EA0892")]
    public class CreepLoadedSample : CreepSample
    {
        /// <summary>
        /// Holds one reading per unloaded sample, taken at TimeZeroLoad. The entries follow the
        /// order of CAge.UnloadedSampleList, or there is a single entry for Unloaded. The field
        /// stays null until PrepareForAdapt fills it, so GetUnloadedStrain depends on that call.
        /// </summary>
        [CanonicalExclude]
        private List<double> UnloadedOffsets; // Offset i form {Min, i:diff-point}
        public DateTime TimeZeroLoad { set; get; } // Time when specimen loaded, start of load averaging
        public DateTime TimeFullLoad { set; get; } // Time when full load is reached
        public FuncOfDoubleValueRowMap Force { get; private set; } 
        public DateTime ForceAveStartTime { get; set; }
        public DateTime ForceAveStopTime { get; set; }
        public double ForceAveValue { get; private set; }
        public double CrossSectionArea { get; set; }
        public CreepSample Unloaded { set; get; }
        /// <summary>
        /// Holds (days after TimeFullLoad, compliance) pairs that PrepareForAdapt rebuilds from
        /// scratch. The first pair always sits at DeltaTime0d.
        /// </summary>
        public List<PointDofD> ComplianceValues { get; private set; }
        public double EModulus { get; private set; }
        public double Age { get; private set; }

        protected CreepLoadedSample(CanonicalTargetAttribute ct)
            : base(ct)
        {
        }

        public CreepLoadedSample(CreepAge cage, string name)
            : base(cage, name)
        {
            TimeZeroLoad = DateTime.Now;
            TimeFullLoad = DateTime.Now;
            Unloaded = null;
            Force = new FuncOfDoubleValueRowMap();
            CrossSectionArea = 0.005; // 5000 mm2
            // With common samples the specimen has no unloaded sample of its own, so every
            // Unloaded access elsewhere is guarded by UseCommonSamples.
            Unloaded = CAge.UseCommonSamples ? null : new CreepSample(CAge, Xlator.XI("43674b29-88e9-435e-b42e-dcf599cd3016","Obelastad"));
            ComplianceValues = new List<PointDofD>();
        }

        /// <summary>
        /// Deep-copies the force series, Unloaded and the compliance points, and binds them to
        /// cage. Age and UnloadedOffsets are not copied; PrepareForAdapt recomputes both.
        /// </summary>
        public CreepLoadedSample(CreepLoadedSample f, CreepAge cage)
            : base(f, cage)
        {
            TimeZeroLoad = f.TimeZeroLoad;
            TimeFullLoad = f.TimeFullLoad;
            Force = new FuncOfDoubleValueRowMap(f.Force);
            ForceAveStartTime = f.ForceAveStartTime;
            ForceAveStopTime = f.ForceAveStopTime;
            ForceAveValue = f.ForceAveValue;
            CrossSectionArea = f.CrossSectionArea;
            Unloaded = f.Unloaded == null ? null : new CreepSample(f.Unloaded, cage);
            ComplianceValues = new List<PointDofD>();
            f.ComplianceValues.ForEach(x => ComplianceValues.Add(new PointDofD(x)));
            EModulus = f.EModulus;
        }

        /// <summary>
        /// Needs a non-empty list. The first row's time becomes TimeZeroLoad, and the
        /// temperature-compensated lists are rebuilt relative to that time.
        /// </summary>
        public override void SetNewRawList(List<DoubleValueRow> nrl)
        {
            base.SetNewRawList(nrl);
            TimeZeroLoad = nrl[0].RealTime;
            UpdateUsedList(TimeZeroLoad);
        }

        public void SetNewForceList(List<DoubleValueRow> nrl)
        {
            // This is based on FuncOfDoubleValueRowMap function SetNewRowList(nrl)
            // OffsetTime is not set here since it is already set by creep list
            // RawList and MapList will be filled directly
            Force.SetNewRawList(nrl);
            // Resets the averaging window to span the whole new force series, from its first to
            // its last row.
            ForceAveStartTime = nrl[0].RealTime;
            ForceAveStopTime = nrl[nrl.Count() - 1].RealTime;
            CalcAveForce();
        }

        /// <summary>
        /// Averages over whatever window the start and stop times currently hold. After either time
        /// is edited this must run again; PrepareForAdapt calls it itself.
        /// </summary>
        public void CalcAveForce()
        {
            ForceAveValue = Force.Average(ForceAveStartTime, ForceAveStopTime);
        }

        public double GetUnloadedStrain(DateTime t)
        {
            if (CAge.UseCommonSamples)
            {
                double sum = 0.0;
                // Each sample's reading minus its own offset, divided by its own measuring length,
                // is averaged. For example, strains of 0.00002 and 0.00004 give 0.00003. An empty
                // list yields 0.0/0, which is NaN.
                for (int i = 0; i < CAge.UnloadedSampleList.Count(); i++)
                {
                    sum += (CAge.UnloadedSampleList[i][t] - UnloadedOffsets[i]) / CAge.UnloadedSampleList[i].MeasuringLength;
                }
                return sum / CAge.UnloadedSampleList.Count();
            }
            else
            {
                return (Unloaded[t] - UnloadedOffsets[0]) / Unloaded.MeasuringLength;
            }
        }

        /// <summary>
        /// The order of steps matters here. Age and the averaged force are computed first, then the
        /// compensated lists are rebuilt from TimeZeroLoad. The zero-load offsets must be captured
        /// before any GetUnloadedStrain call.
        /// </summary>
        public void PrepareForAdapt()
        {
            Age = CAge.GetTe(TimeFullLoad);
            CalcAveForce();
            // Force per cross-section area. For example, an average of 100 over 0.005 gives 20000.
            double eps0 = ForceAveValue / CrossSectionArea;
            UpdateUsedList(TimeZeroLoad);
            // The loaded reading at zero load, which is subtracted from every later reading.
            double compOffset = this[this.TimeZeroLoad];
            UnloadedOffsets = new List<double>();
            if (CAge.UseCommonSamples)
            {
                CAge.UnloadedSampleList.ForEach(x => x.UpdateUsedList(TimeZeroLoad));
                CAge.UnloadedSampleList.ForEach(x => UnloadedOffsets.Add(x[this.TimeZeroLoad]));
            }
            else
            {
                Unloaded.UpdateUsedList(TimeZeroLoad);
                UnloadedOffsets.Add(Unloaded[TimeZeroLoad]);
            }
            // The first compliance point lies DeltaTime0d days after full load.
            DateTime t0 = TimeFullLoad.AddDays(CAge.TheCreep.DeltaTime0d);
            // Example: a reading 0.00005 above compOffset over MeasuringLength 0.1 gives 0.0005.
            // With zero unloaded strain, 0.0005 / 20000 * 1000 = 2.5e-5, so EModulus = 1000 /
            // 2.5e-5 = 4e7.
            double strain = ((this[t0] - compOffset) / MeasuringLength - GetUnloadedStrain(t0)) / eps0 * 1000.0;
            EModulus = 1000.0 / strain;
            ComplianceValues.Clear();
            ComplianceValues.Add(new PointDofD((t0 - TimeFullLoad).TotalDays, strain));
            foreach (DoubleValueRow row in UsedList)
            {
                // Rows at or before t0 are skipped, because t0 already has its point.
                if (row.RealTime > t0)
                {
                    strain = ((this[row.RealTime] - compOffset) / MeasuringLength - GetUnloadedStrain(row.RealTime)) / eps0 * 1000.0;
                    ComplianceValues.Add(new PointDofD((row.RealTime - TimeFullLoad).TotalDays, strain));
                }
            }
        }

        /// <summary>
        /// Collects every failed check into errorlist rather than stopping at the first, and
        /// returns false if any of them failed.
        /// </summary>
        public override bool CanAdapt(List<string> errorlist)
        {
            bool ok = true;
            if (Force.UsedList.Count <= 1)
            {
                errorlist.Add(CAge.Name + ":" + Name + ": " + Xlator.XI("5ce87aa1-7c88-40df-b1c0-5b3c28d2b48b","För få värden för kraft"));
                ok = false;
            }

            if (UsedUncompList.Count <= 1)
            {
                errorlist.Add(CAge.Name + ":" + Name + ": " + Xlator.XI("a4cb4af9-a71e-42dc-aa9b-ddf2dfa971ae","För få värden för belastad position"));
                ok = false;
            }

            // The unloaded sample is checked only when this specimen owns one.
            if (!CAge.UseCommonSamples && Unloaded.UsedUncompList.Count <= 1)
            {
                errorlist.Add(CAge.Name + ":" + Name + ": " + Xlator.XI("181cce01-922b-4274-b2a9-76083004b7d2","För få värden för obelastad position"));
                ok = false;
            }

            if (TimeZeroLoad <= CAge.CastingTime)
            {
                errorlist.Add(CAge.Name + ":" + Name + ": " + Xlator.XI("95f5bc7d-0283-494e-a4a5-9ed55342d885","Tidpunkt for nollast samma eller före gjuttidpunkt"));
                ok = false;
            }

            if (TimeFullLoad < TimeZeroLoad)
            {
                errorlist.Add(CAge.Name + ":" + Name + ": " + Xlator.XI("e127e717-bfe2-4529-95a5-55bdd3b85147","Tidpunkt for full last före tidpunkt för nollast"));
                ok = false;
            }

            if (ForceAveStartTime >= ForceAveStopTime)
            {
                errorlist.Add(CAge.Name + ": " + Name + ": " + Xlator.XI("47fe3fff-92e1-4236-bf79-6bc390445c6e","Stoptid för medelvärdesbildning av kraft samma eller före starttid"));
                ok = false;
            }

            return ok;
        }
    }
}
