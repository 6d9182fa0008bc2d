/*
 * Hands this assembly to the serialization context so it can register the attributed classes it
 * contains.
 */
using System.Reflection;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.MiscNum {
  public static class SerialContextInit {
    public static void Init(SerialContext sc) {
      sc.RegisterAttributedClasses(Assembly.GetExecutingAssembly());
    }
  }
}
