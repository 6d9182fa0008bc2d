/*
 * Holds the data of a rectangular color map diagram: the x and y axis values, a two-dimensional
 * grid of values, a variable definition for each axis and for the values, and x-axis time
 * settings. The class only stores state through its properties. Its two constructors hand either a
 * canonical attribute or a diagram definition to RSAbsDiag.
 */
using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
namespace TELVINO.ConTeSt.Results
{
    [CanonicalTarget("AB9E157F-CC5C-408F-84DE-4B6253E5C545", Scope.Global | Scope.Local | Scope.ConPro)]
    public class RSRectColorMapDiag : RSAbsDiag
    {
        /// <summary>
        /// The three variable definitions carry CanonicalExclude, while the other fields carry no
        /// such mark.
        /// </summary>
        [CanonicalExclude]
        private VarDefD vDef;

        [CanonicalExclude]
        private VarDefD yDef;

        [CanonicalExclude]
        private VarDefD xDef;

        private bool isXTime;

        private DateTime realtimeOffset;

        private List<RSDoubleBasedString> listTimeDecorations;

        private double[] theXValues;

        private double[] theYValues;

        /// <summary>
        /// Each array is set on its own; the class keeps no link between the grid's dimensions and
        /// the axis array lengths.
        /// </summary>
        private double[,] theVValues;

        public VarDefD VDef { get => vDef; set => vDef = value; }

        public VarDefD YDef { get => yDef; set => yDef = value; }

        public VarDefD XDef { get => xDef; set => xDef = value; }

        public bool IsXTime { get => isXTime; set => isXTime = value; }

        public DateTime RealtimeOffset { get => realtimeOffset; set => realtimeOffset = value; }

        public List<RSDoubleBasedString> ListTimeDecorations { get => listTimeDecorations; set => listTimeDecorations = value; }

        public double[] XValues { get => theXValues; set => theXValues = value; }

        public double[] YValues { get => theYValues; set => theYValues = value; }

        public double[,] VValues { get => theVValues; set => theVValues = value; }

        protected RSRectColorMapDiag(CanonicalTargetAttribute ct) : base(ct)
        {
        }

        public RSRectColorMapDiag(RSAbsDiagDef diagdef) : base(diagdef)
        {
        }
    }
}
