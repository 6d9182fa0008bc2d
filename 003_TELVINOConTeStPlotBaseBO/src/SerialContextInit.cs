/*
 * Init passes the assembly holding this code, found with GetExecutingAssembly, to the given
 * SerialContext's RegisterAttributedClasses.
 */
using TELVINO.ConTeSt.Serialization;
using System.Reflection;

namespace TELVINO.ConTeSt.PlotBaseBO
{
    public static class SerialContextInit
    {

        public static void Init(SerialContext sc)
        {
            sc.RegisterAttributedClasses(Assembly.GetExecutingAssembly());
        }
    }
}
