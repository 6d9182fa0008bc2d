/*
 * Fits five parameters, TimeS1, EthaSH, EpsSU, AlfaH and AlfaC, with TimeS0 held fixed, to the
 * prepared samples in FM's AutogenDefSamples and AutogenDefTempSamples lists. Search copies each
 * sample's points up to a stop value into UsedPointSeq, with matching entries in Usedte0 and
 * UsedWeight. It then writes the lock flags and locked values into AParams and runs
 * NLOptAutoSearch on the nested Problem. SelIndex picks the result that GetFreeMovementParam and
 * GetRes expose. MatFccChanged and FMImportChanged events and InvalidateRes reset the fit, and
 * every event is forwarded to FM unless FM sent it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using static TELVINO.ConTeSt.MtrlCalcBO.Notifies;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.MiscNum.Opt;


namespace TELVINO.ConTeSt.MtrlCalcBO
{
    [CanonicalTarget("2DCFB675-81AC-485F-BCA9-0257397D9065", Scope.DistributedObject)]
    public class AdaptFreeMovement : ICMMEventHandler, IPostRealize
    {
        [CanonicalExclude]
        public NotifyNoArgs NotifyInvalidated { get; set; }

        public FreeMovement FM { get; private set; }

        public NLOptAutoSearch SearchRes { get; private set; }

        public int SelIndex { get; set; }

        /// <summary>
        /// Parallel lists: entry i of UsedPointSeq, Usedte0 and UsedWeight belongs to the same
        /// sample, in the order that Search added them.
        /// </summary>
        public List<List<Point3DofD>> UsedPointSeq { get; private set; }
        public List<Double> Usedte0 { get; private set; }
        public List<Double> UsedWeight { get; private set; }


        /// <summary>
        /// Fixed first argument of every FreeMovementParam built here; it is not one of the
        /// searched parameters.
        /// </summary>
        public double TimeS0 { get; set; }
        public double WeightAutogen { get; set; }
        public double WeightAutogenTemp { get; set; }
        /// <summary>
        /// Upper X limit for points taken from AutogenDefSamples; StopAutogenTemp does the same for
        /// AutogenDefTempSamples.
        /// </summary>
        public double StopAutogen { get; set; }
        public double StopAutogenTemp { get; set; }

        public NLOptAutoSearchParams AParams { get; private set; }
        /// <summary>
        /// When true, one alfa value held in x[3] serves as both AlfaH and AlfaC, and the fifth
        /// parameter is locked during Search.
        /// </summary>
        public bool AlfaHCEqual { get; set; }
        /// <summary>
        /// Each Lock flag, with its matching Locked value, is copied into AParams by Search at
        /// indexes 0 to 4, in the order TimeS1, EthaSH, EpsSU, AlfaH, AlfaC.
        /// </summary>
        public bool LockTimeS1 { get; set; }
        public double TimeS1Locked { get; set; }
        public bool LockEthaSH { get; set; }
        public double EthaSHLocked { get; set; }
        public bool LockEpsSU { get; set; }
        public double EpsSULocked { get; set; }
        public bool LockAlfaH { get; set; }
        public double AlfaHLocked { get; set; }
        public bool LockAlfaC { get; set; }
        public double AlfaCLocked { get; set; }

        /// <summary>
        /// Leaves every property unset; AParams must be assigned before PostRealizeAction reads it.
        /// </summary>
        protected AdaptFreeMovement(CanonicalTargetAttribute ct)
        {
            TELVINOReleaseCheck.Control();
        }
        /// <summary>
        /// Replaces non-positive values with the same defaults that the public constructor sets.
        /// </summary>
        public void PostRealizeAction()
        {
            if (AParams.MaxSearchError <= 0.0)
                AParams.MaxSearchError = 1.0;
            if (StopAutogen <= 0.0)
                StopAutogen = 1000;
            if (StopAutogenTemp <= 0.0)
                StopAutogenTemp = 1000;
        }

        public AdaptFreeMovement(FreeMovement fm)
        {
            TELVINOReleaseCheck.Control();
            TimeS0 = 4;
            FM = fm;
            UsedPointSeq = new List<List<Point3DofD>>();
            Usedte0 = new List<double>();
            UsedWeight = new List<double>();

            // Det ej låsta bör startas med värden nära förväntat slutvärde och med mindre startvärden än i övrigt. Detta
            // för att undvika höga värden (10 gånger förväntat slutvärde) och för att starta nära slutvardet. Det är bättre
            // starta för lågt. Ett högt värde skulle ge mycket plana funktioner (vertikalt) och därmed lång sökningstid.

            SelIndex = -1;
            SearchRes = null;
            // Five entries, one for each Problem dimension, in the order TimeS1, EthaSH, EpsSU,
            // AlfaH, AlfaC that the lock mapping in Search uses.
            var fixinitval = new double[5] { 1.0, 0.1, -200, 0.1, 0.1 };
            var fixinitstep = new double[5] { 5.0, 3.0, -1, 30, 30 };
            var fixinititer = new int[5] { 5, 5, 5, 5, 5 };
            AParams = new NLOptAutoSearchParams(fixinitval, fixinitstep, fixinititer, 1.0);
            AlfaHCEqual = true;
            TimeS1Locked = 4;
            EthaSHLocked = 0.1;
            EpsSULocked = -100;
            AlfaHLocked = 9;
            AlfaCLocked = 9;
            LockTimeS1 = false;
            LockEthaSH = false;
            LockEpsSU = false;
            LockAlfaH = false;
            LockAlfaC = false;
            WeightAutogen = 1.0;
            WeightAutogenTemp = 1.0;
            StopAutogen = 1000;
            StopAutogenTemp = 1000;
        }

        /// <summary>
        /// Samples, weights, search result and AParams are duplicated, so the two instances evolve
        /// separately; NotifyInvalidated is not copied and starts as null.
        /// </summary>
        public AdaptFreeMovement(FreeMovement fm, AdaptFreeMovement a)
        {
            FM = fm;
            TimeS0 = a.TimeS0;
            UsedPointSeq = new List<List<Point3DofD>>();
            a.UsedPointSeq.ForEach(s =>
            {
                List<Point3DofD> l = new List<Point3DofD>();
                s.ForEach(x => l.Add(new Point3DofD(x)));
                UsedPointSeq.Add(l);
            }
                );

            Usedte0 = new List<double>();
            a.Usedte0.ForEach(te => Usedte0.Add(te));

            UsedWeight = new List<double>();
            a.UsedWeight.ForEach(te => UsedWeight.Add(te));
            SelIndex = a.SelIndex;

            SearchRes = a.SearchRes == null ? null : new NLOptAutoSearch(a.SearchRes);

            // Sökparametrarna är stabila under sökinställningar och kan därmed ligga länkat. Men vi kopierar dock.

            AParams = new NLOptAutoSearchParams(a.AParams);
            AlfaHCEqual = a.AlfaHCEqual;
            TimeS1Locked = a.TimeS1Locked;
            EthaSHLocked = a.EthaSHLocked;
            EpsSULocked = a.EpsSULocked;
            AlfaHLocked = a.AlfaHLocked;
            AlfaCLocked = a.AlfaCLocked;

            LockTimeS1 = a.LockTimeS1;
            LockEthaSH = a.LockEthaSH;
            LockEpsSU = a.LockEpsSU;
            LockAlfaH = a.LockAlfaH;
            LockAlfaC = a.LockAlfaC;
            WeightAutogen = a.WeightAutogen;
            WeightAutogenTemp = a.WeightAutogenTemp;
            StopAutogen = a.StopAutogen;
            StopAutogenTemp = a.StopAutogenTemp;
        }

        /// <summary>
        /// Either of the two data-source events clears both the result and the collected samples.
        /// Every event is then forwarded to FM unless FM is the source, which keeps events that
        /// come from FM from bouncing back.
        /// </summary>
        public void HandleCMMEvent(CMMEvent e, ICMMEventHandler source)
        {
            switch (e.Type)
            {
                case CMMEvent.EventType.MatFccChanged:
                case CMMEvent.EventType.FMImportChanged:
                    SearchRes = null;
                    SelIndex = -1;
                    UsedPointSeq.Clear();
                    Usedte0.Clear();
                    UsedWeight.Clear();


                    if (NotifyInvalidated != null)
                        NotifyInvalidated();

                    Changed();
                    break;
            }
            if (source != FM)
                FM.HandleCMMEvent(e, this);
        }


        /// <summary>
        /// Drops the result but keeps the collected samples, unlike the event reset.
        /// </summary>
        public void InvalidateRes()
        {
            SearchRes = null;
            SelIndex = -1;
            if (NotifyInvalidated != null)
                NotifyInvalidated();
            Changed();
        }

        /// <summary>
        /// Sends FMAdaptChanged with a null source; the switch in HandleCMMEvent does not handle
        /// that type, so the event only reaches FM.
        /// </summary>
        public void Changed()
        {
            HandleCMMEvent(new CMMEvent(CMMEvent.EventType.FMAdaptChanged), null);
        }

        public bool SearchNeeded()
        {
            return SearchRes == null;
        }

        /// <summary>
        /// Adds a message to errlist and returns false when FM is not prepared for adaptation;
        /// otherwise it leaves errlist untouched.
        /// </summary>
        public bool CanSearch(List<string> errlist)
        {
            bool retval = true;
            if (!FM.IsPreparedForAdapt)
            {
                errlist.Add(Xlator.XI("1ef300d6-7c34-46fe-a6d1-b6ae3426d5ba", "Frirörelsedata inte förberedd"));
                retval = false;
            }
            return retval;
        }

        public void Search(BackgroundWorker worker, DoWorkEventArgs workargs)
        {
            // Vi hämtar här för säkerhetsskull. Om aktuell frirörelse förändras så kan flera olika workers pågå samtidigt.
            UsedPointSeq.Clear();
            Usedte0.Clear();
            UsedWeight.Clear();

            // Keeps only points with X up to StopAutogen; with the default of 1000, a point at X =
            // 1200 is left out. A sample whose points all exceed the limit still adds an empty
            // list, so the three lists stay aligned.
            FM.AutogenDefSamples.ForEach(s =>
                {
                    Usedte0.Add(s.Age0);
                    List<Point3DofD> l = new List<Point3DofD>();
                    s.PreparedList.ForEach(p =>
                        {
                            if (p.X <= StopAutogen)
                                l.Add(new Point3DofD(p));
                        });
                    UsedPointSeq.Add(l);
                    UsedWeight.Add(WeightAutogen);
                });

            // Same collection for the temperature samples, which use their own limit and weight;
            // their entries follow after all the AutogenDefSamples entries.
            FM.AutogenDefTempSamples.ForEach(s =>
                {
                    Usedte0.Add(s.Age0);
                    List<Point3DofD> l = new List<Point3DofD>();
                    s.PreparedList.ForEach(p =>
                        {
                            if (p.X <= StopAutogenTemp)
                                l.Add(new Point3DofD(p));
                        });
                    UsedPointSeq.Add(l);
                    UsedWeight.Add(WeightAutogenTemp);
                });


            // Index 4 is locked either explicitly or when AlfaHCEqual is set, because Problem then
            // takes AlfaC from x[3] and ignores x[4].
            AParams.IsLocked[0] = LockTimeS1;
            AParams.IsLocked[1] = LockEthaSH;
            AParams.IsLocked[2] = LockEpsSU;
            AParams.IsLocked[3] = LockAlfaH;
            AParams.IsLocked[4] = AlfaHCEqual || LockAlfaC;

            // Locked values are written for all five indexes whatever the flags are.
            AParams.LockedValueX[0] = TimeS1Locked;
            AParams.LockedValueX[1] = EthaSHLocked;
            AParams.LockedValueX[2] = EpsSULocked;
            AParams.LockedValueX[3] = AlfaHLocked;
            AParams.LockedValueX[4] = AlfaCLocked;

            // One step per parameter, in the same order as fixinitval.
            var fixdelstep = new double[5] { 0.01, 0.001, 0.1, 0.001, 0.001 };
            NLOptCtrlParams ctrlp = new NLOptCtrlParams(AParams.MaxSearchError);
            SearchRes = new NLOptAutoSearch(new Problem(TimeS0, AlfaHCEqual, UsedPointSeq, Usedte0, UsedWeight), AParams, fixdelstep, ctrlp, worker, workargs);
            // A missing or empty result also counts as failure, so SelIndex is set to 0 only when
            // SearchRes holds at least one entry.
            if (workargs.Cancel || worker.CancellationPending || SearchRes == null || SearchRes != null && SearchRes.Count == 0)
            {
                SearchRes = null;
                SelIndex = -1;
                return;
            }

            SelIndex = 0;
        }

        public bool Valid(List<string> errlist)
        {
            if (SelIndex < 0 && errlist != null)
                errlist.Add(Xlator.XI("6fdd05fe-8527-465f-bafc-d47396b53df0", "Beräkning av frirörelse ej utförd."));
            return SelIndex >= 0;
        }

        /// <summary>
        /// The choice between the two branches follows AlfaHCEqual as it is now; changing that flag
        /// does not clear SearchRes. With the flag set, X[3] is passed for both alfa arguments, as
        /// in Problem.SetX. Returns null when no result is selected.
        /// </summary>
        public FreeMovementParam GetFreeMovementParam()
        {
            if (SelIndex >= 0)
            {
                if (AlfaHCEqual)
                    return new FreeMovementParam(TimeS0, SearchRes[SelIndex].X[0], SearchRes[SelIndex].X[1], SearchRes[SelIndex].X[2], SearchRes[SelIndex].X[3], SearchRes[SelIndex].X[3]);
                else
                    return new FreeMovementParam(TimeS0, SearchRes[SelIndex].X[0], SearchRes[SelIndex].X[1], SearchRes[SelIndex].X[2], SearchRes[SelIndex].X[3], SearchRes[SelIndex].X[4]);
            }
            return null;
        }

        /// <summary>
        /// Adds status lines for the mechanism type in use; for any UsedMech value other than the
        /// two handled here, nothing is added.
        /// </summary>
        public void GetRes(List<string> ls)
        {
            switch (FM.AMix.AMechStructure.UsedMech)
            {
                case ConcreteMixStruct.UsedType.UTCalc:
                    {
                        if (SelIndex < 0)
                            ls.Add(Xlator.XI("d5310437-81d9-4daa-862d-8e2fb9684737", "Frirörelse: ej giltig"));
                        else
                        {
                            ls.Add(Xlator.XI("440463b0-91d4-43ea-b5b3-a31c31107d89", "Frirörelse: beräknad"));
                            this.GetFreeMovementParam().GetStrings(ls);
                        }
                    }
                    break;
                case ConcreteMixStruct.UsedType.UTNotUsed:
                    ls.Add(Xlator.XI("33178514-8e79-4d0c-a823-e481845c24d3", "Frirörelse: ej använd"));
                    break;
            }
        }

        /// <summary>
        /// Weighted least-squares objective over all samples: SetX must run first so that Error and
        /// GradError evaluate the trial parameters held in Fmp.
        /// </summary>
        private class Problem : INLOptProbCloneable
        {
            private FreeMovementParam Fmp;
            private double TimeS0;
            private bool AlfaSame;
            private int Cnr;
            private List<List<Point3DofD>> UsedPointSeq;
            private List<Double> Usedte0;

            public int Dim { get; private set; }
            public List<Double> UsedWeight { get; private set; }


            /// <summary>
            /// Copies all the lists, so a later Clear by Search on the owner's lists does not alter
            /// a Problem already handed to the optimiser.
            /// </summary>
            public Problem(double ts0, bool alfasame, List<List<Point3DofD>> ups, List<double> ute, List<double> uw)
            {
                TimeS0 = ts0;
                AlfaSame = alfasame;
                UsedPointSeq = new List<List<Point3DofD>>();
                ups.ForEach(s =>
                {
                    List<Point3DofD> l = new List<Point3DofD>();
                    s.ForEach(x => l.Add(new Point3DofD(x)));
                    UsedPointSeq.Add(l);
                }
                    );

                Usedte0 = new List<double>();
                ute.ForEach(te => Usedte0.Add(te));

                UsedWeight = new List<double>();
                uw.ForEach(te => UsedWeight.Add(te));
                Dim = 5;
                Cnr = 0;
            }

            /// <summary>
            /// Clone constructor; each clone gets its own copies of the points, te0 values and
            /// weights, tagged with cnr.
            /// </summary>
            public Problem(Problem p, int cnr)
            {
                TimeS0 = p.TimeS0;
                AlfaSame = p.AlfaSame;
                UsedPointSeq = new List<List<Point3DofD>>();
                p.UsedPointSeq.ForEach(s =>
                {
                    List<Point3DofD> l = new List<Point3DofD>();
                    s.ForEach(x => l.Add(new Point3DofD(x)));
                    UsedPointSeq.Add(l);
                }
                    );

                Usedte0 = new List<double>();
                p.Usedte0.ForEach(te => Usedte0.Add(te));

                UsedWeight = new List<double>();
                p.UsedWeight.ForEach(te => UsedWeight.Add(te));
                Dim = p.Dim;
                Cnr = cnr;
            }

            public INLOptProbCloneable GetClone(int cnr = 0)
            {
                return new Problem(this, cnr);
            }

            /// <summary>
            /// With AlfaSame set, x[3] fills both alfa arguments and x[4] is not read.
            /// </summary>
            public void SetX(Double[] x)
            {
                if (AlfaSame)
                    Fmp = new FreeMovementParam(TimeS0, x[0], x[1], x[2], x[3], x[3]);
                else
                    Fmp = new FreeMovementParam(TimeS0, x[0], x[1], x[2], x[3], x[4]);
            }

            /// <summary>
            /// Weighted sum of squared residuals over every point of every sample, using that
            /// sample's te0 and weight. For example, weight 1.0 with residuals 2 and −1 in one
            /// sample, plus weight 0.5 with residual 2 in another, gives 4 + 1 + 0.5·4 = 7.
            /// </summary>
            public double Error
            {
                get
                {
                    double err = 0.0;

                    // Vi summerar avvikelsen för alla serier tillsammans i varje familj. Varje familj är en
                    // sekvens av summor av väktat kvadratic fel för varje serie i familjen.

                    for (int ifam = 0; ifam < UsedPointSeq.Count; ifam++)
                    {
                        foreach (var p in UsedPointSeq[ifam])
                        {
                            err += UsedWeight[ifam] * Math.Pow(p.Y1 - Fmp.EpsRel(p, Usedte0[ifam]), 2.0);

                        }
                    }
                    return err;
                }
            }

            /// <summary>
            /// Total number of points across all samples; the weights do not affect it.
            /// </summary>
            public double ErrorSizefactor
            {
                get
                {
                    double w = 0;
                    for (int ifam = 0; ifam < UsedPointSeq.Count; ifam++)
                        w += UsedPointSeq[ifam].Count;
                    return w;
                }
            }

            /// <summary>
            /// Each component is −2·w·(Y1 − EpsRel)·∂EpsRel/∂x summed over all points. With
            /// AlfaSame, x[3] drives both AlfaH and AlfaC, so by the chain rule both derivatives go
            /// into grad[3] and grad[4] stays 0, matching the locked fifth parameter.
            /// </summary>
            public Double[] GradError
            {
                get
                {
                    Double[] grad = new Double[Dim];
                    for (int i = 0; i < Dim; i++)
                    {
                        grad[i] = 0;
                    }


                    // Vi summerar gradienten för alla serier tillsammans i varje familj. Varje familj är en
                    // sekvens av summor av väktat kvadratic fel för varje serie i familjen.

                    for (int ifam = 0; ifam < UsedPointSeq.Count; ifam++)
                    {
                        foreach (var p in UsedPointSeq[ifam])
                        {
                            grad[0] -= UsedWeight[ifam] * 2 * (p.Y1 - Fmp.EpsRel(p, Usedte0[ifam])) * Fmp.DEpsRelDTimeS1(p, Usedte0[ifam]);

                            grad[1] -= UsedWeight[ifam] * 2 * (p.Y1 - Fmp.EpsRel(p, Usedte0[ifam])) * Fmp.DEpsRelDEthaSH(p, Usedte0[ifam]);

                            grad[2] -= UsedWeight[ifam] * 2 * (p.Y1 - Fmp.EpsRel(p, Usedte0[ifam])) * Fmp.DEpsRelDEpsSU(p, Usedte0[ifam]);

                            grad[3] -= UsedWeight[ifam] * 2 * (p.Y1 - Fmp.EpsRel(p, Usedte0[ifam])) * Fmp.DEpsRelAAlfaH(p, Usedte0[ifam]);

                            if (AlfaSame)
                                grad[3] -= UsedWeight[ifam] * 2 * (p.Y1 - Fmp.EpsRel(p, Usedte0[ifam])) * Fmp.DEpsRelDAlfaC(p, Usedte0[ifam]);
                            else
                                grad[4] -= UsedWeight[ifam] * 2 * (p.Y1 - Fmp.EpsRel(p, Usedte0[ifam])) * Fmp.DEpsRelDAlfaC(p, Usedte0[ifam]);
                        }
                    }
                    return grad;
                }
            }

        }
    }
}
