/*
 * Canonical form of a key/value pair kept in a two-slot array, so traversal can add both slots as
 * children. Id is -1, so it is never recorded as visited.
 */
using System;
using System.Runtime.Serialization;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Serialization
{
	[Serializable]
	[DataContract]
	public class CanonicalPair : ICanonicalEntity
	{
		public int Id { get { return -1; } }

		[DataMember] internal ICanonicalEntity[] pair = new ICanonicalEntity[2];

		public ICanonicalEntity Key { get { return pair[0]; } }
		/// <summary>
		/// Only the value can be replaced; the key stays fixed after construction.
		/// </summary>
		public ICanonicalEntity Value { get { return pair[1]; } set { pair[1] = value; } }
		
		CanonicalPair() { }

		internal CanonicalPair(ICanonicalEntity key, ICanonicalEntity value)
		{
			pair[0] = key;
			pair[1] = value;
		}
	}
}
