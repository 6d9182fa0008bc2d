/*
 * Creates canonical entities without any reference tracking: every call builds a new entity.
 * Id-bearing kinds take sequential Ids from a counter that starts at the value given to the
 * constructor, so entities made during migration keep numbering on from the data already read;
 * SerialReader passes the reader's GetMaxId() here.
 */
using System;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Serialization
{
	/// <summary>
	/// Skapar canonical objekt utan att se till "identity"
	/// Alla canoncial objects är tomma, dvs. innehåller inga member.
	/// </summary>
	class CanonicalMigrationFactory : ICanonicalFactory
	{
		int nextCanonicalId;


		/// <summary>
		/// The counter starts at nextCanonicalId and rises by one per object, collection, array or
		/// value array created; e.g. 10 yields 10, 11, 12.
		/// </summary>
		public CanonicalMigrationFactory(int nextCanonicalId)
		{
			this.nextCanonicalId = nextCanonicalId;
		}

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
	}
}
