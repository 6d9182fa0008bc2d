/*
 * Holds the data of one curve diagram: axis definitions, the list of curves, and optional lists of
 * time decorations, requirement levels and measurement points. The axis definitions are excluded
 * from canonical serialization. ExportToTextFile writes the curves side by side as tab-separated
 * columns, one X/Y pair of columns per curve. It pads shorter curves with empty cells so every row
 * stays aligned.
 */
using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Serialization;
using System.IO;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Results
{
    [CanonicalTarget("DD915B95-897E-4A84-85D1-E392280B5C2D",
        Scope.NormalStruct)]
    public class RSCurveDiag : RSAbsDiag
    {
        #region Fields

        [CanonicalExclude]
        private VarDefD yDef;

        [CanonicalExclude]
        private VarDefD xDef;

        #endregion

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

        public bool IsXTime { get; set; }
        public DateTime RealtimeOffset { get; set; }
        public List<RSCurve> ListCurves { get; private set; }

        public List<RSDoubleBasedString> ListTimeDecorations { get; set; }
        public List<RSReqLevel> ListReqLevels { get; set; }
        public List<RSMeasurementPointRH> ListMPoints { get; set; }

        public float MinTime { get; set; }
        public float MaxTime { get; set; }


        #region Constructors


      
        /// <summary>
        /// Constructor used for serialization.
        /// </summary>
        protected RSCurveDiag(CanonicalTargetAttribute ct)         
            :base(ct)
        {    
        }

        public RSCurveDiag(RSAbsDiagDef diagdef)
            :base(diagdef)
        {
            // RealtimeOffset starts at construction time and ListCurves starts empty, while the
            // other lists stay null until they are assigned.
            RealtimeOffset = DateTime.Now;
            ListCurves = new List<RSCurve>();
        }

        #endregion


        #region Methods

        public void ExportToTextFile(string filename)
        {
            // Nothing is written, and no file is created, when the diagram is not valid.
            if (!IsValid)
                return;

            StreamWriter file = File.CreateText(filename);

            file.Write(Xlator.XI("b0579c68-38d2-4c6a-9d5d-f785f93ae96d", "X-axel: {0}"), XDef.NameAndUnit);
            file.Write("\t");
            file.WriteLine(Xlator.XI("c3e1020f-8592-427c-9c11-18df5c240c56", "Y-axel: {0}"), YDef.NameAndUnit);
            // Each curve name is followed by two tabs, matching the two data columns that curve
            // fills in every row.
            foreach (RSCurve rc in ListCurves)
            {
                file.Write(rc.Name + "\t\t");
            }
            file.WriteLine();

            // Find out longest curve data.
            int tmp = 0;
            foreach (RSCurve rc in ListCurves)
            {
                if (tmp < rc.Curve.Data.Count)
                    tmp = rc.Curve.Data.Count;
            }
            // Example: curves with 3 and 5 points give 5 rows. In the last two rows the first
            // curve writes two empty cells, so the second curve's values stay in its own columns.
            for (int i = 0; i < tmp; i++)
            {
                foreach (RSCurve rc in ListCurves)
                {
                    if (rc.Curve.Data.Count > i)
                        file.Write("{0}\t{1}\t", XDef.Format(rc.Curve.Data[i].X), YDef.Format(rc.Curve.Data[i].Y));
                    else
                        file.Write("\t\t");
                }
                file.WriteLine();
            }

            file.Close();
        }
        #endregion
    }
}
