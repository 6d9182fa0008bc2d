/*
 * Hook called on a rebuilt object after its members and base parts are filled.
 */
namespace TELVINO.ConTeSt.Serialization {

public interface IPostRealize {
  void PostRealizeAction();
  }
}
