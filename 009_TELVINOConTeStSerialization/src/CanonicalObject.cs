/*
 * Canonical form of an object instance: a type key, an Id and a map from member names to member
 * entities, plus an optional baseTypeObject holding the part that belongs to the base type. The
 * IDictionary implementation forwards every call to the private members dictionary, so callers
 * treat the object itself as its member map. Traversal flattens baseTypeObject's members into the
 * children and runs migration callbacks along the base chain.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Serialization
{
	[Serializable]
	[DataContract]
	public class CanonicalObject : ICanonicalEntity, IDictionary<string, ICanonicalEntity>
	{
		[DataMember] public TypeKey typeKey;

		[DataMember] public int Id { get; private set; }

		/// <summary>
		/// Duplicate names on Add throw from Dictionary, while the indexer setter overwrites an
		/// existing entry.
		/// </summary>
		[DataMember] Dictionary<string, ICanonicalEntity> members = new Dictionary<string, ICanonicalEntity>();

		/// <summary>
		/// Next link of the base-type chain; CanonicalTraversor follows it recursively until it
		/// reaches null or something that is not a CanonicalObject.
		/// </summary>
		[DataMember] public ICanonicalEntity baseTypeObject;

		CanonicalObject() { }

		internal CanonicalObject(int id, TypeKey typeKey)
		{
			Id = id;
			this.typeKey = typeKey;
		}

		/// <summary>
		/// The security demand requires callers of this constructor to hold SerializationFormatter
		/// permission.
		/// </summary>
		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
		CanonicalObject(System.Runtime.Serialization.SerializationInfo info, StreamingContext context)
		{
		}

		#region IDictionary<string,ICanonicalEntity> Members

		public void Add(string key, ICanonicalEntity value)
		{
			members.Add(key, value);
		}

		public bool ContainsKey(string key)
		{
			return members.ContainsKey(key);
		}

		public ICollection<string> Keys
		{
			get { return members.Keys; }
		}

		public bool Remove(string key)
		{
			return members.Remove(key);
		}

		public bool TryGetValue(string key, out ICanonicalEntity value)
		{
			return members.TryGetValue(key, out value);
		}

		public ICollection<ICanonicalEntity> Values
		{
			get { return members.Values; }
		}

		/// <summary>
		/// The getter throws KeyNotFoundException for an unknown name; the setter adds or replaces.
		/// </summary>
		public ICanonicalEntity this[string key]
		{
			get
			{
				return members[key];
			}
			set
			{
				members[key] = value;
			}
		}

		#endregion

		#region ICollection<KeyValuePair<string,ICanonicalEntity>> Members

		/// <summary>
		/// The cast reaches Dictionary's explicit ICollection&lt;KeyValuePair&gt; implementation,
		/// which Dictionary does not expose publicly.
		/// </summary>
		public void Add(KeyValuePair<string, ICanonicalEntity> item)
		{
			((ICollection<KeyValuePair<string, ICanonicalEntity>>)members).Add(item);
		}

		public void Clear()
		{
			members.Clear();
		}

		/// <summary>
		/// Matches only when both the name and the entity are equal, unlike ContainsKey.
		/// </summary>
		public bool Contains(KeyValuePair<string, ICanonicalEntity> item)
		{
			return ((ICollection<KeyValuePair<string, ICanonicalEntity>>)members).Contains(item);
		}

		public void CopyTo(KeyValuePair<string, ICanonicalEntity>[] array, int arrayIndex)
		{
			((ICollection<KeyValuePair<string, ICanonicalEntity>>)members).CopyTo(array, arrayIndex);
		}

		public int Count
		{
			get { return members.Count; }
		}

		public bool IsReadOnly
		{
			// Forwards Dictionary's answer, which is false, so callers see a writable map.
			get { return ((ICollection<KeyValuePair<string, ICanonicalEntity>>)members).IsReadOnly; }
		}

		public bool Remove(KeyValuePair<string, ICanonicalEntity> item)
		{
			return ((ICollection<KeyValuePair<string, ICanonicalEntity>>)members).Remove(item);
		}

		#endregion

		#region IEnumerable<KeyValuePair<string,ICanonicalEntity>> Members

		/// <summary>
		/// Enumeration follows Dictionary order, which is also the order in which traversal visits
		/// the members.
		/// </summary>
		public IEnumerator<KeyValuePair<string, ICanonicalEntity>> GetEnumerator()
		{
			return members.GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return members.GetEnumerator();
		}

		#endregion
	}
}
