/*
 * Lists two source kinds, Heat and Mesh, which IsValid passes to IsValueTypeSupported.
 */
using TELVINO.ConTeSt.Serialization;
namespace TELVINO.ConTeSt.Results
{
    [CanonicalTarget("3CC1B1FA-09D5-485A-BCC5-CAECF89CFE0D", Scope.Global | Scope.Local | Scope.ConPro)]
    public enum RSSourceCompType
    {
        Heat, Mesh
    }
}
