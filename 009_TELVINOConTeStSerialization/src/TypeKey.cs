/*
 * Base for type identifiers made of a key object plus optional type-parameter keys; subclasses fix
 * the key's kind and its text prefix. Equality needs the same runtime subclass, an equal key and
 * element-wise equal parameter keys, and the hash combines the same parts, so keys work as
 * dictionary keys. An empty parameter array is normalized to null in both the constructor and
 * WithParameters, so a key with no parameters compares equal however it was made.
 */
using System;
using System.Runtime.Serialization;
using System.Linq;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Serialization
{
	[Serializable]
	[DataContract]
	public abstract class TypeKey
	{
		[DataMember] protected readonly object key;

		[DataMember] TypeKey[] typeParameterKeys;
		public TypeKey[] TypeParameterKeys { get { return typeParameterKeys; } }

		protected TypeKey() { }

		protected TypeKey(object key, params TypeKey[] typeParameterKeys)
		{
			// Normalizing here keeps Equals from telling an empty array apart from null.
			if (typeParameterKeys != null && typeParameterKeys.Length == 0)
				typeParameterKeys = null;

			this.key = key;
			this.typeParameterKeys = typeParameterKeys;
		}

		public TypeKey Virgin()
		{
			// Drops the parameters, e.g. a key with [guid:X] becomes the bare key; a key already
			// without parameters is returned as is.
			return typeParameterKeys == null ? this : WithParameters(null);
		}

		public TypeKey WithParameters(params TypeKey[] typeParameterKeys)
		{
			if (typeParameterKeys != null && typeParameterKeys.Length == 0)
				typeParameterKeys = null;

			// object.Equals compares arrays by reference, so only null with null or the very same
			// array returns this; any other array produces a clone.
			if (object.Equals(this.typeParameterKeys, typeParameterKeys))
				return this;
			
			// MemberwiseClone copies the key and subclass fields such as friendlyName, then only
			// the parameter array is swapped; the original key is unchanged.
			TypeKey result = (TypeKey)this.MemberwiseClone();
			result.typeParameterKeys = typeParameterKeys;
			return result;
		}

		#region Overrides of Object

		public override string ToString()
		{
			// Example: "guid:" plus the Guid, then "[p1,p2]" listing the parameter keys when
			// present, each rendered by its own ToString.
			string result = String.Format("{0}:{1}", GetTypeString(), key.ToString());
			if (typeParameterKeys != null)
			{
				result += "[";
				int i = 0;
				foreach (TypeKey parameter in typeParameterKeys)
					result += ((i++ == 0) ? "" : ",") + parameter.ToString();
				result += "]";
			}
			return result;
		}

		public override int GetHashCode()
		{
			int result = key.GetHashCode();
			if (typeParameterKeys != null)
			{
				// Parameter hashes are summed onto the key's hash, so their order does not change
				// the hash, while Equals still compares them in order.
				Func<int, TypeKey, int> hashRoller = (int accumulatedHash, TypeKey typeParameterKey) => accumulatedHash + typeParameterKey.GetHashCode();
				result = typeParameterKeys.Aggregate(result, hashRoller);
			}
            return result;
		}

		public override bool Equals(object obj)
		{
			if (!(obj is TypeKey))
				return false;

			// Different subclasses never match even with equal keys, so alias:Foo and CLR_name:Foo
			// are unequal.
			if (!object.Equals(GetType(), obj.GetType()))
				return false;

			TypeKey typeKey = (TypeKey)obj;
			if (!key.Equals(typeKey.key))
				return false;

			if (!object.Equals(typeParameterKeys == null, typeKey.typeParameterKeys == null))
				return false;

			if (typeParameterKeys != null && typeKey.typeParameterKeys != null)
			{
				if (typeParameterKeys.Length != typeKey.typeParameterKeys.Length)
					return false;

				for (int i = 0; i < typeParameterKeys.Length; ++i)
					if (!typeParameterKeys[i].Equals(typeKey.typeParameterKeys[i]))
						return false;
			}

			return true;
		}

		protected abstract string GetTypeString();

		#endregion
	}
}
