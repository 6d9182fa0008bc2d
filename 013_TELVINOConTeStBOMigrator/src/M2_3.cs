/*
 * Migrates objects from version 2 by passing each one through the TimePoints, Mixed and Materials
 * dispatchers in that order, before its children; nothing runs after the children.
 */
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.BOMigrator {
  public class M2_3 : IMigrationProvider {
    public int FromVersion {get; private set;}
    public M2_3() {
      FromVersion = 2;
    }

    public void MigrateBeforeChildren(CanonicalObject co, ICanonicalFactory cf) {
      M2_3_TimePoints.Dispatch(co, cf);
      M2_3_Mixed.Dispatch(co, cf);
      M2_3_Materials.Dispatch(co, cf);
    }

    public void MigrateAfterChildren(CanonicalObject co, ICanonicalFactory cf) {
    }
  }
}
