/*
 * Canonical form of an array kept whole as an Array instead of as child entities; it carries an
 * Id, so reference preservation and visit tracking apply.
 */
using System;
using System.Runtime.Serialization;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Serialization
{
	[Serializable]
	[DataContract]
	public class CanonicalValueArray : ICanonicalEntity
	{
		[DataMember] public int Id { get; private set; }
		[DataMember] public readonly Array value;

		CanonicalValueArray() { }

		internal CanonicalValueArray(int id, Array value)
		{
			Id = id;
			this.value = value;
		}
	}
}
