/*
 * Reads canonical objects and reports an integer version and a maximum Id.
 */
namespace TELVINO.ConTeSt.Serialization {
public interface ICanonicalReader {

  int GetVersion();

  CanonicalObject ReadObject();

  int GetMaxId();

  }
}
