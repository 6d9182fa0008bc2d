/*
 * Describes how a block of a structure is filled with concrete over time, and turns that into a
 * function from height to time. CDFilling stores the chosen filling type and its parameters.
 * GetFTCalc builds the matching AbsFillingTimeCalculator, and CheckFillingTime asks it for the
 * total time and stores the result in StopTime. GetRepDescr then writes the settings and that stop
 * time as report rows. The volume-based calculator works only on a block outline that
 * CanFillByVolume accepts.
 */
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;
using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Misc;

namespace TELVINO.ConTeSt.CastingDescription
{
    [CanonicalTarget("61044FA8-78A5-41B7-9F5E-88D2261C11D8")]
    public class CDFilling
    {
        #region Abstract time calculator
        /// <summary>
        /// Maps a height y in the block to the time the concrete reaches it; GetTotalTime is the
        /// time at which the block is full.
        /// </summary>
        public abstract class AbsFillingTimeCalculator
        {
            public abstract double GetTime(double y);
            public abstract double GetTotalTime();
        }
        #endregion
        #region Instant filling
        /// <summary>
        /// The whole block fills at once, so every height and the total both give the start time.
        /// </summary>
        public class FTCalcInstant: AbsFillingTimeCalculator
        {
            private double StartTime;

            public FTCalcInstant(double starttime)
            {
                StartTime=starttime;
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
        #endregion
        #region Height speed filling
        /// <summary>
        /// Concrete rises at a constant vertical speed from the bottom to the top of the block's
        /// bounding rectangle.
        /// </summary>
        public class FTCalcHeightSpeed : AbsFillingTimeCalculator
        {
            private double StartTime;
            private double Speed;
            private double StartY;
            private double StopY;

            public FTCalcHeightSpeed(double starttime, double speed, SGBlock block)
            {
                StartTime = starttime;
                Speed = speed;
                // P1.Y is taken as the bottom and P2.Y as the top of the bounding rectangle.
                StartY = ((GAbsRect)block.BoundRect).P1.Y;
                StopY = ((GAbsRect)block.BoundRect).P2.Y;                
            }
            public override double GetTime(double y)
            {
                // Linear in y. With start 0, speed 0.5 and a block from y 0 to y 2, GetTime(1) is
                // 2 and GetTotalTime is 4. Heights below StartY give times before the start.
                return StartTime + (y - StartY) / Speed;
            }

            public override double GetTotalTime()
            {
                return GetTime(StopY);
            }
        }
        #endregion
        #region Volume speed filling
        /// <summary>
        /// Concrete is poured at a constant volume rate, so the level rises faster where the block
        /// is narrow. The constructor reduces the outline to a width-per-height table and GetTime
        /// integrates that table.
        /// </summary>
        public class FTCalcVolumeSpeed : AbsFillingTimeCalculator
        {
            private double StartTime;
            private double Speed;
            private double StructureLength;

            /// <summary>
            /// Pairs of (y, horizontal width at y), in non-decreasing y, from the bottom to the top
            /// of the block. A level can appear twice where one side of the outline has a
            /// horizontal edge.
            /// </summary>
            private List<KeyValuePair<double, double>> width = new List<KeyValuePair<double, double>>();            
            public FTCalcVolumeSpeed(double starttime, double speed, double structurelength, SGBlock Block)
            {
                StartTime = starttime;
                Speed = speed;
                StructureLength = structurelength;

                double starty = ((GAbsRect)Block.BoundRect).P1.Y;
                double stopy = ((GAbsRect)Block.BoundRect).P2.Y;

                // Finds the first vertex lying exactly on the bottom of the bounding rectangle; if
                // no vertex matches, the width table stays empty.
                int starti=0;
                int li = 0;
                for (; starti < Block.Count; starti++)
                {
                    if (Block.P(starti).Y == starty) break;
                }
                if(starti>=Block.Count) return;

                // From that vertex, li runs forward and ri runs backward along any horizontal
                // bottom edge, so the first width spans the whole flat base.
                for (li = starti;
                     Block.P((li+1) % Block.Count).Y==Block.P(li).Y;
                     li = (li+1) % Block.Count)
                { 
                }

                int ri;
                for (ri = starti;
                     Block.P((ri - 1 + Block.Count) % Block.Count).Y == Block.P(ri).Y;
                     ri = (ri - 1 + Block.Count) % Block.Count)
                {
                }                
                width.Add(new KeyValuePair<double, double>(starty, Math.Abs(Block.P(li).X - Block.P(ri).X)));

                // Two chains now climb the outline: uplidx forward from li and upridx backward
                // from ri, with li and ri kept as the lower ends of the current edges. Each pass
                // advances the chain whose next vertex is lower, and the loop ends when both next
                // vertices lie on the top.
                int uplidx = (li+1) % Block.Count;
                int upridx = (ri - 1 + Block.Count) % Block.Count;
                while (Block.P(uplidx).Y != stopy || Block.P(upridx).Y != stopy)
                {
                    // Both next vertices are at the same height, so the width is read directly and
                    // both chains step up.
                    if (Block.P(uplidx).Y == Block.P(upridx).Y)
                    {
                        width.Add(new KeyValuePair<double, double>(Block.P(uplidx).Y,
                                            Math.Abs(Block.P(uplidx).X - Block.P(upridx).X)));
                        li = uplidx;
                        uplidx = (uplidx + 1) % Block.Count;
                        ri = upridx;
                        upridx = (upridx - 1 + Block.Count) % Block.Count;
                    }
                    else if (Block.P(uplidx).Y < Block.P(upridx).Y)
                    {
                        // The left vertex is lower, so the right side's X at that height comes
                        // from linear interpolation on the edge from ri to upridx. Example: ri at
                        // (4,0), upridx at (6,4) and a left vertex at (0,2) give a right X of 5
                        // and a width of 5.
                        double localy = Block.P(uplidx).Y;
                        double localwidth=Block.P(uplidx).X - ((Block.P(upridx).X - Block.P(ri).X)
                                    / (Block.P(upridx).Y - Block.P(ri).Y) * (localy - Block.P(ri).Y) + Block.P(ri).X);
                        width.Add(new KeyValuePair<double, double>(localy, Math.Abs(localwidth)));
                        li = uplidx;
                        uplidx = (uplidx + 1) % Block.Count;
                    }
                    else
                    {
                        // Mirror case: the right vertex is lower, so the left edge from li to
                        // uplidx is interpolated.
                        double localy = Block.P(upridx).Y;
                        double localwidth = Block.P(upridx).X - ((Block.P(uplidx).X - Block.P(li).X)
                                    / (Block.P(uplidx).Y - Block.P(li).Y) * (localy - Block.P(li).Y) + Block.P(li).X);
                        width.Add(new KeyValuePair<double, double>(localy, Math.Abs(localwidth)));
                        ri = upridx;
                        upridx = (upridx - 1 + Block.Count) % Block.Count;
                    }
                }

                // The width at the top is taken between the two final vertices.
                width.Add(new KeyValuePair<double, double>(stopy,
                                            Math.Abs(Block.P(uplidx).X-Block.P(upridx).X)));
            }

            public override double GetTime(double y)
            {
                // At or below the bottom level the result is the start time.
                if (y <= width[0].Key)
                {
                    return StartTime;
                }
                // Trapezoid-rule area of the cross-section below y: full segments are summed, then
                // the partial segment containing y is added. Zero-height segments are skipped.
                // Above the top every segment is summed, so the total time is returned.
                double area = 0;
                for (int i = 0; i < width.Count - 1; i++)
                {
                    if (width[i + 1].Key != width[i].Key)
                    {
                        if (y <= width[i + 1].Key)
                        {
                            double slope = (width[i + 1].Value - width[i].Value) / (width[i + 1].Key - width[i].Key);
                            double localy = width[i].Value + slope * (y - width[i].Key);
                            area += (width[i].Value + localy) / 2 * (y - width[i].Key);
                            break;
                        }
                        else
                        {
                            area += (width[i].Value + width[i + 1].Value) / 2 * (width[i + 1].Key - width[i].Key);
                        }
                    }
                }
                // Area times StructureLength is the poured volume, which is divided by the volume
                // rate. Example: a rectangle of width 2 from y 0 to 3, with length 10 and speed
                // 15, gives for GetTime(1.5) an area of 3, a volume of 30 and a time of StartTime
                // + 2.
                return StartTime + area * StructureLength / Speed;
            }

            /// <summary>
            /// Same integration over the whole table; in the example above, an area of 6 gives
            /// StartTime + 4.
            /// </summary>
            public override double GetTotalTime()
            {
                double area = 0;
                for (int i = 0; i < width.Count - 1; i++)
                {
                    if (width[i + 1].Key != width[i].Key)
                    {
                        area += (width[i].Value + width[i + 1].Value) / 2 * (width[i + 1].Key - width[i].Key);
                    }
                }
                return StartTime + area * StructureLength / Speed;
            }
        }

        #endregion
        /// <summary>
        /// Leaves the block and every parameter at its default value.
        /// </summary>
        protected CDFilling(CanonicalTargetAttribute ct)
        {
           
        }

        /// <summary>
        /// Default settings are instant filling at time 0, with preset speeds and structure length
        /// that apply if the type is later changed.
        /// </summary>
        public CDFilling(SGBlock block)
        {
            Block = block;
            type = FillingType.Instant;
            startTime = 0.0;
            heightSpeed = 0.5;
            structureLength = 10.0;
            volumeSpeed = 15.0;                        
        }

        SGBlock Block;

    
        [CanonicalTarget("FE74446C-91D0-4688-87E9-FC25EE69E110")]
        public enum FillingType { Instant, HeightSpeed, VolumeSpeed }

        private FillingType type;
        public FillingType Type
        {
            get { return type; }
            set { type = value; }
        }

        private double startTime;
        public double StartTime
        {
            get { return startTime; }
            set { startTime = value; }
        }

        private double heightSpeed;
        public double HeightSpeed
        {
            get { return heightSpeed; }
            set { heightSpeed = value; }
        }

        /// <summary>
        /// Set only by CheckFillingTime; it keeps its last computed value until that method runs
        /// again after parameters change.
        /// </summary>
        private double stopTime;
        public double StopTime
        {
            get { return stopTime; }
            private set{stopTime=value;}
        }

        private double structureLength;
        public double StructureLength
        {
            get { return structureLength; }
            set { structureLength = value; }
        }

        private double volumeSpeed;
        public double VolumeSpeed
        {
            get { return volumeSpeed; }
            set { volumeSpeed = value; }
        }

        /// <summary>
        /// Checks that the outline consists of two chains that never descend when walked forward
        /// and backward from the bottom vertex, and that meet at one top vertex;
        /// FTCalcVolumeSpeed's two-chain walk relies on this shape. Example: the rectangle
        /// (0,0),(2,0),(2,3),(0,3) gives li 3 and ri 0, whose previous vertex is 3, so the result
        /// is true.
        /// </summary>
        public bool CanFillByVolume()
        {
            double starty = ((GAbsRect)Block.BoundRect).P1.Y;
            int starti = 0;
            int li = 0;
            for (; starti < Block.Count; starti++)
            {
                if (Block.P(starti).Y == starty) break;
            }
            if (starti >= Block.Count) return false;

            // li climbs forward while Y does not drop, stopping at the last vertex before the
            // outline turns down.
            for (li = starti;
                 Block.P((li+1) % Block.Count).Y >= Block.P(li).Y;
                 li = (li + 1) % Block.Count)
            {
            }

            int ri;
            // ri climbs backward in the same way but stops once its previous vertex is li.
            for (ri = starti;
                 Block.P((ri - 1 + Block.Count) % Block.Count).Y >= Block.P(ri).Y && 
                 (ri - 1 + Block.Count) % Block.Count != li;
                 ri = (ri - 1 + Block.Count) % Block.Count)
            {
            }
            // True only if the backward chain reached li, meaning no descending stretch lies
            // between the two chains.
            return (ri - 1 + Block.Count) % Block.Count==li;            
        }

        /// <summary>
        /// Returns null when the volume type is chosen but the outline fails CanFillByVolume, or
        /// for an unknown type. A new calculator is built on each call, so it reflects the current
        /// parameters.
        /// </summary>
        public AbsFillingTimeCalculator GetFTCalc()
        {
            switch (Type)
            {
                case FillingType.Instant:
                    return new FTCalcInstant(startTime);

                case FillingType.HeightSpeed:
                    return new FTCalcHeightSpeed(startTime, heightSpeed, Block);
                    
                case FillingType.VolumeSpeed:
                    if(!this.CanFillByVolume()) return null;                    
                    return new FTCalcVolumeSpeed(startTime,volumeSpeed,structureLength,Block);
                    
                default:
                    return null;
            }
        }

        public bool CheckFillingTime()
        {
            // The stop time is reset to the start time first, so it still holds a meaningful value
            // when false is returned.
            stopTime = startTime;
            AbsFillingTimeCalculator FillCalc = this.GetFTCalc();
            if (FillCalc == null) return false;            
            stopTime = FillCalc.GetTotalTime();
            return true;
        }

        /// <summary>
        /// Appends a heading row, the start time, the parameters of the current type (none for
        /// instant filling) and the stored stop time. Detail rows are indented one step deeper than
        /// curtab. The stop time shown is the one set by the last CheckFillingTime call.
        /// </summary>
        public void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
        {
            listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.XI(
            "7ba7c493-312a-4eb4-a544-ff8e8d075166", "Gjutning:"),curtab));
            listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.XI(
            "d30d0a5a-3eed-4143-beb8-ceb735637d61", "Starttid : {0}"), VariableHandler.EventTimeDoubleH.FormatWithUnit(this.startTime)),curtab+1));
            switch(this.type)
            {
                case FillingType.HeightSpeed:
                    MIReportTextRow.RepOut(VariableHandler.FillingHeightSpeed,this.heightSpeed,listrows, curtab + 1);
                    break;
                case FillingType.VolumeSpeed:
                    MIReportTextRow.RepOut(VariableHandler.FillingVolumeSpeed,this.volumeSpeed, listrows, curtab + 1);
                    MIReportTextRow.RepOut(VariableHandler.StructureLength,this.structureLength,listrows, curtab + 1);
                    break;                
            }
            listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.XI(
            "22bdce10-5190-42e3-b988-dee7b870d560", "Sluttid : {0}"), VariableHandler.EventTimeDoubleH.FormatWithUnit(this.stopTime)), curtab + 1));
        }
    }


}
