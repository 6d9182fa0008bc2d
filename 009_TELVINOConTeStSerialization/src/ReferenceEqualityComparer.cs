/*
 * Equality comparer for object keys whose Equals tests reference identity through the == operator
 * on object.
 */
using System.Collections.Generic;

namespace TELVINO.ConTeSt.Serialization
{
	class ReferenceEqualityComparer : EqualityComparer<object>
	{
		public override bool Equals(object x, object y)
		{
			return x == y;
		}

		public override int GetHashCode(object obj)
		{
			return obj.GetHashCode();
		}
	}
}
