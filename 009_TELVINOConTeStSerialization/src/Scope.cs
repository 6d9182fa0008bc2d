using System;

namespace TELVINO.ConTeSt.Serialization {

  /// <summary>
  /// Flags that can be combined, for example FIELDS | PROPERTIES gives 3.
  /// </summary>
  [Flags]
  public enum Scope : int {
    NONE = 0,
    FIELDS = 1,
    PROPERTIES = 2,
    COMPILER_GENERATED_FIELDS = 4,
    COLLECTION = 8,
    ENUM = 16,
    CUSTOM_PROPERTIES = 32
  }
}
