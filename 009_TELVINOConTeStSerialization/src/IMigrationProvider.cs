/*
 * Declares a source version and two migration hooks, before and after children, each given a
 * factory.
 */
namespace TELVINO.ConTeSt.Serialization {

public interface IMigrationProvider {

  int FromVersion { get; }

  void MigrateBeforeChildren(CanonicalObject co, ICanonicalFactory cf);

  void MigrateAfterChildren(CanonicalObject co, ICanonicalFactory cf);
  }
}
