/*
 * Lists the six diagram definition kinds, tagged with a CanonicalTarget identifier and the Global,
 * Local and ConPro scopes.
 */
using TELVINO.ConTeSt.Serialization;
namespace TELVINO.ConTeSt.Results
{
    [CanonicalTarget("189D7BEA-1266-4739-B964-8462E10787F3", Scope.Global | Scope.Local | Scope.ConPro)]
    public enum RSDiagDefType
    {
        AnimColorMap,
        CurveChart,
        EarlyFreezingMap,
        EventList,
        MeshDiag,
        TMaxExceededMap
    }
}
