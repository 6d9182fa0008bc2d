/*
 * Hook called on an object before its data members are read into canonical form.
 */
namespace TELVINO.ConTeSt.Serialization {

public interface IPreCanonicalize {
  void PreCanonicalizeAction();
  }
}
