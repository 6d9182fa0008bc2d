/*
 * A type key whose key is a Guid, with optional type-parameter keys and a friendly name; ToString
 * renders it as "guid:" followed by the Guid.
 */
using System;
using System.Runtime.Serialization;

namespace TELVINO.ConTeSt.Serialization
{
	[Serializable]
	[DataContract]
	public class GuidTypeKey : TypeKey
	{
		public Guid Key { get { return (Guid)key; } }

		/// <summary>
		/// Not a data member and not used by Equals or GetHashCode, so two keys with the same Guid
		/// but different names are equal.
		/// </summary>
		public readonly string friendlyName;

        GuidTypeKey()
		{
		}

		public GuidTypeKey(string guidString, params TypeKey[] typeParameterKeys)
			: base(new Guid(guidString), typeParameterKeys)
		{
		}

		public GuidTypeKey(string guidString, string friendlyName, params TypeKey[] typeParameterKeys)
			: base(new Guid(guidString), typeParameterKeys)
		{
			this.friendlyName = friendlyName;
		}

		public GuidTypeKey(Guid guid, params TypeKey[] typeParameterKeys)
			: base(guid, typeParameterKeys)
		{
		}

		public GuidTypeKey(Guid guid, string friendlyName, params TypeKey[] typeParameterKeys)
			: base(guid, typeParameterKeys)
		{
			this.friendlyName = friendlyName;
		}

		protected override string GetTypeString()
		{
			return "guid";
		}
	}
}
