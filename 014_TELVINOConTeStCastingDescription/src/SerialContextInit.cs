/*
 * Passes this assembly to a SerialContext so that its attributed classes are registered, and
 * defines the attributed simulation type enum.
 */
using System.Reflection;
using TELVINO.ConTeSt.Serialization;
namespace TELVINO.ConTeSt.CastingDescription
{
    public static class SerialContextInit
    {
        public static void Init(SerialContext sc)
        {
            sc.RegisterAttributedClasses(Assembly.GetExecutingAssembly());
        }
    }
    [CanonicalTarget("46765356-EDE2-4CDA-B02D-39EC3E18A006", Scope.dataLocaleDMP)]
    public enum CDSimTypeEnum { Temp, TempMoist, TempPLS, TempLL}
}
