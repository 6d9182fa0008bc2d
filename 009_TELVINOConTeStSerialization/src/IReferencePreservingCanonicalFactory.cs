/*
 * The canonicalizer builds every canonical node through this factory. The object, collection,
 * array and value-array methods also receive the original real object and a ref flag.
 */
using System;

namespace TELVINO.ConTeSt.Serialization {
  internal interface IReferencePreservingCanonicalFactory {


    CanonicalValue NewCanonicalValue(object value);

    CanonicalEnum NewCanonicalEnum(TypeKey enumTypeKey,
                                   long value);

    CanonicalPair NewCanonicalPair(ICanonicalEntity key,
                                   ICanonicalEntity value);

    /// <summary>
    /// The canonicalizer sets the flag true only at depth 0. If the flag is still true after the
    /// call, the returned node is used as it is and nothing is filled into it.
    /// </summary>
    CanonicalObject NewCanonicalObject(TypeKey objectTypeKey,
                                       object originalObject,
                                       ref bool substitute);

    CanonicalCollection NewCanonicalCollection(TypeKey collectionTypeKey,
                                               object originalCollection,
                                               ref bool substitute);

    CanonicalArray NewCanonicalArray(TypeKey elementTypeKey,
                                     Array originalArray,
                                     ref bool substitute);

    CanonicalValueArray NewCanonicalValueArray(Array originalArray,
                                               ref bool substitute);


  }
}
