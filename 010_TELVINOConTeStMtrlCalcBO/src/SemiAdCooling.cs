/*
 * Keeps the raw cooling-phase rows, the subset of valid rows in use, and an exponential model
 * fitted to them: concrete temperature minus mean air temperature decays as
 * CoolAmpl·exp(−CoolCoeff·t). SetNewRawList takes a new raw list, rebases its times to the first
 * row and rebuilds the used list. Filter marks a time window that starts where the concrete has
 * cooled to a given temperature, then rebuilds. Each rebuild refits the model through
 * CalcCoolingFactor. Once IsCoolCoeffKnown is set, each of these update methods returns at once,
 * and CoolCoeff keeps whatever was assigned from outside.
 */
using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNum;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
    [CanonicalTarget("4F9AE6CA-787D-411D-B733-EC5D8895F36E",Scope.Project)]
	public class SemiAdCooling : IFunc2DoubleOfDouble
    {
        public List<SemiAdValueRow> RawList { get; private set; }

        public bool HasRealTime {get ; private set;}
        /// <summary>
        /// Holds references to RawList rows, not copies, so changes to a raw row show here until
        /// the next rebuild.
        /// </summary>
        public List<SemiAdValueRow> UsedList { get; private set; }
        public double CoolCoeff { get; set; }
        public double CoolAmpl { get; private set; }
        public double CoolOffset { get; private set; }
        public bool IsCoolCoeffKnown { get; set; }
        public int Count
        {
            get
            {
                return UsedList.Count;
            }
        }

        public IPoint2DoubleofDouble this[int i]
        {
            get
            {
                return new Point2DofD(UsedList[i].ResultTime, UsedList[i].ResultConcrete, UsedList[i].ResultAir);
            }
        }
        public LinearFuncOfDouble GetUsedConAsFunc()
        {
            LinearFuncOfDouble lf = new LinearFuncOfDouble(true);
            foreach (SemiAdValueRow svr in UsedList){
                lf.Append(svr.ResultTime,svr.ResultConcrete);
            }
            lf.Sort();
            return lf;
        }

         public LinearFuncOfDouble GetUsedAirAsFunc()
        {
            LinearFuncOfDouble lf = new LinearFuncOfDouble(true);
            foreach (SemiAdValueRow svr in UsedList) {
                lf.Append(svr.ResultTime,svr.ResultAir);
            }
            lf.Sort();
            return lf;
        }

        /// <summary>
        /// Evaluates the fitted model at each used row's time, measured from the first used row,
        /// which is the same origin the fit uses. An empty used list gives an empty function
        /// without reading UsedList[0].
        /// </summary>
        public LinearFuncOfDouble GetUsedAdaptedAsFunc()
        {
            LinearFuncOfDouble lf = new LinearFuncOfDouble(true);
            foreach (SemiAdValueRow svr in UsedList){
                lf.Append(svr.ResultTime,CoolOffset + CoolAmpl*Math.Exp(-CoolCoeff*(svr.ResultTime - UsedList[0].ResultTime)));
            }
            lf.Sort();
            return lf;
        }

        //create default instance, need to exist for de serialzation
        protected SemiAdCooling(CanonicalTargetAttribute ct) : base()
        {
            this.IsCoolCoeffKnown = false;
        }

        public SemiAdCooling()
            : base()
        {
            this.IsCoolCoeffKnown = false;
            this.HasRealTime = true;
            this.RawList = new List<SemiAdValueRow>();
            this.UsedList = new List<SemiAdValueRow>();
        }

        public SemiAdCooling(SemiAdCooling c) 
        {
            this.IsCoolCoeffKnown = c.IsCoolCoeffKnown;
            this.HasRealTime = c.HasRealTime;
            this.RawList = new List<SemiAdValueRow>();
            foreach (SemiAdValueRow svr in c.RawList)
                this.RawList.Add(new SemiAdValueRow(svr));
            // Rows are copied separately for each list, so in the copy UsedList does not share row
            // objects with RawList until UpdateUsedList runs again.
            this.UsedList = new List<SemiAdValueRow>();
            foreach (SemiAdValueRow svr in c.UsedList)
                this.UsedList.Add(new SemiAdValueRow(svr));
            this.CoolCoeff = c.CoolCoeff;
            this.CoolAmpl = c.CoolAmpl;
            this.CoolOffset = c.CoolOffset;
        }


        public void RecalcOffsetChange()
        {
            if (IsCoolCoeffKnown)
                return;
            if (RawList.Count <= 0)
                return;

            // The time origin is the first raw row, whether or not it is valid; HasRealTime
            // chooses between rebasing DateTime values and rebasing relative times.
            if (HasRealTime)
            {
                DateTime start = RawList[0].RealTime;
                foreach (SemiAdValueRow svr in RawList) {
                    svr.RecalcTime(start);
                }
            }
            else
            {
                double start = RawList[0].RelativeTime;
                foreach (SemiAdValueRow svr in RawList) {
                    svr.RecalcTime(start);
                }
            }
        }

        public void UpdateUsedList()
        {
            if (IsCoolCoeffKnown)
                return;
            // The list is cleared and refilled in raw order with the rows whose Valid holds, and
            // then the model is refitted.
            UsedList.Clear();
            foreach (SemiAdValueRow svr in RawList) {
                if (svr.Valid)
                    UsedList.Add(svr);
            }
            CalcCoolingFactor();
        }


        //calc koeff for air exponential conv.        
        public void CalcCoolingFactor()
        {
            if (IsCoolCoeffKnown)return;
            // Fewer than four used rows leave CoolCoeff, CoolAmpl and CoolOffset at their previous
            // values.
            if (UsedList.Count < 4) return;

            //calc the avg ambient temp (integrated temp curve) [C]
            double area = 0;
            double span = 0;
            // Trapezoid rule over the air temperatures; e.g. air at 10 for 2 h, then rising from
            // 10 to 16 over 1 h, gives (20 + 13) / 3 = 11.
            for (int i = 0; i < UsedList.Count-1; i++) {
                double ddiff = UsedList[i+1].ResultTime - UsedList[i].ResultTime;
                double temp = (UsedList[i+1].ResultAir + UsedList[i].ResultAir)/ 2.0;
                area += temp * ddiff;
                span += ddiff;
            }
            double airavg = area / span;  //[C]
            CoolOffset = airavg;
                      

            //exponentialfunktion, gör först en ln(T-Tair(avg)) och sen linjär regression med den "beskurna" tiden t: 
            //                    { T -Tair(avg) = ampl*exp(-coeff*t)  -->}  ln(T-Tair(avg)) = ln(ampl) - coeff*t
            double sptt = 0;
            double sp = 0;
            double s1 = 0;
            double spt = 0;
            double spo = 0;
            double t0 = UsedList[0].ResultTime;
            for (int i = 0; i < UsedList.Count; i++)
            {
                // Rows at or below the mean air temperature are left out because the logarithm
                // needs a positive difference.
                if (UsedList[i].ResultConcrete <= airavg)
                    continue; //ej med i beräkningen

                double t = UsedList[i].ResultTime - t0;
                sptt += t * t;
                sp += t;
                s1 += 1;
                spt = spt + t * Math.Log(UsedList[i].ResultConcrete - airavg);
                spo = spo + Math.Log(UsedList[i].ResultConcrete - airavg);
            }

            // Least-squares normal equations for y = l + b·t over s1 points; e.g. rows 10 and 5
            // degrees above air at t = 0 and 1 give b = −ln 2 and l = ln 10, so CoolCoeff ≈ 0.693
            // and CoolAmpl = 10.
            double d = sp;
            double b = (s1 *spt-sp*spo)/(sptt*s1-sp*d);
            double l = (sptt*spo-d*spt)/(sptt*s1-sp*d);

            CoolCoeff = -b;
            CoolAmpl = Math.Exp(l); 
        }

        //Sätter ny lista from outside. nrl ska då redan vara en "kopierad" lista och kan fritt användas/ändras. 
        public void SetNewRawList(List<SemiAdValueRow> nrl)
        {
            if (IsCoolCoeffKnown)
                return;
            // The list is kept by reference, not copied.
            RawList = nrl; //New list of clean
            // An empty list still clears UsedList, but the fit is skipped, so the previous model
            // values remain.
            if (nrl.Count <= 0) {
                HasRealTime = true;
                UpdateUsedList();
                return;
            }
            //else
            HasRealTime = nrl[0].HasRealTime;

            //Speciella test
            RecalcOffsetChange(); //inplace   

            // Rebuilt after the in-place rebase so the fit sees the new time origin; the time kind
            // comes from the first row alone.
            UpdateUsedList();
        }

        //Filtreringar automatiskt. Tidigare jobbiga datum filtreras ut, stigfunktionens sluttemp filtrerar på temperatur, stigen användare 1 dygn.
        public void Filter(double maxtempcon)
        {
            if (IsCoolCoeffKnown)
                return;
            if (RawList.Count <= 0)
                return;

            // Three-phase walk: every row before the start row is unused, rows are then used until
            // one passes the start time plus seven days, and every later row is unused.
            bool hardtimebegan = false;
            bool timeover = false;
            double hardrelativetimebegin = -100;
            DateTime hardrealtimebegin=DateTime.Now;

            //första straktid 7 dygn.
            for (int i = 0; i < RawList.Count; i++)
            {
                if (timeover)
                {
                    RawList[i].UsedTime = false;
                    continue;
                }

                if (hardtimebegan)
                {
                    RawList[i].UsedTime = true;
                    if (HasRealTime) //lied throu, 2 spåriga metoder här...
                    {                        
                        // The row that passes the limit is still marked used because UsedTime was
                        // set before the check; e.g. with a start at 10 h, rows at 178 h and 180 h
                        // are both used and later rows are not.
                        if (RawList[i].RealTime > hardrealtimebegin + TimeSpan.FromDays(7.0))
                            timeover = true;
                    }
                    else 
                    {
                        if (RawList[i].RelativeTime > hardrelativetimebegin + 7 * 24)
                            timeover = true;
                    }
                    continue;
                }
                //else har tjob inte börjat.
                RawList[i].UsedTime = false;
                // The start row is the first one with a valid result and concrete at or below
                // maxtempcon. The row before it is also marked used, and its time opens the
                // seven-day window.
                if (RawList[i].ResultValid && (RawList[i].ResultConcrete <= maxtempcon))
                {
                    hardtimebegan = true;
                    RawList[i].UsedTime = true;
                    int r = i > 0 ? i - 1 : i;
                    RawList[r].UsedTime = true;

                    if (HasRealTime)
                    {
                        hardrealtimebegin = RawList[r].RealTime;
                    }
                    else
                        hardrelativetimebegin = RawList[r].RelativeTime;
                }                

            } //for
            // Of the marked rows, only those whose Valid also holds reach UsedList, and the model
            // is refitted.
            UpdateUsedList();
        }
    }
}
