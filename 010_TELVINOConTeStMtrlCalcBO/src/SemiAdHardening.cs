/*
 * Keeps the raw hardening-phase rows plus two synthetic rows, Offset1 and Offset2, that can be
 * placed before the first raw row. From these it builds the list of rows in use and its highest
 * concrete temperature. ResetOffset1 and ResetOffset2 position the synthetic rows from the first
 * raw row, and RecalcOffsetChange moves the time origin to Offset1 or to the first used raw row.
 * UpdateUsedList rebuilds the used list with any valid offsets first. ToggleUsedTime flips one row
 * and reports whether the flip happened at or before the first used row.
 */
using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNum;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
    [CanonicalTarget("C1BA900B-99F6-4CA7-AB6D-3273D4BAE691",Scope.Project)]
	public class SemiAdHardening : IFunc2DoubleOfDouble
    {
        public List<SemiAdValueRow> RawList { get; private set; }

        public bool HasRealTime {get ; private set;}
        public SemiAdValueRow Offset1 { get; private set; }
        public SemiAdValueRow Offset2 { get; private set; }
        public List<SemiAdValueRow> UsedList { get; private set; }
        /// <summary>
        /// Set only by UpdateUsedList, which starts it at −100, so it stays −100 when no row is
        /// valid.
        /// </summary>
        public double MaxTempConcrete { get; private set; }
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

        //create default instance, need to exist for de serialzation
        protected SemiAdHardening(CanonicalTargetAttribute ct) : base() { }

        public SemiAdHardening()
            : base()
        {
            this.HasRealTime = true;
            this.RawList = new List<SemiAdValueRow>();
            this.Offset1 = new SemiAdValueRow(1);
            this.Offset2 = new SemiAdValueRow(1);
            this.UsedList = new List<SemiAdValueRow>();
        }

        public SemiAdHardening(SemiAdHardening h) 
        {
            this.HasRealTime = h.HasRealTime;
            this.RawList = new List<SemiAdValueRow>();
            foreach (SemiAdValueRow svr in h.RawList)
                this.RawList.Add(new SemiAdValueRow(svr));
            this.Offset1 = new SemiAdValueRow(h.Offset1);
            this.Offset2 = new SemiAdValueRow(h.Offset2);
            // Rows are copied separately, so in the copy UsedList holds its own objects rather
            // than Offset1, Offset2 or RawList rows until UpdateUsedList runs again.
            this.UsedList = new List<SemiAdValueRow>();
            foreach (SemiAdValueRow svr in h.UsedList)
                this.UsedList.Add(new SemiAdValueRow(svr));
            this.MaxTempConcrete = h.MaxTempConcrete;
        }

        public bool ToggleUsedTime(int r)
        {
             // Returns false at once while Offset1 is used; otherwise returns true when no used
             // row comes before r. E.g. with rows 3, 4 and 5 used, turning off 3 returns true (4
             // is now first) and turning off 5 returns false.
             this.RawList[r].UsedTime = !(RawList[r].UsedTime); //no automatics invalidation of offset1
             if (Offset1.UsedTime)
                return false;
            //else, check ifaccidental lost of first position
            for (int i=0;i<RawList.Count;i++){
                if (RawList[i].UsedTime) {
                    return (i >= r);
                }                
            } //for
             // if here, empty array, return acc value
              return true;
        }

        public void RecalcOffsetChange()
        {
            // If Offset1 is used, its time becomes the origin and both offsets are rebased with
            // the raw rows. Otherwise the first raw row with UsedTime is the origin and the
            // offsets are left as they are. With no such row nothing is rebased.
            if (HasRealTime)
            {
                DateTime start = DateTime.Now;
                if (Offset1.UsedTime)
                {
                    start = Offset1.RealTime;
                    Offset1.RecalcTime(start);
                    Offset2.RecalcTime(start);                  
                }
                else {
                    bool found = false;
                    foreach (SemiAdValueRow svr in RawList) {
                        if (svr.UsedTime) {
                            start = svr.RealTime;
                            found = true;
                            break;
                        }                   
                    }
                    if (!found)
                        return;
                }

                foreach (SemiAdValueRow svr in RawList){
                    svr.RecalcTime(start);                       
                }
            }
            else
            {
                double start = 0;
                if (Offset1.UsedTime)
                {
                    start = Offset1.RelativeTime;
                    Offset1.RecalcTime(start);
                    Offset2.RecalcTime(start); 
                }
                else
                {
                    bool found = false;
                    foreach (SemiAdValueRow svr in RawList) {
                        if (svr.UsedTime) {
                            start = svr.RelativeTime;
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                        return;
                }


                foreach (SemiAdValueRow svr in RawList){
                    svr.RecalcTime(start);                    
                }
            }

        }


       
        public void UpdateUsedList()
        {
            // Any valid offsets come first, then valid raw rows in raw order, all by reference;
            // MaxTempConcrete tracks the highest ResultConcrete among them.
            UsedList.Clear();
            // If nothing is valid this −100 reaches Cooling.Filter through SemiAd.FilterCooling,
            // which then finds no start row unless cooling concrete is that cold, and marks every
            // row unused.
            MaxTempConcrete = -100;

            Offset1.RawAir[0]= Offset1.RawConcrete[0]+1; //always +1 => always faked offset
            Offset1.RecalcValues();
            Offset2.RawAir[0]=Offset2.RawConcrete[0]+1; //always +1 => always faked offset
            Offset2.RecalcValues();

            if (Offset1.Valid) {
                UsedList.Add(Offset1);
                if (MaxTempConcrete < Offset1.ResultConcrete)
                {
                    MaxTempConcrete = Offset1.ResultConcrete;
                }
            }
            if (Offset2.Valid) {
                UsedList.Add(Offset2);
                if (MaxTempConcrete < Offset2.ResultConcrete)
                {
                    MaxTempConcrete = Offset2.ResultConcrete;
                }
            }

            foreach (SemiAdValueRow svr in RawList) {
                if (svr.Valid)
                {
                    UsedList.Add(svr);
                    if (MaxTempConcrete < svr.ResultConcrete)
                    {
                        MaxTempConcrete = svr.ResultConcrete;
                    }
                }
            }
        }

        //Automatic function to set the offset time. it all depends on the RawList
        public void ResetOffset1(bool used)
        {
            // Offset1 goes one hour (or one relative time unit) before the first raw row and takes
            // that row's ResultConcrete, whether or not that row is used.
            if (used){
                // With no raw rows, both offsets are switched off.
                if (RawList.Count <= 0) {
                    Offset1.UsedTime = false;
                    Offset2.UsedTime = false;
                    return;
                }
                //else
                if (HasRealTime)
                {
                    DateTime start = RawList[0].RealTime;
                    start += TimeSpan.FromHours(-1);
                    Offset1.SetTime(start);
                    Offset1.UsedTime = true;
                }
                else
                {
                    double start = RawList[0].RelativeTime;
                    start +=  -1;
                    Offset1.SetTime(start);
                    Offset1.UsedTime = true;
                }

                Offset1.RawConcrete[0] = RawList[0].ResultConcrete;
                Offset1.RecalcValues(); //calc result and result is placed in funcpoints
                return;
            }

            //else used=false
            Offset1.UsedTime = false;
            // Offset2 is switched off together with Offset1 because ResetOffset2 only places it
            // relative to Offset1.
            Offset2.UsedTime = false;
        }

        public void ResetOffset2(bool used)
        {
            if (used){
                // Offset2 needs raw rows and a used Offset1.
                if (RawList.Count <= 0 || !Offset1.UsedTime) {
                    Offset2.UsedTime = false;
                    return;
                }
                //else
                if (HasRealTime)
                {
                    TimeSpan diff = (RawList[0].RealTime - Offset1.RealTime);
                    // Midway between Offset1 and the first raw row; e.g. Offset1 at 09:00 and the
                    // first row at 10:00 place Offset2 at 09:30, with the first row's concrete
                    // value.
                    DateTime start = Offset1.RealTime + TimeSpan.FromHours(diff.TotalHours/2);
                    Offset2.SetTime(start);
                    Offset2.UsedTime = true;
                }
                else
                {
                    double diff = RawList[0].RelativeTime - Offset1.RelativeTime;
                    diff /= 2;
                    diff += Offset1.RelativeTime;
                    Offset2.SetTime(diff);
                    Offset2.UsedTime = true;
                }

                Offset2.RawConcrete[0] = RawList[0].ResultConcrete;
                Offset2.RecalcValues(); //calc result and result is placed in funcpoints
                return;
            }

            Offset2.UsedTime = false;
        }

        //Sätter ny lista from outside. nrl ska då redan vara en "kopierad" lista och kan fritt användas/ändras. 
        public void SetNewRawList(List<SemiAdValueRow> nrl)
        {
            // The list is kept by reference, and the time kind comes from its first row only.
            RawList = nrl; //New list of clean
            if (nrl.Count <= 0) {
                HasRealTime = true;
                // An empty list still switches the offsets off and clears the used list.
                ResetOffset1(false); //set false och övriga.
                UpdateUsedList();
                return;
            }
            //else
            HasRealTime = nrl[0].HasRealTime;

            //Speciella test
            ResetOffset1(false); //set false och övriga.
            // Offsets are switched off before the rebase, so the origin becomes the first raw row
            // with UsedTime set.
            RecalcOffsetChange(); //inplace            
            UpdateUsedList();
        }

    }
}
