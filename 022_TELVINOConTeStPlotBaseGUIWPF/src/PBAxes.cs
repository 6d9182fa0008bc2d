using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.PlotBaseGUIWPF
{
    public class PBAxes : UserControl
    {
        public delegate Shape TickFactoryDelegate(double tickLength, Brush brush);
        public delegate string LabelFormatterDelegate(double number, double precision, int maxDecimals);

        struct TickDef
        {
            public double displayPosition;
            public double displaySpacing;
            public string label;

            public TickDef(double displayPosition, double displaySpacing, string label)
            {
                this.displayPosition = displayPosition;
                this.displaySpacing = displaySpacing;
                this.label = label;
            }
        }

        private PBAxesPosition position;
        private double rangeMin;
        private double rangeMax = 100;
        private double minSpacing = 70;
        private double minStep;
        private IEnumerable<double> subMinStepDivisions = new double[] { 2, 3, 4, 5, 6, 7, 8, 9 }.Select(x => Math.Log10(x));
        private TickFactoryDelegate tickFactory;
        private TextAlignment labelAlignment = TextAlignment.Right;
        private PBLabelPosition labelPosition;
        private Orientation labelOrientation;
        private bool isLabeled;
        private LabelFormatterDelegate labelFormatter = LinearNumberFormatter;
        private int maxDecimals = 6;
        private Func<double, double> axisMapper = x => x;
        private double[] ticks;
        private string[] labels;

        private Transform tickTransform = Transform.Identity;
        private Transform labelTransform = Transform.Identity;
        private Canvas canvas;


        public PBAxesPosition Position
        {
            get { return position; }
            set { position = value; UpdateAxes(); }
        }
        public double RangeMin
        {
            get { return rangeMin; }
            set { rangeMin = value; UpdateAxes(); }
        }
        public double RangeMax
        {
            get { return rangeMax; }
            set { rangeMax = value; UpdateAxes(); }
        }
        [System.ComponentModel.Browsable(false)]
        public PBAxesRange Range
        {
            get { return new PBAxesRange(rangeMin, rangeMax); }
            set { rangeMin = value.min; rangeMax = value.max; UpdateAxes(); }
        }
        public double MinSpacing
        {
            get { return minSpacing; }
            set { minSpacing = value; UpdateAxes(); }
        }
        public double MinStep
        {
            get { return minStep; }
            set { minStep = value; UpdateAxes(); }
        }
        public IEnumerable<double> SubMinStepDivisions
        {
            get { return subMinStepDivisions; }
            set { subMinStepDivisions = value; UpdateAxes(); }
        }
        public TickFactoryDelegate TickFactory
        {
            get { return tickFactory; }
            set { tickFactory = value; UpdateAxes(); }
        }
        public TextAlignment LabelAlignment
        {
            get { return labelAlignment; }
            set { labelAlignment = value; UpdateAxes(); }
        }
        public PBLabelPosition LabelPosition
        {
            get { return labelPosition; }
            set { labelPosition = value; UpdateAxes(); }
        }
        public Orientation LabelOrientation
        {
            get { return labelOrientation; }
            set { labelOrientation = value; UpdateAxes(); }
        }
        public bool IsLabeled
        {
            get { return isLabeled; }
            set { isLabeled = value; UpdateAxes(); }
        }
        public LabelFormatterDelegate LabelFormatter
        {
            get { return labelFormatter; }
            set { labelFormatter = value; UpdateAxes(); }
        }
        public int MaxDecimals
        {
            get { return maxDecimals; }
            set { maxDecimals = value; UpdateAxes(); }
        }
        public Func<double, double> AxisMapper
        {
            get { return axisMapper; }
            set { axisMapper = value; UpdateAxes(); }
        }
        public double[] Ticks
        {
            get { return ticks; }
            set { ticks = value; UpdateAxes(); }
        }
        public string[] Labels
        {
            get { return labels; }
            set { labels = value; UpdateAxes(); }
        }

        // Used to display units on axes presumed to show time 
        public string AxesTimeUnitLable { get; private set; } = "";

        // A true value means that the variables of the owning PBAxesVariableSelector are supposedly of class TIME. Default value: false.
        public bool IsTimeVariable { get; set; } = false;

        // A true value means that the involved variables measure Real times. Default value: false.
        public bool IsRealTime { get; set; } = false;

        // In case of Real Time: The start time for the displayed time interval (it is summed up to the values of the interval)
        public DateTime RealTimeOffset { get; set; } = new DateTime(0);

        public PBAxes()
        {
            canvas = new Canvas();
            canvas.ClipToBounds = true;
            canvas.SizeChanged += new SizeChangedEventHandler((s, e) => UpdateAxes());
            this.Content = canvas;

            tickFactory = LineTickFactory;

            this.Foreground = System.Windows.Media.Brushes.White;
        }

        public void UpdateAxes()
        {
            canvas.Children.Clear();
            // A zero or NaN span, or an axis not laid out yet (zero length, which would make the
            // tick loop endless), would divide every display position by zero, so the canvas is
            // left empty instead; the clear above still runs so stale ticks never linger.
            if (Range.Span == 0 || double.IsNaN(Range.Span)) return;
            if ((position == PBAxesPosition.Left || position == PBAxesPosition.Right ? canvas.RenderSize.Height : canvas.RenderSize.Width) == 0) return;

            UpdateTransforms();

            // Caller-supplied ticks win over both automatic modes; time arrangement is used only
            // when no explicit ticks are set.
            IEnumerable<TickDef> tickDefs = 
                ticks != null ? ArrangePredefinedTicks() : 
                IsTimeVariable? AutoArrangeTicksTime(): AutoArrangeTicksNormal();

            foreach (TickDef tickDef in tickDefs)
            {
                AddTick(tickDef.displayPosition);
                AddLabel(tickDef.displayPosition, tickDef.displaySpacing, tickDef.label);
            }
        }

        private List<TickDef> AutoArrangeTicksNormal()
        {
            double displayLength
              = position == PBAxesPosition.Left || position == PBAxesPosition.Right ? canvas.RenderSize.Height : canvas.RenderSize.Width;

            if (!(displayLength > 0)) return new List<TickDef>();

            double widthPerDisplayUnit = Range.Span / displayLength;

            double MinSpacing_in_AxisUnits = widthPerDisplayUnit * minSpacing;

            // Rounds the minimum spacing down to its power of ten and picks the next nice step
            // above it. Example: 0.37 units gives exp -1, mantissa 3.7, so the step becomes 5 ×
            // 0.1 = 0.5.
            double exp = Math.Floor(Math.Log10(MinSpacing_in_AxisUnits));
            double significantAxisUnitsPerMinSpacingDisplayUnits = MinSpacing_in_AxisUnits / Math.Pow(10, exp);

            double m = Math.Pow(10, exp);
            // Aggregate keeps the last candidate larger than the mantissa, so 5 wins over 10 and 2
            // wins over 5; a mantissa of 5 or more falls through to 10.
            m *= new double[] { 5, 2 }.Aggregate(10.0, (mx, a) => a > significantAxisUnitsPerMinSpacingDisplayUnits ? a : mx);

            IEnumerable<double> subIntervalDivisions;
            // When the nice step is finer than MinStep, the step is forced up to MinStep and the
            // sub-divisions fill the gap with extra ticks between major ones.
            if (m < MinStep)
            {
                m = MinStep;
                subIntervalDivisions = SubMinStepDivisions;
            }
            else
            {
                subIntervalDivisions = new double[] { };
            }

            // Distance from rangeMin to the next multiple of m. C# % keeps the dividend's sign, so
            // negative minimums get m added. Example: rangeMin -3, m 5 gives -3 + 5 = 2, then ofs
            // = 3, first tick at 0.
            double ofs = rangeMin >= 0 ? rangeMin % m : rangeMin % m + m;
            if (ofs != 0)
            {
                ofs = m - ofs;
            }

            double ticksInterval = m / widthPerDisplayUnit;
            double ticksOfs = ofs / widthPerDisplayUnit;
            List<double> tickandlp = new List<double>();
            List<double> spacingand = new List<double>();
            List<double> dbTicksand = new List<double>();
            List<string> tickStringand = new List<string>();
            double last = double.NaN;
            // Starts at -1 so one tick sits before the visible start; Centered labels need a
            // preceding spacing, and that extra tick is skipped again when building the result.
            for (int i = -1; ; i++)
            {
                double dbTick = ticksOfs + i * ticksInterval;
                tickandlp.Add(dbTick);
                // Spacing is the gap to the previous tick, so the first tick contributes none and
                // the spacing list is one shorter than the position list.
                if (!double.IsNaN(last))
                    spacingand.Add(dbTick - last);
                last = dbTick;
                double v = Range.min + ofs + i * m;
                dbTicksand.Add(v);
                tickStringand.Add(LabelFormatter(AxisMapper(v), AxisMapper(m), MaxDecimals));
                foreach (double subMinorTickDiff in subIntervalDivisions)
                {
                    // Sub-division values are axis-unit offsets from the major tick, converted
                    // here to display units.
                    double smrel = subMinorTickDiff / widthPerDisplayUnit;
                    double mss = dbTick + smrel;
                    tickandlp.Add(mss);
                    spacingand.Add(mss - last);
                    last = mss;
                    double msv = v + subMinorTickDiff;
                    dbTicksand.Add(msv);
                    tickStringand.Add(LabelFormatter(AxisMapper(msv), AxisMapper(m), MaxDecimals));
                }
                // Runs one interval past the end so the last visible tick still gets a spacing
                // entry.
                if (dbTick >= displayLength + ticksInterval) break;
            }

            // Pairing stops at the shortest list, so with the skip applied each position pairs
            // with the gap to its predecessor.
            return CreateTickDefs(
              tickandlp.Skip(LabelPosition == PBLabelPosition.Centered ? 1 : 0),
              spacingand,
              tickStringand.Skip(LabelPosition == PBLabelPosition.Centered ? 1 : 0)
              );
        }

        // Tick drawing for time variables.
        // Handles Relative, Real, Timespan (but not Erlang)
        private List<TickDef> AutoArrangeTicksTime()
        {
            double displayLength
              = position == PBAxesPosition.Left || position == PBAxesPosition.Right ? canvas.RenderSize.Height : canvas.RenderSize.Width;
              
            double widthPerDisplayUnit = Range.Span / displayLength;
      
            List<double> tickandlp = new List<double>();
            List<double> spacingand = new List<double>();
            List<double> dbTicksand = new List<double>();
            List<string> tickStringand = new List<string>();

            // Upper bound on ticks; each step size below is tried from finest to coarsest until
            // its count fits.
            int maxNumberOfTicks = (int)(displayLength / minSpacing);


            if (!IsRealTime) // Relative time
            {
                // Range is in hours; everything below works in whole seconds, so sub-second parts
                // of the limits are truncated toward zero.
                double RangeSpan = Range.Span * 3600.0; // [s]
                long lowerLimit = (long)(rangeMin * 3600.0); // [s]
                long upperLimit = (long)(rangeMax * 3600.0); // [s]

                if (RangeSpan < 30 * 60) // less than 30 minutes: consider seconds
                {
                    long[] seconds = new long[] { 1, 2, 5, 10, 15, 30, 60 };
                    int nOfTicksUseThis = 0;
                    int i = 0;
                    long intervalInSecond;
                    long firstShownTickPlace;
                    do
                    {
                        // The interval to consider: seconds
                        intervalInSecond = seconds[i];

                        // Make the first tick right after or exactly at the lower limit - that is a multiple of the interval - (or at the beginning of the axis if the lower limit is negative)
                        firstShownTickPlace = (lowerLimit / intervalInSecond) * intervalInSecond;
                        while (firstShownTickPlace < lowerLimit) firstShownTickPlace += intervalInSecond; // OK

                        // Count the number of ticks that would be generated by this interval
                        nOfTicksUseThis = 1;
                        // Counts one more than the ticks actually drawn, making the fit test
                        // slightly stricter than the drawn count.
                        long positionKoll = firstShownTickPlace;
                        while (positionKoll <= upperLimit)
                        {
                            positionKoll += intervalInSecond;
                            nOfTicksUseThis++;
                        }

                        ++i;
                    }
                    while (nOfTicksUseThis > maxNumberOfTicks && i < seconds.Length);


                    // If even the coarsest step did not fit, this band is abandoned and the next
                    // coarser band is tried.
                    if (i < seconds.Length)
                    {
                        // Use this interval for drawing ticks
                        long roundedLimit;
                        // Start at the first multiple of intervalInSeconds:
                        roundedLimit = firstShownTickPlace;
                        while (roundedLimit <= upperLimit)
                        {
                            // Calculate in which way, if any, it should be communicated in the UI
                            double ticksTimePosition = (roundedLimit / 3600.0 - Range.min) / widthPerDisplayUnit;
                            dbTicksand.Add(ticksTimePosition);

                            // Make a string representation of the tick value
                            if (roundedLimit >= 0)
                                tickStringand.Add(string.Format("{0:D}:{1:D2}", roundedLimit / 60, roundedLimit % 60));
                            else
                                tickStringand.Add(string.Format("-{0:D}:{1:D2}", Math.Abs(roundedLimit) / 60, Math.Abs(roundedLimit) % 60));

                            // Also make information about vertical position and space
                            spacingand.Add(intervalInSecond / 3600.0 / widthPerDisplayUnit);

                            // Prepare for processing next tick:

                            // First, increase the time tick value:
                            roundedLimit += intervalInSecond;
                        }

                        AxesTimeUnitLable = Xlator.XI("8992c7f8-8290-411e-96c0-f7186c42ca63", "Relativ tid (min:sek)"); //"Relative time (min:sec)";
                        return CreateTickDefs(dbTicksand as IEnumerable<double>, spacingand as IEnumerable<double>, tickStringand as IEnumerable<string>);
                    }
                }

                if (RangeSpan < 30 * 3600) // less than 30 hours: consider minutes
                {
                    long[] minutes = new long[] { 1, 2, 5, 10, 15, 30, 60 };
                    int nOfTicksUseThis = 0;
                    int i = 0;
                    long intervalInSecond;
                    long firstShownTickPlace;
                    do
                    {
                        // The interval to consider: minutes
                        intervalInSecond = minutes[i] * 60;

                        // Make the first tick right after or exactly at the lower limit - that is a multiple of the interval - (or at the beginning of the axis if the lower limit is negative)
                        firstShownTickPlace = (lowerLimit / intervalInSecond) * intervalInSecond;
                        while (firstShownTickPlace < lowerLimit) firstShownTickPlace += intervalInSecond;

                        // Count the number of ticks that would be generated by this interval
                        nOfTicksUseThis = 1;
                        long positionKoll = firstShownTickPlace;
                        while (positionKoll <= upperLimit)
                        {
                            positionKoll += intervalInSecond;
                            nOfTicksUseThis++;
                        }

                        ++i;
                    }
                    while (nOfTicksUseThis > maxNumberOfTicks && i < minutes.Length);

                    if (i < minutes.Length)
                    {
                        // Use this interval for drawing ticks
                        long roundedLimit;
                        // Start at the first multiple of intervalInSeconds:
                        roundedLimit = firstShownTickPlace;
                        while (roundedLimit <= upperLimit)
                        {
                            // Calculate in which way, if any, it should be communicated in the UI
                            double ticksTimePosition = (roundedLimit / 3600.0 - Range.min) / widthPerDisplayUnit;
                            dbTicksand.Add(ticksTimePosition);

                            // Make a string representation of the tick value
                            if (roundedLimit >= 0)
                                tickStringand.Add(string.Format("{0:D}:{1:D2}", roundedLimit / 60 / 60, roundedLimit / 60 % 60));
                            else
                                tickStringand.Add(string.Format("-{0:D}:{1:D2}", Math.Abs(roundedLimit) / 60 / 60, Math.Abs(roundedLimit / 60) % 60));

                            // Also make information about vertical position and space
                            spacingand.Add(intervalInSecond / 3600.0 / widthPerDisplayUnit);

                            // Prepare for processing next tick:

                            // First, increase the time tick value:
                            roundedLimit += intervalInSecond;
                        }

                        AxesTimeUnitLable = Xlator.XI("9408bfd3-61ca-4f96-8c49-2f55acdfee22", "Relativ tid (tim:min)"); //"Relative time (hours:min)";

                        return CreateTickDefs(dbTicksand as IEnumerable<double>, spacingand as IEnumerable<double>, tickStringand as IEnumerable<string>);
                    }
                }

                if (RangeSpan < 30 * 24 * 3600) // less than 30 days: consider hours
                {
                    long[] hours = new long[] { 1, 2, 4, 6, 12, 24 };
                    int nOfTicksUseThis = 0;
                    int i = 0;
                    long intervalInSecond;
                    long firstShownTickPlace;
                    do
                    {
                        // The interval to consider: hours
                        intervalInSecond = hours[i] * 60 * 60;

                        // Make the first tick right after or exactly at the lower limit - that is a multiple of the interval - (or at the beginning of the axis if the lower limit is negative)
                        firstShownTickPlace = (lowerLimit / intervalInSecond) * intervalInSecond;
                        while (firstShownTickPlace < lowerLimit) firstShownTickPlace += intervalInSecond;

                        // Count the number of ticks that would be generated by this interval
                        nOfTicksUseThis = 1;
                        long positionKoll = firstShownTickPlace;
                        while (positionKoll <= upperLimit)
                        {
                            positionKoll += intervalInSecond;
                            nOfTicksUseThis++;
                        }

                        ++i;
                    }
                    while (nOfTicksUseThis > maxNumberOfTicks && i < hours.Length);

                    if (i < hours.Length)
                    {
                        // Use this interval for drawing ticks
                        long roundedLimit;
                        // Start at the first multiple of intervalInSeconds:
                        roundedLimit = firstShownTickPlace;
                        while (roundedLimit <= upperLimit)
                        {
                            // Calculate in which way, if any, it should be communicated in the UI
                            double ticksTimePosition = (roundedLimit / 3600.0 - Range.min) / widthPerDisplayUnit;
                            dbTicksand.Add(ticksTimePosition);

                            // Make a string representation of the tick value
                            if (roundedLimit >= 0)
                                tickStringand.Add(string.Format("{0:D}:{1:D2}", roundedLimit / 60 / 60 / 24, roundedLimit / 3600 % 24));
                            else
                                tickStringand.Add(string.Format("-{0:D}:{1:D2}", Math.Abs(roundedLimit) / 60 / 60 / 24, Math.Abs(roundedLimit / 3600) % 24));

                            // Also make information about vertical position and space
                            spacingand.Add(intervalInSecond / 3600.0 / widthPerDisplayUnit);

                            // Prepare for processing next tick:

                            // First, increase the time tick value:
                            roundedLimit += intervalInSecond;
                        }

                        AxesTimeUnitLable = Xlator.XI("45b2f7a8-4f1d-403d-b01f-4188b7f9f9d3", "Relativ tid (dygn:tim)"); //"Relative time (days:hours)";

                        return CreateTickDefs(dbTicksand as IEnumerable<double>, spacingand as IEnumerable<double>, tickStringand as IEnumerable<string>);
                    }
                }

                // More than 30 days
                {
                    // Last band always draws, even if the coarsest step still exceeds the tick
                    // budget.
                    long[] days = new long[] { 1, 2, 5, 10, 20, 50, 100, 200, 500, 1000, 2000, 5000 };
                    int nOfTicksUseThis = 0;
                    int i = 0;
                    long intervalInSecond;
                    long firstShownTickPlace;
                    do
                    {
                        // The interval to consider in days
                        intervalInSecond = days[i] * 60 * 60 * 24;

                        // Make the first tick right after or exactly at the lower limit - that is a multiple of the interval - (or at the beginning of the axis if the lower limit is negative)
                        firstShownTickPlace = (lowerLimit / intervalInSecond) * intervalInSecond;
                        while (firstShownTickPlace < lowerLimit) firstShownTickPlace += intervalInSecond;


                        // Count the number of ticks that would be generated by this interval
                        nOfTicksUseThis = 1;
                        long positionKoll = firstShownTickPlace;
                        while (positionKoll <= upperLimit)
                        {
                            positionKoll += intervalInSecond;
                            nOfTicksUseThis++;
                        }

                        ++i;
                    }
                    while (nOfTicksUseThis > maxNumberOfTicks && i < days.Length);

                    // Use this interval for drawing ticks
                    long roundedLimit;
                    // Start at the first multiple of intervalInSeconds:
                    roundedLimit = firstShownTickPlace;
                    while (roundedLimit <= upperLimit)
                    {
                        // No sub ticks since it is too difficult to overview the time
                        double ticksTimePosition = (roundedLimit / 3600.0 - Range.min) / widthPerDisplayUnit;
                        dbTicksand.Add(ticksTimePosition);
                        tickStringand.Add(string.Format("{0}", roundedLimit / 60 / 60 / 24));
                        spacingand.Add(intervalInSecond / 3600.0 / widthPerDisplayUnit);

                        roundedLimit += intervalInSecond;
                    }

                    AxesTimeUnitLable = Xlator.XI("b430c22c-5375-473b-973b-26f5796624a9", "Relativ tid(dygn)"); //"Relative time (days)";

                    return CreateTickDefs(dbTicksand as IEnumerable<double>, spacingand as IEnumerable<double>, tickStringand as IEnumerable<string>);
                }
            }
            else // Real time
            {
                // In real time, axis values are hours added to this offset to obtain calendar
                // times.
                DateTime realLimit = RealTimeOffset;

                double RangeSpan = Range.Span * 3600.0; // [s]
                DateTime lowerDTLimit = realLimit + TimeSpan.FromHours(rangeMin);
                DateTime upperDTLimit = realLimit + TimeSpan.FromHours(rangeMax);

                if (RangeSpan < 30 * 60) // less than 30 minutes: consider seconds
                {
                    long[] seconds = new long[] { 1, 2, 5, 10, 15, 30, 60 };
                    int nOfTicksUseThis = 0;
                    int i = 0;
                    long intervalInSecond;
                    // Starts from the whole minute of the lower limit so seconds ticks align to
                    // round clock times.
                    DateTime firstShownTickPlace = new DateTime(lowerDTLimit.Year, lowerDTLimit.Month, lowerDTLimit.Day, lowerDTLimit.Hour, lowerDTLimit.Minute, 0);
                    do
                    {
                        // The interval to consider: seconds
                        intervalInSecond = seconds[i];

                        // Make the first tick right after or exactly at the lower limit - that is a multiple of the interval - (or at the beginning of the axis if the lower limit is negative)
                        while (firstShownTickPlace < lowerDTLimit) firstShownTickPlace = firstShownTickPlace + TimeSpan.FromSeconds(intervalInSecond); // OK

                        // Count the number of ticks that would be generated by this interval
                        nOfTicksUseThis = 1;
                        DateTime positionKoll = firstShownTickPlace;
                        while (positionKoll <= upperDTLimit)
                        {
                            positionKoll += TimeSpan.FromSeconds(intervalInSecond);
                            nOfTicksUseThis++;
                        }

                        ++i;
                    }
                    while (nOfTicksUseThis > maxNumberOfTicks && i < seconds.Length);


                    if (i < seconds.Length)
                    {
                        // Use this interval for drawing ticks
                        DateTime roundedDTLimit;
                        // Start at the first multiple of intervalInSeconds:
                        roundedDTLimit = firstShownTickPlace;
                        while (roundedDTLimit <= upperDTLimit)
                        {
                            // Calculate in which way, if any, it should be communicated in the UI
                            double ticksTimePosition = ((roundedDTLimit - realLimit).TotalHours - Range.min) / widthPerDisplayUnit;
                            dbTicksand.Add(ticksTimePosition);

                            // Make a string representation of the tick value
                            tickStringand.Add(VarDefDT.GetRealDateString(roundedDTLimit) + " " + VarDefDT.GetRealTimeString(roundedDTLimit));

                            // Also make information about vertical position and space
                            spacingand.Add(intervalInSecond / 3600.0 / widthPerDisplayUnit);

                            // Prepare for processing next tick:

                            // First, increase the time tick value:
                            roundedDTLimit += TimeSpan.FromSeconds(intervalInSecond);
                        }

                        AxesTimeUnitLable = Xlator.XI("751f74ce-4c77-43b5-9b19-64ace1b5dd2c", "Realtid"); //"Real time";
                        return CreateTickDefs(dbTicksand as IEnumerable<double>, spacingand as IEnumerable<double>, tickStringand as IEnumerable<string>);
                    }
                }

                if (RangeSpan < 30 * 3600) // less than 30 hours: consider minutes
                {
                    long[] minutes = new long[] { 1, 2, 5, 10, 15, 30, 60 };
                    int nOfTicksUseThis = 0;
                    int i = 0;
                    long intervalInSecond;
                    // Minute ticks start from the whole hour.
                    DateTime firstShownTickPlace = new DateTime(lowerDTLimit.Year, lowerDTLimit.Month, lowerDTLimit.Day, lowerDTLimit.Hour, 0, 0);
                    do
                    {
                        // The interval to consider: minutes
                        intervalInSecond = minutes[i] * 60;

                        // Make the first tick right after or exactly at the lower limit - that is a multiple of the interval - (or at the beginning of the axis if the lower limit is negative)
                        while (firstShownTickPlace < lowerDTLimit) firstShownTickPlace = firstShownTickPlace + TimeSpan.FromSeconds(intervalInSecond);

                        // Count the number of ticks that would be generated by this interval
                        nOfTicksUseThis = 1;
                        DateTime positionKoll = firstShownTickPlace;
                        while (positionKoll <= upperDTLimit)
                        {
                            positionKoll += TimeSpan.FromSeconds(intervalInSecond);
                            nOfTicksUseThis++;
                        }

                        ++i;
                    }
                    while (nOfTicksUseThis > maxNumberOfTicks && i < minutes.Length);

                    if (i < minutes.Length)
                    {
                        // Use this interval for drawing ticks
                        DateTime roundedLimit;
                        // Start at the first multiple of intervalInSeconds:
                        roundedLimit = firstShownTickPlace;
                        while (roundedLimit <= upperDTLimit)
                        {
                            // Calculate in which way, if any, it should be communicated in the UI
                            double ticksTimePosition = ((roundedLimit - realLimit).TotalHours - Range.min) / widthPerDisplayUnit;
                            dbTicksand.Add(ticksTimePosition);

                            // Make a string representation of the tick value
                            tickStringand.Add(VarDefDT.GetRealDateString(roundedLimit) + " " + VarDefDT.GetRealTimeString(roundedLimit));

                            // Also make information about vertical position and space
                            spacingand.Add(intervalInSecond / 3600.0 / widthPerDisplayUnit);

                            // Prepare for processing next tick:

                            // First, increase the time tick value:
                            roundedLimit += TimeSpan.FromSeconds(intervalInSecond);
                        }

                        AxesTimeUnitLable = Xlator.XI("bb37ae4a-7367-4a63-a0f6-eb78e68ed43d", "Realtid"); //"Real time";
                        return CreateTickDefs(dbTicksand as IEnumerable<double>, spacingand as IEnumerable<double>, tickStringand as IEnumerable<string>);
                    }
                }

                if (RangeSpan < 30 * 24 * 3600) // less than 30 days: consider hours
                {
                    long[] hours = new long[] { 1, 2, 4, 6, 12, 24 };
                    int nOfTicksUseThis = 0;
                    int i = 0;
                    long intervalInSecond;
                    // Hour ticks start from midnight of the lower limit's day.
                    DateTime firstShownTickPlace = new DateTime(lowerDTLimit.Year, lowerDTLimit.Month, lowerDTLimit.Day, 0, 0, 0);
                    do
                    {
                        // The interval to consider: hours
                        intervalInSecond = hours[i] * 60 * 60;

                        // Make the first tick right after or exactly at the lower limit - that is a multiple of the interval - (or at the beginning of the axis if the lower limit is negative)
                        while (firstShownTickPlace < lowerDTLimit) firstShownTickPlace = firstShownTickPlace + TimeSpan.FromSeconds(intervalInSecond);

                        // Count the number of ticks that would be generated by this interval
                        nOfTicksUseThis = 1;
                        DateTime positionKoll = firstShownTickPlace;
                        while (positionKoll <= upperDTLimit)
                        {
                            positionKoll += TimeSpan.FromSeconds(intervalInSecond);
                            nOfTicksUseThis++;
                        }

                        ++i;
                    }
                    while (nOfTicksUseThis > maxNumberOfTicks && i < hours.Length);

                    if (i < hours.Length)
                    {
                        // Use this interval for drawing ticks
                        DateTime roundedLimit;
                        // Start at the first multiple of intervalInSeconds:
                        roundedLimit = firstShownTickPlace;
                        while (roundedLimit <= upperDTLimit)
                        {
                            // Calculate in which way, if any, it should be communicated in the UI
                            double ticksTimePosition = ((roundedLimit - realLimit).TotalHours - Range.min) / widthPerDisplayUnit;
                            dbTicksand.Add(ticksTimePosition);

                            // Make a string representation of the tick value
                            tickStringand.Add(VarDefDT.GetRealDateString(roundedLimit) + " " + VarDefDT.GetRealTimeString(roundedLimit));

                            // Also make information about vertical position and space
                            spacingand.Add(intervalInSecond / 3600.0 / widthPerDisplayUnit);

                            // Prepare for processing next tick:

                            // First, increase the time tick value:
                            roundedLimit += TimeSpan.FromSeconds(intervalInSecond);
                        }

                        AxesTimeUnitLable = Xlator.XI("9ead9f59-c4fe-49f6-89d8-8644361d0dd6", "Realtid"); //"Real time";

                        return CreateTickDefs(dbTicksand as IEnumerable<double>, spacingand as IEnumerable<double>, tickStringand as IEnumerable<string>);
                    }
                }

                // More than 30 days
                {
                    // Day steps move in fixed 24-hour units, so 30, 365 and multiples only
                    // approximate months and years.
                    long[] days = new long[] { 1, 2, 4, 7, 14, 21, 28, 30, 60, 90, 180, 365, 2 * 365, 4 * 365, 8 * 365, 16 * 365 };
                    int nOfTicksUseThis = 0;
                    int i = 0;
                    long intervalInSecond;
                    DateTime firstShownTickPlace = new DateTime(lowerDTLimit.Year, lowerDTLimit.Month, lowerDTLimit.Day, 0, 0, 0);
                    do
                    {
                        // The interval to consider in days
                        intervalInSecond = days[i] * 60 * 60 * 24;

                        // Make the first tick right after or exactly at the lower limit - that is a multiple of the interval - (or at the beginning of the axis if the lower limit is negative)
                        while (firstShownTickPlace < lowerDTLimit) firstShownTickPlace = firstShownTickPlace + TimeSpan.FromSeconds(intervalInSecond);


                        // Count the number of ticks that would be generated by this interval
                        nOfTicksUseThis = 1;
                        DateTime positionKoll = firstShownTickPlace;
                        while (positionKoll <= upperDTLimit)
                        {
                            positionKoll += TimeSpan.FromSeconds(intervalInSecond);
                            nOfTicksUseThis++;
                        }

                        ++i;
                    }
                    while (nOfTicksUseThis > maxNumberOfTicks && i < days.Length);

                    // Use this interval for drawing ticks
                    DateTime roundedDTLimit;
                    // Start at the first multiple of intervalInSeconds:
                    roundedDTLimit = firstShownTickPlace;
                    while (roundedDTLimit <= upperDTLimit)
                    {
                        // No sub ticks since it is too difficult to overview the time
                        double ticksTimePosition = ((roundedDTLimit - realLimit).TotalHours - Range.min) / widthPerDisplayUnit;
                        dbTicksand.Add(ticksTimePosition);
                        tickStringand.Add(VarDefDT.GetRealDateString(roundedDTLimit) + " " + VarDefDT.GetRealTimeString(roundedDTLimit));
                        spacingand.Add(intervalInSecond / 3600.0 / widthPerDisplayUnit);

                        roundedDTLimit += TimeSpan.FromSeconds(intervalInSecond);
                    }

                    AxesTimeUnitLable = Xlator.XI("50345885-b042-4596-a092-f967407011b0", "Realtid"); //"Real time";

                    return CreateTickDefs(dbTicksand as IEnumerable<double>, spacingand as IEnumerable<double>, tickStringand as IEnumerable<string>);
                }
            }
        }

        /// <summary>
        /// Labels come from Labels cyclically when given, otherwise from the formatter using the
        /// mean mapped gap to neighbouring ticks as precision.
        /// </summary>
        private List<TickDef> ArrangePredefinedTicks()
        {
            double displayLength
              = position == PBAxesPosition.Left || position == PBAxesPosition.Right ? canvas.RenderSize.Height : canvas.RenderSize.Width;

            double widthPerDisplayUnit = Range.Span / displayLength;
            List<double> displayPositions = new List<double>();
            List<double> displaySpacings = new List<double>();
            List<double> mappedTicks = new List<double>();
            List<string> displayLabels = new List<string>();
            double lastDisplayPosition = double.NaN;

            for (int i = 0; i < ticks.Length; i++)
            {
                double mappedSpacing = 0;
                int neighbourCount = 0;
                if (i > 0)
                {
                    mappedSpacing += AxisMapper(ticks[i]) - AxisMapper(ticks[i - 1]);
                    neighbourCount++;
                }
                if (i < ticks.Length - 1)
                {
                    mappedSpacing += AxisMapper(ticks[i + 1]) - AxisMapper(ticks[i]);
                    neighbourCount++;
                }
                // End ticks have one neighbour, inner ticks two; a single tick leaves the
                // precision at zero.
                if (neighbourCount > 0) mappedSpacing /= neighbourCount;

                double tick = ticks[i];
                mappedTicks.Add(tick);

                string displayLabel = labels != null ? labels[i % labels.Length] : LabelFormatter(AxisMapper(tick), mappedSpacing, MaxDecimals);
                displayLabels.Add(displayLabel);

                double tickpos = (tick - Range.min) / widthPerDisplayUnit;
                displayPositions.Add(tickpos);

                if (!double.IsNaN(lastDisplayPosition))
                    displaySpacings.Add(tickpos - lastDisplayPosition);

                lastDisplayPosition = tickpos;
            }
            // The last tick reuses the previous gap so every position has a spacing; with fewer
            // than two ticks the list is empty and nothing is drawn.
            if (displaySpacings.Count > 0) displaySpacings.Add(displaySpacings.Last());

            return CreateTickDefs(displayPositions, displaySpacings, displayLabels);
        }

        private List<TickDef> CreateTickDefs(IEnumerable<double> displayPositions, IEnumerable<double> displaySpacings, IEnumerable<string> displayLabels)
        {
            // Centered labels straddle the tick, so each label takes the smaller of its own and
            // the previous gap to avoid overlapping a neighbour.
            if (LabelPosition == PBLabelPosition.Centered)
            {
                double lastS = double.PositiveInfinity;
                // Copied into a list because the lambda carries state and would give different
                // results if the sequence were enumerated twice.
                displaySpacings = new List<double>(displaySpacings.Select(s =>
                {
                    double ms = Math.Min(s, lastS);
                    lastS = s;
                    return ms;
                }));
            }

            IEnumerator<double> displayPositionEnumerator = displayPositions.GetEnumerator();
            IEnumerator<double> displaySpacingEnumerator = displaySpacings.GetEnumerator();
            IEnumerator<string> displayLabelEnumerator = displayLabels.GetEnumerator();

            List<TickDef> tickDefs = new List<TickDef>();
            // The spacing sequence drives the loop; positions and labels must be at least as long.
            while (displaySpacingEnumerator.MoveNext())
            {
                displayPositionEnumerator.MoveNext();
                displayLabelEnumerator.MoveNext();

                double displayPosition = displayPositionEnumerator.Current;
                double displaySpacing = displaySpacingEnumerator.Current;
                string label = displayLabelEnumerator.Current;

                tickDefs.Add(new TickDef(displayPosition, displaySpacing, label));
            }
            return tickDefs;
        }

        private void UpdateTransforms()
        {
            switch (position)
            {
                case PBAxesPosition.Top:
                    tickTransform = Transform.Identity;
                    break;
                case PBAxesPosition.Bottom:
                    // Flips ticks vertically so a bottom axis draws them upward toward the plot.
                    tickTransform = new MatrixTransform(1, 0, 0, -1, 0, 0);
                    break;
                case PBAxesPosition.Left:
                    // Rotates the vertical tick shape to lie horizontally for side axes; Left and
                    // Right differ in which way it points.
                    tickTransform = new MatrixTransform(0, -1, 1, 0, 0, 0);
                    break;
                case PBAxesPosition.Right:
                    tickTransform = new MatrixTransform(0, -1, -1, 0, 0, 0);
                    break;
            }

            switch (LabelOrientation)
            {
                case Orientation.Horizontal:
                    labelTransform = Transform.Identity;
                    break;
                case Orientation.Vertical:
                    labelTransform = new MatrixTransform(0, -1, 1, 0, 0, 0);
                    break;
            }
        }

        private void AddTick(double displayPosition)
        {
            if (tickFactory != null)
            {
                double length;
                // Ticks span the full thickness of the control across the axis.
                if (position == PBAxesPosition.Top || position == PBAxesPosition.Bottom)
                    length = this.RenderSize.Height;
                else
                    length = this.RenderSize.Width;

                Shape tick = TickFactory(length, this.Foreground);
                tick.LayoutTransform = tickTransform;
                if (position == PBAxesPosition.Top || position == PBAxesPosition.Bottom)
                    Canvas.SetLeft(tick, displayPosition);
                else
                    Canvas.SetBottom(tick, displayPosition);

                this.canvas.Children.Add(tick);
            }
        }

        private void AddLabel(double displayPosition, double spacing, string labelText)
        {
            if (isLabeled == false) return;

            TextBlock label = new TextBlock();
            label.Margin = new Thickness(0);
            label.TextAlignment = labelAlignment;
            label.Foreground = this.Foreground;
            label.Text = labelText;
            canvas.Children.Add(label);

            double labelDisplayLength;
            // When the text runs along the axis, its width is the tick spacing; otherwise it runs
            // across, so its length along the axis is the measured text height.
            if ((LabelOrientation == Orientation.Horizontal && (Position == PBAxesPosition.Top || Position == PBAxesPosition.Bottom) ||
              LabelOrientation == Orientation.Vertical && (Position == PBAxesPosition.Left || Position == PBAxesPosition.Right)))
            {
                label.Width = spacing;
                labelDisplayLength = spacing;
            }
            else
            {
                if (Position == PBAxesPosition.Top || Position == PBAxesPosition.Bottom)
                    label.Width = this.Height;
                else
                    label.Width = this.Width;

                // Measured with unlimited space because the label is not laid out yet and
                // DesiredSize is needed now.
                label.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                labelDisplayLength = label.DesiredSize.Height;
            }
            label.LayoutTransform = labelTransform;

            double labelDisplayPosition;
            switch (labelPosition)
            {
                case PBLabelPosition.Before:
                    labelDisplayPosition = displayPosition - labelDisplayLength;
                    break;
                case PBLabelPosition.After:
                    labelDisplayPosition = displayPosition;
                    break;
                default:
                    labelDisplayPosition = displayPosition - labelDisplayLength / 2;
                    break;
            }

            if (position == PBAxesPosition.Top || position == PBAxesPosition.Bottom)
            {
                Canvas.SetLeft(label, labelDisplayPosition);
            }
            else
            {
                Canvas.SetBottom(label, labelDisplayPosition);
            }
        }

        public static Shape PointedTickFactory(double tickLength, Brush brush)
        {
            return new Polygon()
            {
                Points = { new Point(-2, 0), new Point(2, 0), new Point(0, tickLength) },
                Fill = brush
            };
        }

        public static Shape LineTickFactory(double tickLength, Brush brush)
        {
            Line tick = new Line();
            tick.SetValue(RenderOptions.EdgeModeProperty, EdgeMode.Aliased);
            tick.X1 = tick.X2 = 0;
            tick.Y1 = 0;
            tick.Y2 = tickLength;
            tick.Stroke = brush;
            return tick;
        }

        internal static string LinearNumberFormatter(double number, double precision, int maxDecimals)
        {
            // Decimals grow with finer precision, capped at maxDecimals. Example: precision 0.05
            // gives ceil(1.3) = 2 decimals; precision 10 gives 0.
            return string.Format(VariableHandler.NFI, " {0:F" + Math.Min(maxDecimals, Math.Ceiling(Math.Max(0, -Math.Log10(precision)))) + "} ", number);
        }

        internal static string LogarithmicNumberFormatter(double number, double precision, int maxDecimals)
        {
            // Precision and decimal limit are ignored; the number is printed in default form.
            return string.Format(VariableHandler.NFI, " {0} ", number);
        }
    }
}
