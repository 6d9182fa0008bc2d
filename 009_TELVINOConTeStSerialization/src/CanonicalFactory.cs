/*
 * Creates canonical entities, giving each object, collection, array and value array a fresh Id
 * from one shared counter, while values, enums and pairs get no Id. The reference-preserving
 * overloads map an original instance, by reference, to the entity first made for it, so a later
 * call with the same instance can return that entity instead of a new one. The caller passes
 * substitute true to ask for this lookup; on return it is true when an existing entity was reused
 * and false when a new one was made and recorded. With substitute false nothing is looked up or
 * recorded.
 */
using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Serialization
{
	class CanonicalFactory : ICanonicalFactory, IReferencePreservingCanonicalFactory
	{
		/// <summary>
		/// Shared by all four Id-bearing kinds, so Ids are unique across kinds within one factory;
		/// counting starts at 0, e.g. an object and then an array get 0 and 1.
		/// </summary>
		int nextCanonicalId = 0;

		
		#region ICanonicalFactory Members

		public CanonicalValue NewCanonicalValue(object value)
		{
			return new CanonicalValue(value);
		}

		public CanonicalEnum NewCanonicalEnum(TypeKey typeKey, long value)
		{
			return new CanonicalEnum(typeKey, value);
		}

		public CanonicalPair NewCanonicalPair(ICanonicalEntity key, ICanonicalEntity value)
		{
			return new CanonicalPair(key, value);
		}

		public CanonicalObject NewCanonicalObject(TypeKey objectTypeKey)
		{
			return new CanonicalObject(nextCanonicalId++, objectTypeKey);
		}

		public CanonicalCollection NewCanonicalCollection(TypeKey collectionTypeKey)
		{
			return new CanonicalCollection(nextCanonicalId++, collectionTypeKey);
		}

		public CanonicalArray NewCanonicalArray(TypeKey elementTypeKey)
		{
			return new CanonicalArray(nextCanonicalId++, elementTypeKey);
		}

		public CanonicalValueArray NewCanonicalValueArray(Array value)
		{
			return new CanonicalValueArray(nextCanonicalId++, value);
		}

		#endregion

		/// <summary>
		/// One map per entity kind, keyed by the original instance under reference equality, so two
		/// equal but distinct originals get separate entities.
		/// </summary>
		Dictionary<object, CanonicalObject> canonicalObjectReferences = new Dictionary<object, CanonicalObject>(new ReferenceEqualityComparer());
		Dictionary<object, CanonicalCollection> canonicalCollectionReferences = new Dictionary<object, CanonicalCollection>(new ReferenceEqualityComparer());
		Dictionary<Array, CanonicalArray> canonicalArrayReferences = new Dictionary<Array, CanonicalArray>(new ReferenceEqualityComparer());
		Dictionary<Array, CanonicalValueArray> canonicalValueArrayReferences = new Dictionary<Array, CanonicalValueArray>(new ReferenceEqualityComparer());

		#region IReferencePreservingCanonicalFactory Members

		/// <summary>
		/// The type check makes a repeated reference throw if the cached entity was made under a
		/// different type key.
		/// </summary>
		public CanonicalObject NewCanonicalObject(TypeKey objectTypeKey, object originalObject, ref bool substitute)
		{
			return NewCanonicalEntity(originalObject, ref substitute, canonicalObjectReferences,
				() => NewCanonicalObject(objectTypeKey),
				(co) => objectTypeKey.Equals(co.typeKey));
		}

		public CanonicalCollection NewCanonicalCollection(TypeKey collectionTypeKey, object originalCollection, ref bool substitute)
		{
			return NewCanonicalEntity(originalCollection, ref substitute, canonicalCollectionReferences,
				() => NewCanonicalCollection(collectionTypeKey),
				(cc) => collectionTypeKey.Equals(cc.collectionTypeKey));
		}

		public CanonicalArray NewCanonicalArray(TypeKey elementTypeKey, Array originalArray, ref bool substitute)
		{
			return NewCanonicalEntity(originalArray, ref substitute, canonicalArrayReferences,
				() => NewCanonicalArray(elementTypeKey),
				(ca) => elementTypeKey.Equals(ca.elementTypeKey));
		}

		/// <summary>
		/// Value arrays are matched on the runtime array type instead of a type key.
		/// </summary>
		public CanonicalValueArray NewCanonicalValueArray(Array originalArray, ref bool substitute)
		{
			return NewCanonicalEntity(originalArray, ref substitute, canonicalValueArrayReferences,
				() => NewCanonicalValueArray(originalArray),
				(ca) => originalArray.GetType().Equals(ca.value.GetType()));
		}

		/// <summary>
		/// Shared core of the reference-preserving overloads: newFunc creates and numbers the
		/// entity, and typeCheckFunc validates a cache hit before it is returned.
		/// </summary>
		static CanonicalType NewCanonicalEntity<CanonicalType,RealType>(RealType originalObject, ref bool substitute,
			Dictionary<RealType, CanonicalType> references,
			Func<CanonicalType> newFunc,
			Func<CanonicalType, bool> typeCheckFunc)
		{
			CanonicalType result;
			// substitute is both input (whether to look up) and output (whether the result is
			// reused). Example: a first call with array A and true creates Id n and sets
			// substitute false; a second call with A and true returns that same entity and leaves
			// substitute true.
			if (substitute)
				if (references.ContainsKey(originalObject))
				{
					substitute = true;
					result = references[originalObject];
					if (!typeCheckFunc(result))
						throw new UnrecoverableException(String.Format("Typinformation matchar inte vid återkommande referens till object av typ {0}.", originalObject.GetType().FullName));
				}
				else
				{
					substitute = false;
					result = newFunc();
					// Registering the new entity is what lets any later call with the same
					// original get it back, even before its contents are filled.
					references[originalObject] = result;
				}
			else
				result = newFunc();
			return result;
		}

		#endregion
	}
}
