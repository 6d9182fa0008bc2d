/*
 * Accepts canonical objects for writing and has a Close method.
 */
namespace TELVINO.ConTeSt.Serialization {

public interface ICanonicalWriter {

  void WriteObject(CanonicalObject canonicalObject);

  void Close();

  }
}
