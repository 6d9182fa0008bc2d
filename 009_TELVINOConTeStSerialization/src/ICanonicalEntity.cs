/*
 * Common type of every canonical node, each exposing an integer Id.
 */
namespace TELVINO.ConTeSt.Serialization {

public interface ICanonicalEntity {
  int Id { get; }

  }
}
