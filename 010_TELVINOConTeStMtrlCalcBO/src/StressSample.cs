/*
 * Models one stress test specimen with timed temperature and force readings, a casting time and an
 * optional manually entered failure force. PrepareForAdapt turns the readings into temperature and
 * stress curves over hours since casting. It then builds an equivalent age up to failure from the
 * owning StressEtc's material parameters and derives Fct28d from the failure stress. CanPrepare
 * checks the inputs that preparation relies on. Change events clear the prepared curves and are
 * passed on to the owning StressEtc. IsPrepared reports whether the curves exist.
 */
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Serialization;
using System;
using System.Collections.Generic;


namespace TELVINO.ConTeSt.MtrlCalcBO
{
    [CanonicalTarget("81EC52A0-2DE3-42FA-A9A6-3D9D7B100566", Scope.Public)]
    public class StressSample: ICMMEventHandler
    {
        public DateTime CastingTime { get; set; }
        public FuncOfDoubleValueRow Temperature { get; private set; }
        public DoubleValueRow TSOffset1 { get; private set; }
        public DoubleValueRow TSOffset2 { get; private set; }
            
        public double FailureForceManual { get; set; }
        public DateTime FailureForceManualTime { get; set; }
        public bool UseFailureForceManual { get; set; }

        public double Fct28d { get; private set; }

        public FuncOfDoubleValueRowMap Force { get; private set; }
        public double CrossSectionArea { get; set; }
        public LinearFuncOfDouble ResTemp { get; private set; }
        public LinearFuncOfDouble ResStress { get; private set; }
        /// <summary>
        /// This is the owner that supplies material and reference-strength parameters through
        /// AMix.AMatFcc. It also receives every event handled here, unless the event came from it.
        /// </summary>
        StressEtc AStress;

        /// <summary>
        /// Sets only the two temperature offset rows, each to one 20.0 reading with UsedTime off.
        /// </summary>
        protected StressSample(CanonicalTargetAttribute ct)
        {
            TSOffset1 = new DoubleValueRow(1);
            TSOffset1.RawValues[0] = 20.0;
            // Recalculated after writing the raw value so the row's derived values match it.
            TSOffset1.RecalcValues();
            TSOffset1.UsedTime = false;

            TSOffset2 = new DoubleValueRow(1);
            TSOffset2.RawValues[0] = 20.0;
            TSOffset2.RecalcValues();
            TSOffset2.UsedTime = false;
        }

        public StressSample(StressEtc s)
        {
            AStress = s;
            CastingTime = DateTime.Now;
            Temperature = new FuncOfDoubleValueRow();
            Force = new FuncOfDoubleValueRowMap();
            CrossSectionArea = 0.0225;

            FailureForceManual = 50.0;
            FailureForceManualTime = DateTime.Now;
            UseFailureForceManual = false;

            TSOffset1 = new DoubleValueRow(1);
            TSOffset1.RawValues[0] = 20.0;
            TSOffset1.RecalcValues();
            TSOffset1.UsedTime = false;

            TSOffset2 = new DoubleValueRow(1);
            TSOffset2.RawValues[0] = 20.0;
            TSOffset2.RecalcValues();
            TSOffset2.UsedTime = false;
        }

        public StressSample(StressSample s, StressEtc str)
        {
            AStress = str;
            CastingTime = s.CastingTime;
            Temperature = new FuncOfDoubleValueRow(s.Temperature);
            Force = new FuncOfDoubleValueRowMap(s.Force);
            CrossSectionArea = s.CrossSectionArea;

            FailureForceManual = s.FailureForceManual;
            FailureForceManualTime = s.FailureForceManualTime;
            UseFailureForceManual = s.UseFailureForceManual;

            // Prepared curves are copied as well, so the copy keeps the source's prepared state
            // and Fct28d.
            ResTemp = (s.ResTemp == null) ? null : (new LinearFuncOfDouble(s.ResTemp,null));
            ResStress = (s.ResStress == null) ? null : (new LinearFuncOfDouble(s.ResStress,null));
            Fct28d = s.Fct28d;

            TSOffset1 = new DoubleValueRow(s.TSOffset1);
            TSOffset2 = new DoubleValueRow(s.TSOffset2);
        }

