/*
 * Lists the two GDMP2DSimTypeEnum values, tagged with a fixed CanonicalTarget identifier.
 */
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.Problem
{
    #region GDMP2DSimTypeEnum

    [CanonicalTarget("16959FBB-F191-4836-A6E7-23E8742FE7F1", Scope.Global | Scope.Library)]
    public enum GDMP2DSimTypeEnum
    {
        /// <summary>
        /// Default numbering gives Temp 0 and TempMoist 1.
        /// </summary>
        Temp,
        TempMoist
    }
    #endregion
}
