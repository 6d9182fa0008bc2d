/*
 * Passes the assembly that contains this code to RegisterAttributedClasses on the given
 * SerialContext.
 */
using System.Reflection;

using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.StructureGeometry
{
    public static class SerialContextInit
    {
        public static void Init(SerialContext sc)
        {
            sc.RegisterAttributedClasses(Assembly.GetExecutingAssembly());
        }
    }
}