        public void ImportDataChanged()
        {
            HandleCMMEvent(new CMMEvent(CMMEvent.EventType.SImportChanged), null); 
        }

        public void PreparedStatusChanged()
        {
            HandleCMMEvent(new CMMEvent(CMMEvent.EventType.SPreparedStatusChanged), null); 
        }

        /// <summary>
        /// Only material-strength changes and import changes clear preparations. For an import
        /// change, InvalidatePreparations first forwards a prepared-status event with no source,
        /// and then the import event itself is forwarded. The source check stops the owner's events
        /// from being echoed back to it.
        /// </summary>
        public void HandleCMMEvent(CMMEvent e, ICMMEventHandler source)
        {
            switch (e.Type)
            {
                case CMMEvent.EventType.MatFccChanged:
                case CMMEvent.EventType.SImportChanged:
                    InvalidatePreparations();
                    break;
            }

            if (source != AStress)
                AStress.HandleCMMEvent(e, this);
        }

        public void InvalidatePreparations()
        {
            ResTemp = null;
            ResStress = null;
            PreparedStatusChanged(); 
        }

        /// <summary>
        /// ResTemp and ResStress are set and cleared together, so testing one is enough.
        /// </summary>
        public bool IsPrepared
        {
            get
            {
                return ResTemp != null;
            }
        }

        /// <summary>
        /// Expects CanPrepare to have passed, since it indexes the first and last points of the
        /// curves directly.
        /// </summary>
        public void PrepareForAdapt()
        {
            ResTemp = new LinearFuncOfDouble(true);
            ResStress = new LinearFuncOfDouble(true);

            LinearFuncOfDateTime talm = Temperature.GetUsedAsFuncOfDateTime();

            // An offset reading is added only if it is earlier than the current first temperature
            // point. TSOffset2 is tested first, so the TSOffset1 test compares against whatever
            // point is first after that.
            if (TSOffset2.UsedTime && TSOffset2.RealTime < talm.Data[0].X)
                talm.AddChange(TSOffset2.RealTime, TSOffset2.ResultValue);

            if (TSOffset1.UsedTime && TSOffset1.RealTime < talm.Data[0].X)
                talm.AddChange(TSOffset1.RealTime, TSOffset1.ResultValue);

            // The curve starts at hour 0 with the temperature evaluated at casting time. Only
            // readings after casting are appended, as hours since casting.
            ResTemp.Append(0.0, talm[CastingTime]);

            talm.Data.ForEach(r => { if (CastingTime < r.X) ResTemp.Append((r.X - CastingTime).TotalHours, r.Y); });

            // Stress is the negated force divided by area and by 1000. For example, a force of -45
            // on 0.0225 gives 2.0.
            ResStress.Append(0.0, (-Force[CastingTime] / CrossSectionArea) / 1000.0);
            Force.UsedList.ForEach(r => { if (CastingTime < r.RealTime) ResStress.Append((r.RealTime - CastingTime).TotalHours, ((-r.ResultValue) / CrossSectionArea) / 1000.0); });

            double sbru, tbru;
            // The manual failure force is divided without negation, unlike the logged readings.
            // Without a manual value, the last stress point gives both the failure stress and the
            // failure time.
            if (UseFailureForceManual)
            {
                sbru = (FailureForceManual / CrossSectionArea) / 1000.0;
                tbru = (FailureForceManualTime - CastingTime).TotalHours;
            }
            else
            {
                sbru = ResStress.Data[ResStress.Data.Count - 1].Y;
                tbru = ResStress.Data[ResStress.Data.Count - 1].X;
            }

            bool donEt = false;
            MatParam matParam = AStress.AMix.AMatFcc.AdMat.GetMatParam();

            // Equivalent age starts at Dte0. Each temperature interval before failure adds
            // Dte(mean temperature, length), and the interval that contains failure is cut off at
            // tbru. For example, with points (0 h, 20) and (10 h, 30) and tbru=5, it adds
            // Dte(22.5, 5) if the curve interpolates linearly.
            double tEq = matParam.Dte0;

            for (int i = 0; i < ResTemp.Data.Count - 1 && !donEt; i++)

            {
                if (ResTemp.Data[i + 1].X < tbru)
                {
                    double dt = ResTemp.Data[i + 1].X - ResTemp.Data[i].X;
                    double tmid = (ResTemp.Data[i + 1].Y + ResTemp.Data[i].Y) / 2.0;
                    tEq += matParam.Dte(tmid, dt);
                }
                else
                {
                    double dt = tbru - ResTemp.Data[i].X;
                    double tmid = (ResTemp[tbru] + ResTemp.Data[i].Y) / 2.0;
                    tEq += matParam.Dte(tmid, dt);
                    donEt = true;
                }
            }

            // If failure comes after the last temperature point, the last temperature is held over
            // the remaining hours.
            if (!donEt)
            {
                double dt = tbru - ResTemp.Data[ResTemp.Data.Count - 1].X;
                double tmid = ResTemp.Data[ResTemp.Data.Count - 1].Y;
                tEq += matParam.Dte(tmid, dt);
            }

            FccParam refFccParam = AStress.AMix.AMatFcc.AdRefFcc.GetRefFccParam();
            // Scales the failure stress by the 2/3 power of the strength ratio at equivalent age.
            // A ratio of 0.5 gives a divisor of about 0.63, so a failure stress of 2.0 becomes
            // about 3.17.
            Fct28d = sbru / Math.Pow(refFccParam.FccRef(tEq) / refFccParam.Fcc28d, 2.0 / 3.0);
            PreparedStatusChanged();
        }

