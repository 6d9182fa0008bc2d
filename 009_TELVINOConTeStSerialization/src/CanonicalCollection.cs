/*
 * Canonical form of a collection: a list of child canonical entities, tagged with the collection's
 * type key and an Id taken from the factory's shared counter.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Serialization
{
	[Serializable]
	[DataContract]
	public class CanonicalCollection : List<ICanonicalEntity>, ICanonicalEntity
	{
		[DataMember] public TypeKey collectionTypeKey;

		[DataMember] public int Id { get; private set; }

		CanonicalCollection() { }

		internal CanonicalCollection(int id, TypeKey collectionTypeKey)
		{
			Id = id;
			this.collectionTypeKey = collectionTypeKey;
		}
	}
}
