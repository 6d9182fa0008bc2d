/*
 * Passes the executing assembly, which holds these attributed geometry types, to the SerialContext
 * for registration.
 */
using System.Reflection;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.FloatGeometry2D
{
  public static class SerialContextInit
  {
    public static void Init(SerialContext sc)
    {
      sc.RegisterAttributedClasses(Assembly.GetExecutingAssembly());
    }
  }
}
