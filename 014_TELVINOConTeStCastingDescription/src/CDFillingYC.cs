/*
 * Models how an outer filling of a polygonal block advances over time and derives when it is
 * finished. The settings pick one of three calculators through GetFTCalc. Each calculator maps a y
 * coordinate of the block to the hour at which the filling reaches it, and its GetTotalTime gives
 * the hour at which BoundRect.P2.Y is reached. CheckFillingTime runs the chosen calculator and
 * stores the duration in ReadyAfterHours, which StopTime and GetRepDescr read, so these show 0 or
 * an old value until it has run. CheckForComputation calls it and turns any failure into error
 * text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Misc;

namespace TELVINO.ConTeSt.CastingDescription
{
    /// <summary>
    /// Yttre påfyllning
    /// </summary>
    [CanonicalTarget("61044FA8-78A5-41B7-9F5E-88D2261C11D8", Scope.Whole)]
    public class CDFillingYC
    {
        /// <summary>
        /// Påfyllningstyp
        /// </summary>
        [CanonicalTarget("FE74446C-91D0-4688-87E9-FC25EE69E110", Scope.Whole)]
        public enum FillingType
        {
            /// <summary>
            /// Omgående
            /// </summary>
            Instant=0,
            /// <summary>
            /// Höjdhastighet
            /// </summary>
            HeightSpeed,
            /// <summary>
            /// Volymhastighet
            /// </summary>
            VolumeSpeed
        }

        /// <summary>
        /// The polygon being filled; its vertices P(i), Count and BoundRect are what
        /// CanFillByVolume and every calculator except the instant one read.
        /// </summary>
        SGBlock Block;
        /// <summary>
        /// Påfyllningstyp
        /// </summary>
        public FillingType Type { get; set; }

        /// <summary>
        /// Starttid
        /// </summary>
        public RRTimeGO StartTime { get; set; }

        /// <summary>
        /// Snabbhet uttryckt i höjdhastighet
        /// </summary>
        public double HeightSpeed { get; set; }


        /// <summary>
        /// Beräknat färdigtid relativt starttid
        /// </summary>
        public double ReadyAfterHours { get; private set; }

        /// <summary>
        /// Klar
        /// </summary>
        public double StopTime { get { return StartTime.RelTotalHours + ReadyAfterHours; } }

        /// <summary>
        /// Längd av strukturen i z-riktningen (Antas vara oändligt)
        /// </summary>
        public double StructureLength { get; set; }

        /// <summary>
        /// Snabbhet uttryckt i volym/timme
        /// </summary>
        public double VolumeSpeed { get; set; }

        /// <summary>
        /// Sets nothing, so Block is null and StartTime is null, unlike after the public
        /// constructor; CanFillByVolume, GetFTCalc and StopTime all dereference them.
        /// </summary>
        protected CDFillingYC(CanonicalTargetAttribute ct)
        { }

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="block"></param>
        public CDFillingYC(SGBlock block)
        {
            // Defaults: instant filling at relative time zero, with speed values ready in case the
            // type is switched later.
            Block = block;
            Type = FillingType.Instant;
            StartTime = new RRTimeGO(0,0,0,0);
            HeightSpeed = .5;
            StructureLength = 10;
            VolumeSpeed = 15;
        }


        /// <summary>
        /// Bestäm om är möjligt att använda volymhastighet för påfyllning
        /// </summary>
        /// <returns></returns>
        public bool CanFillByVolume()
        {
            // Searches for the first vertex lying on BoundRect.P1.Y, the edge where filling
            // starts; if no vertex matches exactly, the block is rejected.
            double maxy = Block.BoundRect.P1.Y;
            int maxp;
            for (maxp = 0; maxp < Block.Count; maxp++)
                if (Block.P(maxp).Y == maxy)
                    break;
            if (maxp >= Block.Count)
                return false;
            // Walks forward from that vertex while y does not decrease, so incp ends at the last
            // vertex of the forward chain.
            int incp = maxp;
            while (Block.P((incp + 1) % Block.Count).Y >= Block.P(incp).Y)
                incp = (incp + 1) % Block.Count;
            // Walks backward while y does not decrease, stopping before it would step onto incp.
            int decp = maxp;
            while (Block.P((decp - 1+Block.Count) % Block.Count).Y >= Block.P(decp).Y && (decp - 1+Block.Count) % Block.Count != incp)
                decp = (decp - 1 + Block.Count) % Block.Count;
            // True only when the two chains meet, so they cover every vertex and each horizontal
            // line cuts the block in one interval. For the rectangle (0,0),(2,0),(2,3),(0,3) with
            // P1.Y = 0, incp ends at 3, decp stays at 0, and the vertex before 0 is 3, so the
            // result is true.
            return (decp - 1 + Block.Count) % Block.Count == incp;
        }

        /// <summary>
        /// Skapa mappning från tid till y-koordinat för blockets undersida
        /// </summary>
        /// <returns></returns>
        public AbsFillingTimeCalculator GetFTCalc()
        {
            // Returns null for volume filling on a block that CanFillByVolume rejects, and for any
            // unhandled type; CheckFillingTime treats null as failure.
            switch (Type)
            {
                case FillingType.Instant:
                    return new FTCalcInstant(StartTime.RelTotalHours);
                case FillingType.HeightSpeed:
                    return new FTCalcHeightSpeed(StartTime.RelTotalHours, HeightSpeed, Block);
                case FillingType.VolumeSpeed:
                    if (!CanFillByVolume())
                        return null;
                    return new FTCalcVolumeSpeed(StartTime.RelTotalHours, VolumeSpeed, StructureLength, Block);
            }
            return null;
        }

        /// <summary>
        /// Returns false when no calculator can be built; ReadyAfterHours then stays 0 because of
        /// the reset below.
        /// </summary>
        public bool CheckFillingTime()
        {
            ReadyAfterHours = 0;
            AbsFillingTimeCalculator ftcalc = GetFTCalc();
            if(ftcalc == null)
                return false;
            // Stores the duration relative to the start, because GetTotalTime returns an absolute
            // relative hour that includes StartTime.
            ReadyAfterHours =  ftcalc.GetTotalTime() - StartTime.RelTotalHours;
            return true;
        }

        /// <summary>
        /// Checks both the start time and the filling method, appending one message for each
        /// problem found, and recomputes ReadyAfterHours as a side effect.
        /// </summary>
        public virtual void CheckForComputation(List<string> errors,string name)
        {
            if (StartTime.IsBeforeOffset)
                errors.Add(string.Format("{0} : {1}", name, Xlator.X("Påfyllning startar före simuleringsstart")));
            if (!CheckFillingTime())
                errors.Add(string.Format("{0} : {1}", name, Xlator.X("Kan inte simulera påfyllning för blocket på det valda sättet.")));
        }

        /// <summary>
        /// Maps a y coordinate to the hour at which the filling level reaches it; GetTotalTime is
        /// the hour at which filling ends.
        /// </summary>
        public abstract class AbsFillingTimeCalculator
        {
            public abstract double GetTime(double y);
            public abstract double GetTotalTime();

        }
        /// <summary>
        /// The whole block is filled at once, so every y and the end share the start hour.
        /// </summary>
        public class FTCalcInstant : AbsFillingTimeCalculator
        {
            double StartTime;
            public FTCalcInstant(double starttime)
            {
                StartTime = starttime;
            }
            public override double GetTime(double y)
            {
                return StartTime;
            }
            public override double GetTotalTime()
            {
                return StartTime;
            }
        }

        /// <summary>
        /// The level rises at a constant height per hour from BoundRect.P1.Y to BoundRect.P2.Y.
        /// </summary>
        public class FTCalcHeightSpeed : AbsFillingTimeCalculator
        {
            double StartTime;
            double Speed;
            double StartY;
            double StopY;
            public FTCalcHeightSpeed(double starttime, double speed,SGBlock block)
            {
                StartTime = starttime;
                Speed = speed;
                StartY = block.BoundRect.P1.Y;
                StopY = block.BoundRect.P2.Y;
            }
            public override double GetTime(double y)
            {
                // Example: start 0, the default speed 0.5 and a block 3 high give 3 / 0.5 = 6
                // hours at P2.Y.
                return StartTime + (y - StartY) / Speed;
            }
            public override double GetTotalTime()
            {
                return GetTime(StopY);
            }
        }

        /// <summary>
        /// The volume rises at a constant rate. A table of (y, width) pairs along the block is
        /// integrated as trapezoids and multiplied by StructureLength to give volume.
        /// </summary>
        public class FTCalcVolumeSpeed : AbsFillingTimeCalculator
        {
            double StartTime;
            double Speed;
            double StructureLength;
            /// <summary>
            /// Pairs of (y, horizontal width of the block at y), in order from BoundRect.P1.Y to
            /// BoundRect.P2.Y; a key may repeat where a horizontal edge sits.
            /// </summary>
            List<KeyValuePair<double, double>> width = new List<KeyValuePair<double, double>>();

            public FTCalcVolumeSpeed(double starttime, double speed, double structurelength,SGBlock Block)
            {
                StartTime = starttime;
                Speed = speed;
                StructureLength = structurelength;

                double maxy = Block.BoundRect.P1.Y;
                double mole = Block.BoundRect.P2.Y;
                int maxp;
                for (maxp = 0; maxp < Block.Count; maxp++)
                    if (Block.P(maxp).Y == maxy)
                        break;
                // Leaves the table empty; CanFillByVolume makes the same vertex search, so
                // GetFTCalc does not build this calculator in that case.
                if (maxp >= Block.Count)
                    return;
                // Skips horizontal edges at the start so that incp and decp are the outer ends of
                // the starting edge, whose length is the first width.
                int incp = maxp;
                while (Block.P((incp + 1) % Block.Count).Y == Block.P(incp).Y)
                    incp = (incp + 1) % Block.Count;
                int decp = maxp;
                while (Block.P((decp - 1 + Block.Count) % Block.Count).Y == Block.P(decp).Y)
                    decp = (decp - 1 + Block.Count) % Block.Count;

                width.Add(new KeyValuePair<double, double>(maxy,Math.Abs(Block.P(incp).X - Block.P(decp).X)));
                int P1 = (incp + 1) % Block.Count;
                int P2 = (decp - 1 + Block.Count) % Block.Count;
                // Advances two cursors, P1 forward and P2 backward, until both sit on vertices at
                // BoundRect.P2.Y; the lower cursor moves each time.
                while (Block.P(P1).Y != mole || Block.P(P2).Y != mole)
                {
                    // Both cursors are at the same height, so the width is the distance between
                    // them and both advance.
                    if (Block.P(P1).Y == Block.P(P2).Y)
                    {
                        width.Add(new KeyValuePair<double, double>(Block.P(P1).Y, Math.Abs(Block.P(P1).X - Block.P(P2).X)));
                        incp = P1;
                        P1 = (P1 + 1) % Block.Count;
                        decp = P2;
                        P2 = (P2 - 1 + Block.Count) % Block.Count;
                    }
                    else if (Block.P(P1).Y < Block.P(P2).Y)
                    {
                        double y = Block.P(P1).Y;
                        // Interpolates the x of the opposite edge from decp to P2 at the height of
                        // P1; the width is the distance from P1 to that point.
                        double x = Block.P(P1).X - ((Block.P(P2).X - Block.P(decp).X) / (Block.P(P2).Y - Block.P(decp).Y) * (y - Block.P(decp).Y) + Block.P(decp).X);
                        width.Add(new KeyValuePair<double, double>(y, Math.Abs(x)));
                        incp = P1;
                        P1 = (P1 + 1) % Block.Count;
                    }
                    else
                    {
                        double y = Block.P(P2).Y;
                        // The mirror case: interpolates on the edge from incp to P1 at the height
                        // of P2.
                        double x = Block.P(P2).X - ((Block.P(P1).X - Block.P(incp).X) / (Block.P(P1).Y - Block.P(incp).Y) * (y - Block.P(incp).Y) + Block.P(incp).X);

                        width.Add(new KeyValuePair<double, double>(y, Math.Abs(x)));
                        decp = P2;
                        P2 = (P2 - 1 + Block.Count) % Block.Count;
                    }
                }
                // Closes the table with the width of the final edge at BoundRect.P2.Y.
                width.Add(new KeyValuePair<double, double>(mole, Math.Abs(Block.P(P1).X - Block.P(P2).X)));
            }
            public override double GetTime(double y)
            {
                // At or before the starting edge no volume is needed yet.
                if (y <= width[0].Key)
                    return StartTime;
                double sofar = 0;
                for (int i = 0; i < width.Count - 1; i++)
                {
                    // Skips zero-height segments from repeated keys, which would divide by zero in
                    // the slope.
                    if (width[i + 1].Key == width[i].Key)
                        continue;
                    if (y <= width[i + 1].Key)
                    {
                        // Interpolates the width m at y and adds the partial trapezoid up to y.
                        // For the 2-wide rectangle at y = 1.5 this adds 2 * 1.5 = 3, which is 3 *
                        // 10 / 15 = 2 hours with the default length and speed.
                        double k = (width[i + 1].Value - width[i].Value) / (width[i + 1].Key - width[i].Key);
                        double m = width[i].Value + k * (y - width[i].Key);
                        sofar += (width[i].Value + m) / 2 * (y - width[i].Key);
                        break;
                    }
                    else
                        sofar += (width[i].Value + width[i + 1].Value) / 2 * (width[i + 1].Key - width[i].Key);
                }
                // The area times the length gives the volume, and dividing that by the volume per
                // hour gives hours.
                return StartTime + sofar * StructureLength / Speed;
            }
            public override double GetTotalTime()
            {
                // Full trapezoid sum. For the 2 by 3 rectangle this is 6, which gives 6 * 10 / 15
                // = 4 hours after the start.
                double tot = 0;
                for (int i = 0; i < width.Count - 1; i++)
                {
                    if (width[i + 1].Key == width[i].Key)
                        continue;
                    tot += (width[i].Value + width[i + 1].Value) / 2 * (width[i + 1].Key - width[i].Key);
                }
                return StartTime + tot * StructureLength / Speed;
            }
        }

        /// <summary>
        /// Collects its parameters description
        /// </summary>
        /// <param name="listrows"></param>
        /// <param name="curtab"></param>
        public void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
        {
            listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.XI("7ba7c493-312a-4eb4-a544-ff8e8d075166", "Gjutning:"), curtab));
            listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.XI("d30d0a5a-3eed-4143-beb8-ceb735637d61", "Starttid : {0}"), StartTime.ToString()), curtab + 1));
            // Only the parameters that the chosen filling type actually uses are reported.
            switch (Type)
            {
                case FillingType.HeightSpeed:
                    MIReportTextRow.RepOut<double>(VariableHandler.FillingHeightSpeed, HeightSpeed, listrows, curtab + 1);
                    break;
                case FillingType.VolumeSpeed:
                    MIReportTextRow.RepOut<double>(VariableHandler.FillingVolumeSpeed, VolumeSpeed, listrows, curtab + 1);
                    MIReportTextRow.RepOut<double>(VariableHandler.StructureLength, StructureLength, listrows, curtab + 1);
                    break;
                case FillingType.Instant:
                    break;
            }
            // Shows the stored ReadyAfterHours, which is current only if CheckFillingTime has been
            // called after the settings last changed.
            listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.X("Klar efter : {0}"), VariableHandler.EventTimeDoubleH.FormatWithUnit(ReadyAfterHours)), curtab + 1));
        }
    }
}
