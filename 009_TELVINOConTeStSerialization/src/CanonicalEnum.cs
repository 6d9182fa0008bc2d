/*
 * Canonical form of an enum value: its type key and the value widened to long. Id is fixed at -1,
 * so traversal never records it as visited.
 */
using System;
using System.Runtime.Serialization;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Serialization
{
	[Serializable]
	[DataContract]
	public class CanonicalEnum : ICanonicalEntity
	{
		[DataMember] public TypeKey typeKey;
		[DataMember] public readonly long value;

		public int Id { get { return -1; } }

		CanonicalEnum()
		{
		}

		internal CanonicalEnum(TypeKey typeKey, long value)
		{
			this.typeKey = typeKey;
			this.value = value;
		}
	}
}
