using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Serialization
{
	[Serializable]
	[DataContract]
	public class CanonicalArray : List<ICanonicalEntity>, ICanonicalEntity
	{
		[DataMember] public TypeKey elementTypeKey;
		/// <summary>
		/// Private setter, so the id is set only by the constructor and deserialization.
		/// </summary>
		[DataMember] public int Id { get; private set; }
		/// <summary>
		/// Holds the array shape; the elements are stored flattened in the list.
		/// </summary>
		[DataMember] public int[] dimension;

		CanonicalArray() { }

		internal CanonicalArray(int id, TypeKey elementTypeKey)
		{
			Id = id;
			this.elementTypeKey = elementTypeKey;
		}
	}
}
