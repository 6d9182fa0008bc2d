/*
 * Marker attribute for fields and properties, detected by HasCanonicalExcludeAttribute; it is not
 * inherited.
 */
using System;

namespace TELVINO.ConTeSt.Serialization
{
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = false)]
	public class CanonicalExcludeAttribute : Attribute
	{
	}
}