        /// <summary>
        /// Collects every problem into errorlist instead of stopping at the first one, and returns
        /// false if any was found. Both force and temperature need at least two readings.
        /// </summary>
        public bool CanPrepare(List<string> errorlist)
        {
            bool v = true;

            if (!AStress.AMix.AMatFcc.AdMat.Valid(errorlist)) v = false;
            if (!AStress.AMix.AMatFcc.AdRefFcc.Valid(errorlist)) v = false;

            if (Force.UsedList.Count <= 1)
            {
                errorlist.Add(Xlator.XI("63ac38f2-d337-4fa7-963c-e49257ded9ff", "För få värden för kraft"));
                v = false;
            }
            if (Temperature.UsedList.Count <= 1)
            {
                errorlist.Add(Xlator.XI("7f6d64b4-155e-4ffb-8868-661ec77c4f18", "För få värden för temperatur"));
                v = false;
            }

            // These checks index UsedList[0] only when the temperature list has at least one
            // reading.
            if (TSOffset2.UsedTime && Temperature.UsedList.Count > 0 && TSOffset2.RealTime >= Temperature.UsedList[0].RealTime)
            {
                errorlist.Add(Xlator.XI("ba367bcc-5f50-48bc-91b2-08879498d3da", "Andra extra tidpunkten ligger inte före första tidpunkten i listan för temperatur"));
                v = false;
            }

            if (TSOffset1.UsedTime && Temperature.UsedList.Count > 0 && TSOffset1.RealTime >= Temperature.UsedList[0].RealTime)
            {
                errorlist.Add(Xlator.XI("0ddeb44e-74b4-4c59-a4fd-752a3c6ce6f3", "Första extra tidpunkten ligger inte före första tidpunkten i listan för temperatur"));
                v = false;
            }

            // Both offsets must come before the first temperature reading, and the second offset
            // must come after the first.
            if (TSOffset2.UsedTime && TSOffset1.UsedTime && TSOffset2.RealTime <= TSOffset1.RealTime)
            {
                errorlist.Add(Xlator.XI("59450c5a-6e20-44eb-9ae7-80eee111dff6", "Andra extra tidpunkten ligger inte efter första extra tidpunkten för temperatur"));
                v = false;
            }

            // A manual failure time before the first temperature reading is rejected.
            if (UseFailureForceManual && Temperature.UsedList.Count > 0 && FailureForceManualTime < Temperature.UsedList[0].RealTime)
            {
                errorlist.Add(Xlator.XI("3df38e08-b6f1-42b2-abeb-9d6c10bbd1cb", "Tidpunkten för brott ogiltig"));
                v = false;
            }

            return v;
        }

    }
}
