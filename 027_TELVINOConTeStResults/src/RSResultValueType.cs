/*
 * Lists nine result value kinds, which IsValid implementations pass on to
 * RSResults.IsValueTypeSupported.
 */
using TELVINO.ConTeSt.Serialization;
namespace TELVINO.ConTeSt.Results
{
    [CanonicalTarget("4E0300B5-E519-40D1-A903-4034926B9D79", Scope.Global | Scope.Local | Scope.ConPro)]
    public enum RSResultValueType
    {
        Temperature, Maturity, Strength, Other, RelativeHumidity, VaporContent, VaporPressure, WaterEvap, WaterNonEvap
    }
}
