/*
 * Reads or writes one data member; the canonicalizer uses both directions.
 */
namespace TELVINO.ConTeSt.Serialization {

internal interface IDataMemberDescriptor {

  object GetValueFrom(object obj);

  void SetValueIn(object obj, object value);

  }
}
