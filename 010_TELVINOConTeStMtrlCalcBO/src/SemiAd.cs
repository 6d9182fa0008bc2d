/*
 * Bundles a named measurement set of hardening and cooling curves and derives points that pair
 * accumulated equivalent time with a heat measure, for a given MatParam and Heat. A dirty flag
 * with an optional callback marks when the cooling filter must be rerun; FilterCooling reruns it
 * from the hardening curve's highest concrete temperature and clears the flag. GetAllTeAllWPoints
 * and GetTeWPoints walk the hardening points the same way: the first keeps the heat components
 * apart, and the second keeps only their total and stops at TeCutOff. MergeDoubleRowsToSemiList
 * pairs rows from two time-sorted lists that share an exact RealTime.
 */
using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
    /// <summary>
    /// Only carries the parameterless delegate type used for SemiAd's change callback.
    /// </summary>
    public class Notifies
    {
        public delegate void NotifyNoArgs();
    }

    [CanonicalTarget("DD9202D0-73AD-4D37-B717-F7389052B859",Scope.Project)]
	public class SemiAdDef
    {
        public string Name { get; set; }

        protected SemiAdDef(CanonicalTargetAttribute ct) : base() { }

        public SemiAdDef(string name)
        {
            this.Name = name;
        }
        public SemiAdDef(SemiAdDef def) : this(def.Name) { }

        public override string ToString()
        {
            return Name;
        }
    }


    [CanonicalTarget("FE994DE0-C66B-44BC-871D-30B9598EA088",Scope.Project)]
	public class SemiAd
    {
        public string Name { get; private set; }
        public SemiAdHardening Hardening { get; private set; }
        public SemiAdCooling Cooling { get; private set; }

        public bool  FilterDirty { get; private set; }

        [CanonicalExclude]
        public Notifies.NotifyNoArgs FilterDirtyChanged { get; set; }
               
        public double EnergyCorrFactor { get; set; }
        public double TeCutOff { get; set; }

        protected SemiAd(CanonicalTargetAttribute ct) : base() { }

        public SemiAd(string name)
        {
            this.Name = name;
            this.Hardening = new SemiAdHardening();
            this.Cooling = new SemiAdCooling();
            this.FilterDirty = false;
            this.EnergyCorrFactor = 1.0;
            this.TeCutOff = 1000;
        }
        public SemiAd(SemiAdDef def) : this(def.Name) { }

        /// <summary>
        /// Hardening and Cooling are deep-copied through their own copy constructors;
        /// FilterDirtyChanged is not copied, so the copy starts without a callback.
        /// </summary>
        public SemiAd(SemiAd s) 
        {
            this.Name = s.Name;
            this.Hardening = new SemiAdHardening(s.Hardening);
            this.Cooling    = new SemiAdCooling(s.Cooling);
            this.FilterDirty = s.FilterDirty;
            this.EnergyCorrFactor = s.EnergyCorrFactor;
            this.TeCutOff = s.TeCutOff;
        }

        /// <summary>
        /// Matches on name alone, using ordinal, case-sensitive string equality.
        /// </summary>
        public bool IsADef(SemiAdDef def)
        {
            return this.Name.Equals(def.Name); 
        }

        /// <summary>
        /// Fires the callback and returns true only when the flag actually changes; setting the
        /// same value again does nothing.
        /// </summary>
        public bool SetFilterDirty(bool dirty=true)
        {
            if (this.FilterDirty != dirty) {
                this.FilterDirty = dirty;
                if (FilterDirtyChanged != null)
                    FilterDirtyChanged();
                return true;
            }

            return false;
        }

        //anropas endast om sant filter dirty.
        public void FilterCooling()
        {
            // Hardening.MaxTempConcrete is set by Hardening.UpdateUsedList, so the hardening used
            // list must be current before this runs.
            this.Cooling.Filter(Hardening.MaxTempConcrete);
            this.SetFilterDirty(false);
        }
        /// <summary>
        /// A null errlist skips the messages but still yields the result. The cooling message is
        /// not added once the coefficient is known. True needs more than 20 used hardening points,
        /// plus either more than 20 used cooling points or a known coefficient.
        /// </summary>
        public bool Valid(List<string> errlist)
        {
            if (Hardening.Count < 20 && errlist!=null) {
                errlist.Add(string.Format(Xlator.XI("52e40cd9-194f-4c39-958a-6d04af6f37de", "Semiad. {0}: För få mätpunkter för härdning."), Name));
            }
            if (Cooling.Count < 20 && !Cooling.IsCoolCoeffKnown && errlist != null) {
                errlist.Add(string.Format(Xlator.XI("fac6e9c6-f713-4807-847f-e9f48aa4a985", "Semiad. {0}: För få mätpunkter för avkylning."), Name));
            }
            return (Hardening.Count > 20) && ((Cooling.Count > 20) || Cooling.IsCoolCoeffKnown);
        }

        public void GetAllTeAllWPoints(MatParam m,List<Point3DofD> listpoints,Heat aheat)
        {           
            double rho = aheat.Density;
            double cheat = aheat.HeatCap; 
            double ECorr= EnergyCorrFactor;
            double cemh = aheat.CemHalt;
           

            //calc stiga avg
            double truearea = 0;
            // Time-weighted mean of Y2 by trapezoids; e.g. points (0,20), (2,20) and (3,30) give
            // (40 + 25) / 3 ≈ 21.7.
            double truespan = 0;
            for (int i = 0; i < Hardening.Count - 1; i++) {
                double span = Hardening[i + 1].X - Hardening[i].X;
                double T = (Hardening[i + 1].Y2 + Hardening[i].Y2) / 2;
                truearea += T * span;
                truespan += span;
            }
            double TAvg = truearea / truespan; //[C]


            // Equivalent time starts from Dte0. The starting point is listed only when Dte0 is
            // positive, so with a zero Dte0 the list begins at the first step with positive
            // accumulated time.
            double DDte = m.Dte0;
            double DW = 0;
            listpoints.Clear();
            if (DDte > 0) //single out, filter initial values
                listpoints.Add(new Point3DofD(DDte, 0, 0, 0));

            for (int i = 1; i < Hardening.Count; i++) {
                double dtime = Hardening[i].X - Hardening[i-1].X; //[h]            

                double Tedge = Hardening[i].Y1 - Hardening[0].Y1; //Ändarealens temp över referenstemp.
                double T = (Hardening[i].Y1 + Hardening[i-1].Y1) / 2; //[C]

                // The step's temperature for Dte is the mean Y1 at its two ends.
                DDte += m.Dte(T, dtime);

                // Werr is not accumulated: each step recomputes it from the rise of Y1 above the
                // first point, while Wcool adds up in DW.
                double Werr = 0;
                if (Tedge > 0) {
                    //negativ varme pga yttre värme ("Kylning")
                    Werr = Tedge * rho * cheat / 1000.0; //[J/g]
                }

                double Tdiff = T - TAvg;
                double Wcool = 0;
                // Cooling heat is counted only while the step's mean temperature is above TAvg;
                // e.g. rho 2400, cheat 1000, CoolCoeff 0.01, Tdiff 5 and dtime 2 give 2400 × 1000
                // × 0.01 × 5 × 2 / 1000 = 240.
                if (Tdiff > 0) {
                    //ev positiv varme pga inre värme - avkylning
                    Wcool = rho * cheat * Cooling.CoolCoeff * Tdiff * dtime / 1000.0; //[J/g]

                }

                DW += Wcool; //[J/g]
                // Both parts are divided by cemh and scaled by ECorr; e.g. Werr 12 plus DW 240,
                // with cemh 350 and ECorr 1, gives DE = 0.72.
                double DE = (Werr + DW) / cemh * ECorr; //[J/(g*c)]

                // Steps whose accumulated equivalent time is not yet positive are not listed, but
                // DW keeps accumulating over them.
                if (DDte > 0) {
                    listpoints.Add(new Point3DofD(DDte, Werr / cemh * ECorr, DW / cemh * ECorr, DE));
                }
            } //for
        }

        /// <summary>
        /// Same walk as GetAllTeAllWPoints, but each point holds only the total E and the walk ends
        /// at TeCutOff.
        /// </summary>
        public void GetTeWPoints(MatParam m, List<PointDofD> listpoints, Heat aheat)
        {
            double rho = aheat.Density;
            double cheat = aheat.HeatCap;
            double ECorr = EnergyCorrFactor;
            double cemh = aheat.CemHalt;            

            //calc stiga avg
            double truearea = 0;
            double truespan = 0;
            for (int i = 0; i < Hardening.Count - 1; i++) {
                double span = Hardening[i + 1].X - Hardening[i].X;
                double T = (Hardening[i + 1].Y2 + Hardening[i].Y2) / 2;
                truearea += T * span;
                truespan += span;
            }
            double TAvg = truearea / truespan; //[C]
            
            double fTehit = m.Dte0;
            double fW = 0;
            double ferr = 0;
            listpoints.Clear();
            if (fTehit > 0) //single out, filter initial values
                listpoints.Add(new PointDofD(fTehit, 0));

            for (int i = 1; i < Hardening.Count; i++) {
                double dtime = Hardening[i].X - Hardening[i-1].X; //[h]            

                double Tedge = Hardening[i].Y1 - Hardening[0].Y1; //Ändarealens temp över referenstemp.
                double T = (Hardening[i].Y1 + Hardening[i-1].Y1) / 2; //[C]
                fTehit += m.Dte(T,dtime);

                double Werr = 0;
                if (Tedge > 0) {
                    //negativ varme pga yttre värme ("Kylning")
                    Werr = Tedge * rho * cheat / 1000.0; //[J/g]
                }

                double Tdiff = T - TAvg;
                double Wcool = 0;
                if (Tdiff > 0) {
                    //ev positiv varme pga inre värme - avkylning
                    Wcool = rho * cheat * Cooling.CoolCoeff * Tdiff * dtime / 1000.0; //[J/g]

                }

                fW += Wcool;
                double E = (Werr + fW) / cemh * ECorr; //[J/(g*c)]
                double fWprim = (E - ferr) / dtime;
                // The first step beyond TeCutOff is not listed and ends the walk; the initial Dte0
                // point is not checked against the cutoff.
                if (fTehit > TeCutOff)
                    break;                
                if (fTehit > 0) 
                    listpoints.Add(new PointDofD(fTehit, E));
                ferr = E;
            }
        }

        //Mat ihop Semiad punkter med Slask punkter. Varje tids- och värdeaxel i slask ska matchas med Semiads.
        public static List<SemiAdValueRow> MergeDoubleRowsToSemiList(List<DoubleValueRow> list1, List<DoubleValueRow> list2)
        {
            //lägger ihop de av givt tillfälle filtrerade tidsaxlarna, tidskonsistens borde råda.
            List<SemiAdValueRow> ret = new List<SemiAdValueRow>();

            // Two-pointer walk that assumes both lists ascend by RealTime, otherwise matches are
            // missed; e.g. times 1, 2, 4 against 2, 3, 4 yield pairs at 2 and 4.
            int i1 = 0, i2 = 0;
            while (i1 < list1.Count && i2 < list2.Count)
            {
                if (list1[i1].RealTime == list2[i2].RealTime)
                {
                    // Both indices advance on a match, so each row pairs at most once: duplicates
                    // 2, 2 against a single 2 yield one pair.
                    ret.Add(new SemiAdValueRow(list1[i1++], list2[i2++]));
                } 
                else if (list1[i1].RealTime <= list2[i2].RealTime)
                 {
                    // The earlier row cannot match any later row of the other list, so only its
                    // side advances.
                    i1++;
                 } else {
                    i2++;
                 }
            }

            return ret;
        }
    }
}
