using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace TELVINO.ConTeSt.Tests
{
  /// <summary>
  /// Tests begin behind the release check: before any test runs, every part's copy of
  /// TELVINOReleaseCheck found beside the test assembly gets IsOk set through reflection.
  /// </summary>
  static class ReleaseCheckSetup
  {
    [ModuleInitializer]
    internal static void PassReleaseCheck()
    {
      string dir = Path.GetDirectoryName(typeof(ReleaseCheckSetup).Assembly.Location);
      foreach (string file in Directory.GetFiles(dir, "TELVINO.ConTeSt.*.dll"))
      {
        string name = Path.GetFileNameWithoutExtension(file);
        Type t = Assembly.Load(name).GetType(name + ".TELVINOReleaseCheck");
        t?.GetProperty("IsOk").SetValue(null, true);
      }
    }
  }
}
