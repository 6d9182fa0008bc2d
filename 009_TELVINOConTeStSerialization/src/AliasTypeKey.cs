/*
 * A type key whose key is a string name, with optional type-parameter keys; ToString renders it as
 * "alias:" followed by the name.
 */
using System;
using System.Runtime.Serialization;

namespace TELVINO.ConTeSt.Serialization
{
	[Serializable]
	[DataContract]
	public class AliasTypeKey : TypeKey
	{
		public string Key { get { return (string)key; } }

        AliasTypeKey()
		{
		}

		public AliasTypeKey(string name, params TypeKey[] typeParameterKeys)
			: base(name, typeParameterKeys)
		{
		}

		protected override string GetTypeString()
		{
			return "alias";
		}
	}
}
