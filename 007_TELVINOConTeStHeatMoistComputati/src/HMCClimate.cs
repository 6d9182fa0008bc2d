/*
 * Builds piecewise linear temperature and relative-humidity curves over days since 1 January of
 * the start year. They come from a climate town's monthly values adjusted by a MClimateDiff.
 * Averages are returned over intervals given in seconds after StartTime. A second humidity curve
 * sets 100 % on rain days spaced through each month. GetRHAve uses that curve until the time set
 * by SetNoRain, and the plain curve afterwards.
 */
using System;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Misc;

namespace TELVINO.ConTeSt.HeatMoistComputation
{
    public class HMCClimate
    {
        // Plats för instansvariabler
        private LinearFuncOfDouble TempFunc;
        private LinearFuncOfDouble RHFunc;
        private LinearFuncOfDouble RHFuncRain;
        private DateTime StartTime;
        private DateTime StopTime;
        private DateTime StartTimeYearOffset;
        private MClimateTown ClimateTown;
        private MClimateDiff ClimateDiff;

        private double StartNoRain;

        public HMCClimate(MClimateTown ct, DateTime starttime, DateTime stoptime, MClimateDiff cd)
        {
            StartNoRain = -1;
            ClimateTown = ct;
            ClimateDiff = cd;
            if (ClimateDiff == null)
                ClimateDiff = new MClimateDiff();
            StartTime = starttime;
            StopTime = stoptime;
            // The curves' x axis is in days from 1 January of the start year.
            StartTimeYearOffset = new DateTime(StartTime.Year, 1, 1, 0, 0, 0);
            
            // Låtsas som om samma månadsklimat upprepas varje år...
            int n = 0;
            TempFunc = new LinearFuncOfDouble(true); // Kopior ska inte göras vid Add
            // Each month's value sits on its day 15. December is placed at day -15 and January
            // again after the last month, so interpolation covers the edges. Example: January
            // lands at day 15 and February at 46.
            TempFunc.AddChange(0 - 15, ct.ResTemp(11, cd));
            for (int year = this.StartTime.Year; year <= this.StopTime.Year; year++)
            {
                for (int month = 0; month < 12; month++)
                {
                    TempFunc.AddChange(n + 15, ct.ResTemp(month, cd));
                    n += DateTime.DaysInMonth(year, month + 1);
                }
            }
            TempFunc.AddChange(n + 15, ct.ResTemp(0, cd));

            RHFunc = new LinearFuncOfDouble(true); // Kopior ska inte göras vid Add
            RHFunc.AddChange(0 - 15, ct.ResRH(11, cd));
            n = 0;
            for (int year = this.StartTime.Year; year <= this.StopTime.Year; year++)
            {
                for (int month = 0; month < 12; month++)
                {
                    RHFunc.AddChange(n + 15, ct.ResRH(month, cd));
                    n += DateTime.DaysInMonth(year, month + 1);
                }
            }
            RHFunc.AddChange(n + 15, ct.ResRH(0, cd));

            SetupRainImpact();
        }

        // Från denna tidpunkt betraktas inte klimatet som regntäckt, utan fri
        public void SetNoRain(double timefrom)
        {
            // Keeps the earliest time given; a negative value means no limit has been set.
            if (StartNoRain < 0 || timefrom < StartNoRain)
                StartNoRain = timefrom;
        }

        /// <summary>
        /// Räknar ut hur många gånger i månaden det regnar och hur regnet tas av huset.
        /// Hypoteser: Antalet tillfällen det regnar följer följande approximativa formel
        ///     min(7, avrundat_heltal(nederbörd / 20))
        /// </summary>
        public void GetRainLoadForMonth(double rh, double mm, double rd, out int times, out int length)
        {
            // Math.Round rounds halves to even. Example: 55 mm gives 3 rains, 50 mm gives 2 and
            // 200 mm is capped at 7. Each rain lasts 2 days.
            times = (int)Math.Round(mm / 20);
            times = Math.Min(7, times);
            length = 2;
        }

        public void GetRainLoadForMonth(int month, out int times, out int length)
        {
            GetRainLoadForMonth(ClimateTown.ResRH(month, ClimateDiff), ClimateTown.ResRain(month, ClimateDiff),
                ClimateTown.ResRainDays(month, ClimateDiff), out times, out length);
        }

        /// <summary>
        /// Jag har otillfredsställande modell för detta.
        /// </summary>
        public void SetupRainImpact()
        {
            int days = 0;
            for (int year = this.StartTime.Year; year <= this.StopTime.Year; year++)
            {
                for (int month = 0; month < 12; month++)
                {
                    days += DateTime.DaysInMonth(year, month + 1);
                }
            }

            double[] vals = new double[days];
            for (int n = 0; n < days; n++)
                vals[n] = RHFunc.Average(n, n + 1);
            double[] valsrain = (double[])vals.Clone();
            int daybase = 0;
            for (int year = this.StartTime.Year; year <= this.StopTime.Year; year++)
            {
                for (int month = 0; month < 12; month++)
                {
                    int numrain;
                    int numlen;
                    this.GetRainLoadForMonth(month, out numrain, out numlen);
                    // Rains are spread evenly through the month. Example: 31 days with 3 rains
                    // gives spacing 10 and rains on the month's days 5, 15 and 25, each with the
                    // following day. Zero rains skips the loop.
                    int spacing = numrain > 0 ? DateTime.DaysInMonth(year, month + 1) / numrain : 0;
                    int pos = daybase + (spacing / 2);
                    for (int n = 0; n < numrain && (pos < (daybase + DateTime.DaysInMonth(year, month + 1))); n++)
                    {
                        valsrain[pos] = 100;
                        valsrain[pos + 1] = 100;
                        pos += spacing;
                    }
                    daybase += DateTime.DaysInMonth(year, month + 1);
                }
            }

            RHFuncRain = new LinearFuncOfDouble(true); // Kopior ska inte göras vid Add
            // One point per whole day, interpolated linearly between them.
            for (int n = 0; n < valsrain.Length; n++)
                RHFuncRain.AddChange(n, valsrain[n]);
        }

        public double GetTempAve(double t0, double t1)
        {
            // Second offsets from StartTime are turned into days on the curves' x axis.
            DateTime t0d = this.StartTime + TimeSpan.FromSeconds(t0);
            DateTime t1d = this.StartTime + TimeSpan.FromSeconds(t1);

            double x0 = (t0d - StartTimeYearOffset).TotalDays;
            double x1 = (t1d - StartTimeYearOffset).TotalDays;

            return TempFunc.Average(x0, x1);
        }

        public double GetRHAve(double t0, double t1)
        {
            
            DateTime t0d = this.StartTime + TimeSpan.FromSeconds(t0);
            DateTime t1d = this.StartTime + TimeSpan.FromSeconds(t1);

            double x0 = (t0d - StartTimeYearOffset).TotalDays;
            double x1 = (t1d - StartTimeYearOffset).TotalDays;

            // The choice depends only on t1. The rain curve applies when no limit is set or the
            // interval ends before it. Dividing by 100 turns a percentage into a fraction.
            if (t1 < this.StartNoRain || this.StartNoRain < 0)
                return RHFuncRain.Average(x0, x1) / 100.0;
            else
                return RHFunc.Average(x0, x1) / 100.0;
        }

        private static int[] MonthLength = { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };
    }
}
