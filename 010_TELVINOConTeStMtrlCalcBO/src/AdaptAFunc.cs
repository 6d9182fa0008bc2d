/*
 * Fits the two free parameters of an AFuncParam curve to the ages stored on the owning Creep and
 * keeps the result of that fit. Search turns each age into a point (AveAge, A1 or A2) in
 * UsedPoints. It passes these points, with AMin, AMax and the reference Fcc parameters, to the
 * nested Problem and runs NLOptAutoSearch on it. SelIndex then points at the result that
 * GetAFuncParam turns into an AFuncParam. SearchRes, SelIndex and UsedPoints together hold the fit
 * state, which is cleared by CAxxAdaptChanged events, by InvalidateRes and by a cancelled search.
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
    [CanonicalTarget("1943B70B-2081-4881-827E-94673F4A6A1C", Scope.DistributedObject)]
    public class AdaptAFunc : ICMMEventHandler, IPostRealize
    {
        /// <summary>
        /// Selects which value GetA reads from each age when Search builds the points.
        /// </summary>
        [CanonicalTarget("1C4A536B-77BF-4B79-A29D-1755B01825C3", Scope.DistributedObject)]
        public enum UseAValueEnum
        {
            A1 = 0,
            A2 = 1
        }


        /// <summary>
        /// Raised when the fit is reset or changed; null means there is no listener, and each call
        /// checks for it first.
        /// </summary>
        [CanonicalExclude]
        public NotifyNoArgs NotifyInvalidated { get; set; }

        public Creep ACreep { get; private set; }
        public UseAValueEnum UseAValue { get; private set; }

        public double AMin { get; set; }
        public double AMax { get; set; }

        public NLOptAutoSearch SearchRes { get; private set; }

        /// <summary>
        /// Index into SearchRes of the chosen result; -1 means there is no valid result, which
        /// Valid and GetAFuncParam test.
        /// </summary>
        public int SelIndex { get; set; }

        public List<PointDofD> UsedPoints { get; private set; }

        /// <summary>
        /// Builds a function from the points of the last Search and sorts it before returning;
        /// before any Search, UsedPoints is empty.
        /// </summary>
        public LinearFuncOfDouble GetUsedPointsAsFunc()
        {
            LinearFuncOfDouble retval = new LinearFuncOfDouble(true);
            foreach (var p in UsedPoints)
                retval.Append(p.X, p.Y);
            retval.Sort();
            return retval;
        }

        public NLOptAutoSearchParams AParams { get; private set; }


        /// <summary>
        /// Leaves every property unset; AParams must be assigned before PostRealizeAction runs,
        /// because that method reads it.
        /// </summary>
        protected AdaptAFunc(CanonicalTargetAttribute ct)
        {
            TELVINOReleaseCheck.Control();
        }
        /// <summary>
        /// Gives a non-positive MaxSearchError the same 0.01 that the public constructor passes.
        /// </summary>
        public void PostRealizeAction()
        {
            if (AParams.MaxSearchError <= 0.0)
                AParams.MaxSearchError = 0.01;
        }

        public AdaptAFunc(Creep c, UseAValueEnum ua, double amin, double amax)
        {
            TELVINOReleaseCheck.Control();
            ACreep = c;
            AMin = amin;
            AMax = amax;
            UseAValue = ua;
            UsedPoints = new List<PointDofD>();
            SelIndex = -1;
            SearchRes = null;

            // One entry per Problem dimension (Dim = 2): the initial value, step and iteration
            // count for each fitted parameter.
            var fixinitval = new double[2] { 0.01, 0.001 };
            var fixinitstep = new double[2] { 10, 1 };
            var fixinititer = new int[2] { 20, 20 };
            AParams = new NLOptAutoSearchParams(fixinitval, fixinitstep, fixinititer, 0.01);
        }

        /// <summary>
        /// Points, search result and AParams are duplicated, so a later change to either instance
        /// does not reach the other; NotifyInvalidated is not copied and starts as null.
        /// </summary>
        public AdaptAFunc(Creep creep, AdaptAFunc a)
        {
            ACreep = creep;
            AMin = a.AMin;
            AMax = a.AMax;
            UseAValue = a.UseAValue;
            UsedPoints = new List<PointDofD>();
            foreach (var p in a.UsedPoints)
                UsedPoints.Add(new PointDofD(p));
            SelIndex = a.SelIndex;

            SearchRes = a.SearchRes == null ? null : new NLOptAutoSearch(a.SearchRes);

            // Sökparametrarna är stabila under sökinställningar och kan därmed ligga länkat. Men vi kopierar dock.

            AParams = new NLOptAutoSearchParams(a.AParams);
        }

        /// <summary>
        /// Resets the fit only on CAxxAdaptChanged, and passes every event on to ACreep unless
        /// ACreep sent it, so events that come from the creep are not echoed back to it.
        /// </summary>
        public void HandleCMMEvent(CMMEvent e, ICMMEventHandler source)
        {
            if (e.Type == CMMEvent.EventType.CAxxAdaptChanged)
            {
                SearchRes = null;
                SelIndex = -1;
                UsedPoints.Clear();


                if (NotifyInvalidated != null)
                    NotifyInvalidated();

                Changed();
            }
            if (source != ACreep)
                ACreep.HandleCMMEvent(e, this);
        }

        /// <summary>
        /// Drops the result but keeps UsedPoints, unlike the reset done in HandleCMMEvent.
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
        /// Sends CAFuncAdaptChanged with a null source; because that type differs from
        /// CAxxAdaptChanged, the reset branch is not re-entered and the event only goes on to
        /// ACreep.
        /// </summary>
        public void Changed()
        {
            if (NotifyInvalidated != null)
                NotifyInvalidated();
            HandleCMMEvent(new CMMEvent(CMMEvent.EventType.CAFuncAdaptChanged), null);
        }

        public bool SearchNeeded()
        {
            return SearchRes == null;
        }

        public bool CanSearch(List<string> errlist)
        {
            return ACreep.AValues.Valid(errlist);
        }

        private Double GetA(AdaptAVAge age)
        {
            if (UseAValue == UseAValueEnum.A1)
                return age.A1;
            else
                return age.A2;
        }

        /// <summary>
        /// Rebuilds UsedPoints from the creep's age list and builds NLOptAutoSearch from them. If
        /// the worker was cancelled, the result is discarded and SelIndex is set to -1; otherwise
        /// the first result, index 0, is selected.
        /// </summary>
        public void Search(BackgroundWorker worker, DoWorkEventArgs workargs)
        {
            UsedPoints.Clear();
            ACreep.AValues.ListAges.ForEach(age => UsedPoints.Add(new PointDofD(age.AveAge, GetA(age))));

            var fixdelstep = new double[2] { 0.001, 0.001 };
            NLOptCtrlParams ctrlp = new NLOptCtrlParams(AParams.MaxSearchError);
            // Problem receives the UsedPoints list itself, not a copy; clones made through
            // GetClone copy the points instead.
            SearchRes = new NLOptAutoSearch(new Problem(AMin, AMax, ACreep.AMix.AMatFcc.AdRefFcc.GetRefFccParam(), UsedPoints), AParams, fixdelstep, ctrlp, worker, workargs);
            if (workargs.Cancel || worker.CancellationPending)
            {
                SearchRes = null;
                SelIndex = -1;
                return;
            }

            SelIndex = 0;
        }

        /// <summary>
        /// True only once a result is selected; errlist may be null, and then nothing is reported.
        /// </summary>
        public bool Valid(List<string> errlist)
        {
            if (SelIndex < 0 && errlist != null)
                errlist.Add(Xlator.XI("1f1c4d0f-6179-4d4b-93bc-f228c5d52fd8", "Beräkning av E-modul ej utförd."));
            return SelIndex >= 0;
        }

        /// <summary>
        /// Takes X[0] and X[1] of the selected result, plus TimeFresh divided by 24. Problem stores
        /// the same value as TimeS, so the returned curve matches the one that was fitted. Returns
        /// null when no result is selected.
        /// </summary>
        public AFuncParam GetAFuncParam()
        {
            if (SelIndex >= 0)
                return new AFuncParam(AMin, AMax, SearchRes[SelIndex].X[0], SearchRes[SelIndex].X[1], ACreep.AMix.AMatFcc.AdRefFcc.GetRefFccParam().TimeFresh / 24.0);
            return null;
        }

        /// <summary>
        /// Least-squares objective for the optimiser: SetX builds an AFuncParam from a trial x, and
        /// Error and GradError then evaluate it against EmPoints, so SetX must be called before
        /// either of them.
        /// </summary>
        private class Problem : INLOptProbCloneable
        {
            private AFuncParam Emp;
            private double AMin;
            private double AMax;
            private double TimeS;
            private int Cnr;
            private List<PointDofD> EmPoints;

            public int Dim { get; private set; }

            public Problem(double amin, double amax, FccParam fccp, List<PointDofD> emp)
            {
                AMin = amin;
                AMax = amax;
                TimeS = fccp.TimeFresh / 24.0;
                EmPoints = emp;
                Dim = 2;
                Cnr = 0;
            }


            /// <summary>
            /// Copies each point, so clones created with different Cnr values do not share the
            /// list.
            /// </summary>
            public Problem(Problem p, int cnr)
            {
                AMin = p.AMin;
                AMax = p.AMax;
                TimeS = p.TimeS;
                EmPoints = new List<PointDofD>();
                p.EmPoints.ForEach(x => EmPoints.Add(new PointDofD(x)));
                Dim = 2;
                Cnr = cnr;
            }

            public INLOptProbCloneable GetClone(int cnr = 0)
            {
                return new Problem(this, cnr);
            }

            public void SetX(Double[] x)
            {
                Emp = new AFuncParam(AMin, AMax, x[0], x[1], TimeS);

            }


            /// <summary>
            /// Sum of squared residuals; for example, points with Y 2.0 and 3.0 where A gives 1.8
            /// and 3.1 give 0.04 + 0.01 = 0.05.
            /// </summary>
            public double Error
            {
                get
                {
                    double err = 0.0;
                    foreach (var p in EmPoints)
                        err += Math.Pow(p.Y - Emp.A(p.X), 2.0);
                    return err;
                }
            }

            /// <summary>
            /// Number of points that go into Error.
            /// </summary>
            public double ErrorSizefactor
            {
                get
                {
                    return EmPoints.Count;
                }
            }

            /// <summary>
            /// Derivative of Error: d/dx Σ(Y − A)² = −2 Σ(Y − A)·dA/dx, using DADTimeA for x[0] and
            /// DADNa for x[1].
            /// </summary>
            public Double[] GradError
            {
                get
                {

                    Double[] grad = new Double[Dim];
                    for (int i = 0; i < Dim; i++)
                        grad[i] = 0;

                    foreach (var p in EmPoints)
                    {
                        grad[0] -= 2 * (p.Y - Emp.A(p.X)) * Emp.DADTimeA(p.X);
                        grad[1] -= 2 * (p.Y - Emp.A(p.X)) * Emp.DADNa(p.X);
                    }
                    return grad;
                }
            }

        }
    }
}
