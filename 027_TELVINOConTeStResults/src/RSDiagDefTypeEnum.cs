using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;

namespace TELVINO.ConTeSt.Results
{
    /// <summary>
    /// RS Diagram definition type
    /// </summary>
    [CanonicalTarget("189D7BEA-1266-4739-B964-8462E10787F3", Serialization.Scope.Global /* Types compatible with the Manager. */)]
    public enum RSDiagDefTypeEnum
    {
        /// <summary>
        /// Specifies the Animation Color map diagram definition
        /// </summary>
        AnimColorMap = 0,
        /// <summary>
        /// Specifies the Curve Chart Diag Def.
        /// </summary>
        CurveChart = 1,
        /// <summary>
        /// Specifies the map of early freezing regions.
        /// </summary>
        EarlyFreezingMap = 2,
        /// <summary>
        /// Specifies the Event list diamgram definition
        /// </summary>
        EventList = 3,
        /// <summary>
        /// Specifies the Mesh Diag Def.
        /// </summary>
        MeshDiag = 4,
        /// <summary>
        /// Specifies the Maximum Time Exceeded map diagram definition
        /// </summary>
        TMaxExceededMap = 5,
        /// <summary>
        /// Specifies the OneDTimeColorMap diagram definition
        /// </summary>
        OneDTimeColorMap = 6,
        /// <summary>
        /// Specifies the crack safety failed maps.
        /// </summary>
        CrackSafetyFailedMap = 7
    }
}
