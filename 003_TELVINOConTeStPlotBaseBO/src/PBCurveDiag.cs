/*
 * Holds one diagram: X and Y variable definitions, a time flag, a realtime offset and a list of
 * curves, and can write those curves to a tab-separated text file. ExportToTextFile writes a
 * header with both axis names, then a line of curve names, then one row per point index in which
 * each curve fills an X and Y column pair. Shorter curves are padded with empty cells so the
 * columns stay aligned. XDef and YDef must be set before export, because the header and every
 * value are formatted through them.
 */
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.MiscNoSer;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TELVINO.ConTeSt.PlotBaseBO
{
    [CanonicalTargetAttribute("D28C5860-3478-4B83-9ED4-6F83B6B15402", Scope.Absolute)]
    public class PBCurveDiag
    {
        [CanonicalExclude]
        private VarDefD yDef;
        [CanonicalExclude]
        private VarDefD xDef;
        private bool isXTime;
        private DateTime realtimeOffset;
        private string theName;
        private List<PBCurve> listCurves;

        public VarDefD YDef
        {
            get { return yDef; }
            set { yDef = value; }
        }

        public VarDefD XDef
        {
            get { return xDef; }
            set { xDef = value; }
        }

        public bool IsXTime
        {
            get { return isXTime; }
            set { isXTime = value; }
        }

        public DateTime RealtimeOffset
        {
            get { return realtimeOffset; }
            set { realtimeOffset = value; }
        }

        public string Name
        {
            get { return theName; }
            set { theName = value; }
        }

        public List<PBCurve> ListCurves
        { get { return listCurves; } }


        protected PBCurveDiag(CanonicalTargetAttribute ct)
        {
        }

        public PBCurveDiag()
        {
            // The default offset is the local time at construction.
            this.realtimeOffset = DateTime.Now;
            this.listCurves = new List<PBCurve>();
        }

        public void ExportToTextFile(string filename)
        {
            // File.CreateText creates the file or overwrites an existing one.
            StreamWriter sw = File.CreateText(filename);

            sw.Write(Xlator.XI("808bc9dd-a5f3-41f6-837d-32c499cb8627", "X-axel: {0}"), this.XDef.NameAndUnit);
            sw.Write("\t");
            sw.WriteLine(Xlator.XI("a79b16eb-7958-4af8-bb25-668289458e2c", "Y-axel: {0}"), this.YDef.NameAndUnit);
            
            foreach(PBCurve curve in this.listCurves)
            {
                // Two tabs put each name over its own X/Y column pair.
                sw.Write(curve.Name + "\t\t");
            }

            sw.WriteLine();

            // mc becomes the largest point count over all curves and sets the number of data rows;
            // with no curves it stays 0 and only the two header lines are written.
            int mc = 0;

            foreach (PBCurve curve in this.listCurves)
            {
                // For example, curves with 3 and 5 points give mc = 5.
                if(mc < curve.Curve.Data.Count)
                    mc = curve.Curve.Data.Count;
            }

            for (int i = 0 ; i < mc ; i++)
            {
                foreach (PBCurve curve in this.listCurves)
                {
                    if (curve.Curve.Data.Count > i)
                    {
                        // Each value is formatted by its own axis definition, so X and Y can
                        // differ in precision.
                        sw.Write("{0}\t{1}\t", this.XDef.Format3MoreDigits(curve.Curve.Data[i].X), this.YDef.Format3MoreDigits(curve.Curve.Data[i].Y));
                    }
                    else
                    {
                        // A curve with no point at this index still gets two tabs, so later curves
                        // stay in their columns; with 3 and 5 points, rows 4 and 5 are blank for
                        // the first curve.
                        sw.Write("\t\t");
                    }
                }
                sw.WriteLine();
            }

            // Closing flushes the buffered text to the file.
            sw.Close();
        }
    }
}
