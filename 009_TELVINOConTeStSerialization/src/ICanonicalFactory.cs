/*
 * Creates each kind of canonical node from plain inputs, with no original object or ref flag.
 * Migration hooks receive it.
 */
namespace TELVINO.ConTeSt.Serialization {

using System;

public interface ICanonicalFactory {

  CanonicalValue NewCanonicalValue(object value);

  CanonicalEnum NewCanonicalEnum(TypeKey enumTypeKey, long value);

  CanonicalPair NewCanonicalPair(ICanonicalEntity key,
                                 ICanonicalEntity value);

  CanonicalObject NewCanonicalObject(TypeKey objectTypeKey);

  CanonicalCollection NewCanonicalCollection(TypeKey collectionTypeKey);

  /// <summary>
  /// Gets only an element key; array contents are added afterwards.
  /// </summary>
  CanonicalArray NewCanonicalArray(TypeKey elementTypeKey);

  CanonicalValueArray NewCanonicalValueArray(Array array);
  }
}
