/*
 * Holds the data for the time colour map: the map itself, the event decorations and a real-time
 * offset, all set by RSOneDTimeColorMapDef.Update. The three VarDefD members are marked
 * CanonicalExclude, unlike the rest.
 */
using System;
using System.Collections.Generic;

using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.FloatGeometry2D;

namespace TELVINO.ConTeSt.Results
{
    [CanonicalTarget("03BB8AEE-D6D4-4874-AAFE-543B50D3FD4A", Scope.Product)]
    public class RSOneDTimeColorMapDiag : RSAbsDiag
    {
        [CanonicalExclude]
        public VarDefD VDef { get; set; }

        [CanonicalExclude]
        public VarDefD YDef { get; set; }

        [CanonicalExclude]
        public VarDefD XDef { get; set; }

        public DateTime RealtimeOffset { get; set; }

        public List<RSDoubleBasedString> ListTimeDecorations { get; set; }

        public RSOneDTimeMap MapData { get; set; }

        protected RSOneDTimeColorMapDiag(CanonicalTargetAttribute ct) : base(ct) { }

        public RSOneDTimeColorMapDiag(RSAbsDiagDef diagdef) : 
            base(diagdef) 
        { 
            // Starts at the current time. Update replaces it with the results' start time when the
            // map is built.
            RealtimeOffset = DateTime.Now;
        }
    }
}
