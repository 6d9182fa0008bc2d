/*
 * Registers the attributed classes of the assembly containing this code with the given
 * serialization context.
 */
using TELVINO.ConTeSt.Serialization;
using System.Reflection;

namespace TELVINO.ConTeSt.Report
{
  public static class SerialContextInit
  {
    public static void Init(SerialContext sc)
    {
      // Assemblies.
      Assembly currentAssembly = Assembly.GetExecutingAssembly();
      // Add Executing Assembly to SerialContext
      sc.RegisterAttributedClasses(currentAssembly);
    }
  }
}
