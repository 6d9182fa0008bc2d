/*
 * Helpers shared by the migration classes for editing an object's named members in place.
 */
using TELVINO.ConTeSt.Serialization;
using System.Collections.Generic;

namespace TELVINO.ConTeSt.BOMigrator {
  internal class MUtils {
    internal static void ChangeName(CanonicalObject co, ICanonicalFactory cf, 
    string variablenamefrom, string variablenameto) {
      ICanonicalEntity ce;
      // The entity is added under the new name before the old name is removed; a missing source
      // member makes this a no-op.
      co.TryGetValue(variablenamefrom, out ce);
      if (ce != null) {
        co.Add(variablenameto, ce);
        co.Remove(variablenamefrom);
      }
    }

    internal static void AddToVariable(CanonicalObject co, ICanonicalFactory cf,
    string variablename, double v) {
      ICanonicalEntity ce;
      // Replaces a numeric member with v plus its old value, so 2.5 with v 1.0 gives 3.5; a
      // missing member is left alone.
      co.TryGetValue(variablename, out ce);
      if (ce != null) {
        co.Remove(variablename);
        co.Add(variablename, cf.NewCanonicalValue(v + (double)((CanonicalValue)ce).value));
      }
    }
  }
}
