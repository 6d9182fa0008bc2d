/*
 * Describes creep test ages. CreepAgeDef defines one age (name, target age, sample counts,
 * common-unloaded flag), and CreepAge holds its measured data: casting time, storage and testing
 * temperature series, and loaded and unloaded samples. A CreepAge forwards its events up to its
 * Creep and checks its temperature data in CanAdapt. PrepareForAdapt merges that data into one
 * storage temperature function, which GetTe then integrates with the mix's maturity parameters.
 * When UseAveStorageTemp is false, PrepareForAdapt therefore has to run before GetTe.
 */
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
    [CanonicalTarget("5A604C8A-8928-4212-BE23-B6E5FFEABFA5", Scope.Assembly | Scope.Public)]
    public class CreepAgeDef
    {
        public string Name { get; set; }
        public double TargetAge { get; set; }
        public bool UseCommonUnloaded { get; set; }
        public int LoadedSampleCount { get; set; }
        public int UnloadedSampleCount { get; set; }

        protected CreepAgeDef(CanonicalTargetAttribute cta)
        {

        }

        public CreepAgeDef(string name, double targetage, int lc, int uc, bool usecu)
        {
            Name = name;
            TargetAge = targetage;
            LoadedSampleCount = lc;
            UnloadedSampleCount = uc;
            UseCommonUnloaded = usecu;
        }

        public CreepAgeDef(CreepAgeDef def) : this(def.Name, def.TargetAge, def.LoadedSampleCount, def.UnloadedSampleCount, def.UseCommonUnloaded)
        { }

        /// <summary>
        /// With UseCommonUnloaded and the format strings shown, name "K", age 28, 3 loaded and 2
        /// unloaded give "K28d(3+2)". Without it the unloaded count is left out: "K28d(3)".
        /// </summary>
        public override string ToString()
        {
            if (UseCommonUnloaded)
            {
                return string.Format(MiscNoSer.Xlator.XI("e73ef1c3-f87e-4823-a485-2ff9beaf6078","{0}{1:F0}d({2}+{3})"),
                                            Name, TargetAge, LoadedSampleCount, UnloadedSampleCount);
            }
            else
            {
                return string.Format(MiscNoSer.Xlator.XI("207ee222-988c-4853-ad9b-e44dd03036cf", "{0}{1:F0}d({2})"), 
                                                                                              Name, TargetAge, LoadedSampleCount);
            }
        }
    }

    [CanonicalTarget("9A40A9A3-68B5-4B91-87A1-D33500D50BBA", Scope.Assembly | Scope.Public)]
    public class CreepAge : ICMMEventHandler
    {
        /// <summary>
        /// Base name from the definition; Name appends the rounded target age, as in "K28d".
        /// </summary>
        private string nameString;
        public Creep TheCreep { get; private set; }
        public string Name { get { return string.Format(MiscNoSer.Xlator.XI("19843669-0222-4bd0-a99f-925e40404de8", "{0}{1:F0}d"), nameString, TargetAge); } }
        public double TargetAge { get; private set; }
        public DateTime CastingTime { get; set; }
        public FuncOfDoubleValueRow StorageTemp { get; private set; }
        public bool UseAveStorageTemp { get; set; }
        public double AveStorageTemp { get; set; }
        /// <summary>
        /// Optional extra storage temperature points before the first StorageTemp entry; each
        /// counts only when its UsedTime is set.
        /// </summary>
        public DoubleValueRow TSOffset1 { get; private set; }
        public DoubleValueRow TSOffset2 { get; private set; }
        public LinearFuncOfDateTime StorageTempFunc { get; private set; }
        public FuncOfDoubleValueRow TestingTemp { get; private set; }
        public bool UseAveTestingTemp { get; set; }
        public double AveTestingTemp { get; set; }

        /// <summary>
        /// Returns the constant AveTestingTemp when averaging is chosen, otherwise the TestingTemp
        /// row's value at t.
        /// </summary>
        public double GetTestingTemp(DateTime t)
        {
            if (UseAveTestingTemp)
            {
                return AveTestingTemp;
            }
            return TestingTemp[t];
        }

        public List<CreepLoadedSample> LoadedSampleList { get; private set; }
        public List<CreepSample> UnloadedSampleList { get; private set; } //Use only with single load (i.e. all samples from own list) or common load (i.e. unloaded samples used from common list in TheCreep) for whole agedef
        public bool UseCommonSamples { get; private set; }

        protected CreepAge(CanonicalTargetAttribute cta)
        {

        }

        public CreepAge(CreepAgeDef def, Creep thecreep)
        {
            TheCreep = thecreep;
            nameString = def.Name;
            TargetAge = def.TargetAge;
            // CastingTime defaults to the moment of construction.
            CastingTime = DateTime.Now;
            StorageTemp = new FuncOfDoubleValueRow();
            UseAveStorageTemp = false;
            AveStorageTemp = 20.0;
            // Each offset row gets one raw value of 20.0 and UsedTime false, so CanAdapt and
            // PrepareForAdapt ignore it until it is enabled.
            TSOffset1 = new DoubleValueRow(1);
            TSOffset1.RawValues[0] = 20.0;
            TSOffset1.RecalcValues();
            TSOffset1.UsedTime = false;
            TSOffset2 = new DoubleValueRow(1);
            TSOffset2.RawValues[0] = 20.0;
            TSOffset2.RecalcValues();
            TSOffset2.UsedTime = false;
            TestingTemp = new FuncOfDoubleValueRow();
            UseAveTestingTemp = false;
            AveTestingTemp = 20.0;
            LoadedSampleList = new List<CreepLoadedSample>();
            // Sample names are numbered from 1; a count of 0 leaves the list empty.
            for (int i = 0; i < def.LoadedSampleCount; i++)
            {
                LoadedSampleList.Add(new CreepLoadedSample(this, string.Format(MiscNoSer.Xlator.XI("f6f60f6b-f4ac-4fc6-9dad-e21ccc9c7f22","Belastad{0}"), i + 1)));
            }
            UnloadedSampleList = new List<CreepSample>();
            for (int i = 0; i < def.UnloadedSampleCount; i++)
            {
                UnloadedSampleList.Add(new CreepSample(this, string.Format(MiscNoSer.Xlator.XI("710bd589-c426-4482-ae7c-cfd98da6530d","Obelastad{0}"), i + 1)));
            }
            UseCommonSamples = def.UseCommonUnloaded;
        }

        /// <summary>
        /// Copies all series and samples into new objects tied to this age; the new age belongs to
        /// thecreep, not to the Creep of c.
        /// </summary>
        public CreepAge(CreepAge c, Creep thecreep)
        {
            TheCreep = thecreep;
            nameString = c.nameString;
            TargetAge = c.TargetAge;
            CastingTime = c.CastingTime;
            StorageTemp = new FuncOfDoubleValueRow(c.StorageTemp);
            UseAveStorageTemp = c.UseAveStorageTemp;
            AveStorageTemp = c.AveStorageTemp;
            TSOffset1 = new DoubleValueRow(c.TSOffset1);
            TSOffset2 = new DoubleValueRow(c.TSOffset2);
            TestingTemp = new FuncOfDoubleValueRow(c.TestingTemp);
            UseAveTestingTemp = c.UseAveTestingTemp;
            AveTestingTemp = c.AveTestingTemp;
            LoadedSampleList = new List<CreepLoadedSample>();
            for(int i = 0; i < c.LoadedSampleList.Count(); i++)
            {
                LoadedSampleList.Add(new CreepLoadedSample(c.LoadedSampleList[i], this));
            }
            UnloadedSampleList = new List<CreepSample>();
            for(int i = 0; i < c.UnloadedSampleList.Count(); i++)
            {
                UnloadedSampleList.Add(new CreepSample(c.UnloadedSampleList[i], this));
            }
            UseCommonSamples = c.UseCommonSamples;
        }

        /// <summary>
        /// Exact match on name, target age, common flag and both sample counts. Creep.SetNewAges
        /// uses it to keep ages whose definition is unchanged, so changing any of these replaces
        /// the age and its data.
        /// </summary>
        public bool IsADef(CreepAgeDef def)
        {
            if (!nameString.Equals(def.Name)) { return false; }
            if (TargetAge != def.TargetAge) { return false; }
            if (UseCommonSamples != def.UseCommonUnloaded) { return false; }
            if (LoadedSampleList.Count() != def.LoadedSampleCount) { return false; }
            if (UnloadedSampleList.Count() != def.UnloadedSampleCount) { return false; }
            return true;
        }

        /// <summary>
        /// Events go only upward; the Creep relays them to the siblings. The sender check stops an
        /// event the Creep sent down from going back up.
        /// </summary>
        public void HandleCMMEvent(CMMEvent e, ICMMEventHandler source)
        {
            if (source != TheCreep)
            {
                TheCreep.HandleCMMEvent(e, this);
            }
        }

        /// <summary>
        /// The null source lets the event reach the Creep, which clears IsPreparedForAdapt and
        /// raises CreepChanged.
        /// </summary>
        public void ImportDataChanged()
        {
            HandleCMMEvent(new CMMEvent(CMMEvent.EventType.CImportChanged), null);
        }

        /// <summary>
        /// Every check runs and adds a message prefixed with Name, so one call reports all
        /// problems. Storage and testing temperatures each need at least two used values unless
        /// their average is used. Enabled offset points must satisfy TSOffset1 before TSOffset2
        /// before the first storage point, the order PrepareForAdapt relies on.
        /// </summary>
        public bool CanAdapt(List<string> errorlist)
        {
            bool res = true;
            if (!UseAveStorageTemp && StorageTemp.UsedList.Count <= 1)
            {
                errorlist.Add(Name + ": " + MiscNoSer.Xlator.XI("c4f4873e-29a9-4421-ac31-072d842a993f","För få värden för temperatur under gjutning och lagring"));
                res = false;
            }
            if (!UseAveStorageTemp && TSOffset2.UsedTime && StorageTemp.UsedList.Count > 0 && TSOffset2.RealTime >= StorageTemp.UsedList[0].RealTime)
            {
                errorlist.Add(Name + ": " + MiscNoSer.Xlator.XI("ec02f307-a0d4-4fe5-83ba-8df89eb19b65","Andra extra tidpunkten ligger inte före första tidpunkten i listan för temperatur under gjutning och lagring"));
                res = false;
            }
            if (!UseAveStorageTemp && TSOffset1.UsedTime && StorageTemp.UsedList.Count > 0 && TSOffset1.RealTime >= StorageTemp.UsedList[0].RealTime)
            {
                errorlist.Add(Name + ": " + MiscNoSer.Xlator.XI("5de98af9-595f-448c-b31e-cb4c1eb246f5","Första extra tidpunkten ligger inte före första tidpunkten i listan för temperatur under gjutning och lagring"));
                res = false;
            }
            if (!UseAveStorageTemp && TSOffset2.UsedTime && TSOffset2.RealTime <= TSOffset1.RealTime)
            {
                errorlist.Add(Name + ": " + MiscNoSer.Xlator.XI("ed0cae3d-213a-4fea-b306-6fb32e77d42e","Andra extra tidpunkten ligger inte efter första extra tidpunkten för temperatur under gjutning och lagring"));
                res = false;
            }
            if (!UseAveTestingTemp && TestingTemp.UsedList.Count <= 1)
            {
                errorlist.Add(Name + ": " + MiscNoSer.Xlator.XI("1c545065-f52e-4fec-bf73-2d849c0d9043","För få värden för temperatur under mätning"));
                res = false;
            }
            LoadedSampleList.ForEach((x) => { if ( ! x.CanAdapt(errorlist)) { res = false; } });
            // Unloaded samples are checked only when UseCommonSamples is set.
            if (UseCommonSamples) { UnloadedSampleList.ForEach((x) => { if (!x.CanAdapt(errorlist)) { res = false; } }); }
            return res;
        }

        public void PrepareForAdapt()
        {
            // Averaging gives a function with a single change of AveStorageTemp at CastingTime.
            if (UseAveStorageTemp)
            {
                StorageTempFunc = new LinearFuncOfDateTime(true);
                StorageTempFunc.AddChange(CastingTime, AveStorageTemp);
            }
            else
            {
                StorageTempFunc = StorageTemp.GetUsedAsFuncOfDateTime();
                // An offset is added only if it is earlier than the current first point. TSOffset2
                // is tried first, then TSOffset1 is compared with whatever is first after that,
                // matching the order CanAdapt enforces.
                if (TSOffset2.UsedTime && (TSOffset2.RealTime < StorageTempFunc.Data[0].X))
                {
                    StorageTempFunc.AddChange(TSOffset2.RealTime, TSOffset2.ResultValue);
                }
                if (TSOffset1.UsedTime && (TSOffset1.RealTime < StorageTempFunc.Data[0].X))
                {
                    StorageTempFunc.AddChange(TSOffset1.RealTime, TSOffset1.ResultValue);
                }
            }
            LoadedSampleList.ForEach((x) => { x.PrepareForAdapt(); });
        }

        /// <summary>
        /// Sums Dte over the storage temperature history from CastingTime to until, each step using
        /// the mean of its start and end temperatures and divided by 24.0. Dte0 / 24.0 is added
        /// once as a starting value. With UseAveStorageTemp the whole span is one step at
        /// AveStorageTemp.
        /// </summary>
        public double GetTe(DateTime until)
        {
            MatParam mp = TheCreep.AMix.AMatFcc.AdMat.GetMatParam();
            if (UseAveStorageTemp)
            {
                return (mp.Dte(AveStorageTemp, (until - CastingTime).TotalHours) + mp.Dte0) / 24.0; // OBS: Dte0 is ADDED not replacing
            }
            // From here on StorageTempFunc built by PrepareForAdapt is used.
            double te = mp.Dte0 / 24.0;
            int ix = 0;
            // Finds the first point after CastingTime and adds the segment from casting to it,
            // starting from the function's value at CastingTime. For example, value 20 at casting
            // and 30 at casting plus 10 h adds Dte(25, 10) / 24.
            for (; ix < StorageTempFunc.Data.Count; ix++)
            {
                if (StorageTempFunc.Data[ix].X <= CastingTime)
                {
                    continue;
                }
                te += mp.Dte((StorageTempFunc[CastingTime] + StorageTempFunc.Data[ix].Y) / 2.0, (StorageTempFunc.Data[ix].X - CastingTime).TotalHours) / 24.0;
                break;
            }
            // Steps past the point just used; each later point before until adds a segment from
            // the previous point.
            ix++;
            for (; ix < StorageTempFunc.Data.Count; ix++)
            {
                if (StorageTempFunc.Data[ix].X >= until)
                {
                    break;
                }
                te += mp.Dte((StorageTempFunc.Data[ix].Y + StorageTempFunc.Data[ix - 1].Y) / 2.0, (StorageTempFunc.Data[ix].X - StorageTempFunc.Data[ix - 1].X).TotalHours) / 24.0;
            }
            // The last segment runs from the last point before until to until itself. Continuing
            // the example with until at casting plus 20 h and the next point beyond it, this adds
            // Dte((value at until + 30) / 2, 10) / 24.
            te += mp.Dte((StorageTempFunc[until] + StorageTempFunc.Data[ix - 1].Y) / 2.0, (until - StorageTempFunc.Data[ix - 1].X).TotalHours) / 24.0;
            return te;
        }
    }
}
