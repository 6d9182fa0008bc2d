/*
 * Canonical wrapper for a leaf value held as an object; Id is -1, and traversal stops at it
 * without calling the visitor.
 */
using System;
using System.Runtime.Serialization;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Serialization
{
	[Serializable]
	[DataContract]
	public class CanonicalValue : ICanonicalEntity
	{
		[DataMember] public readonly object value;

		public int Id { get { return -1; } }

		CanonicalValue() { }

		internal CanonicalValue(object value)
		{
			this.value = value;
		}
	}
}
