/*
 * A type key built from a string name plus optional type-parameter keys; ToString renders it as
 * "CLR_name:" followed by that name.
 */
using System;
using System.Runtime.Serialization;

namespace TELVINO.ConTeSt.Serialization
{
	[Serializable]
	[DataContract]
	public class CLRNameTypeKey : TypeKey
	{
		public string Key { get { return (string)key; } }

        CLRNameTypeKey()
		{
		}

		public CLRNameTypeKey(string name, params TypeKey[] typeParameterKeys)
			: base(name, typeParameterKeys)
		{
		}

		protected override string GetTypeString()
		{
			return "CLR_name";
		}
	}
}
