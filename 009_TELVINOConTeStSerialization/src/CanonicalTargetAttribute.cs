/*
 * Tags a class, struct, enum or interface with a Guid-based type key and a Scope that defaults to
 * fields plus properties; the attribute is not inherited, so each type needs its own.
 */
using System;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Serialization
{
	[AttributeUsage(AttributeTargets.Class | 
		AttributeTargets.Struct |
		AttributeTargets.Enum |
		AttributeTargets.Interface, Inherited = false)]
	public class CanonicalTargetAttribute : Attribute
	{
		internal readonly TypeKey typeKey;

		internal readonly Scope scope;

		/// <summary>
		/// guidString must parse as a Guid; the Guid constructor inside GuidTypeKey throws
		/// otherwise.
		/// </summary>
		public CanonicalTargetAttribute(string guidString, Scope scope = Scope.FIELDS | Scope.PROPERTIES)
		{
			this.typeKey = new GuidTypeKey(guidString);
			this.scope = scope;
		}

		public CanonicalTargetAttribute(string guidString, string friendlyName, Scope scope = Scope.FIELDS | Scope.PROPERTIES)
		{
			this.typeKey = new GuidTypeKey(guidString, friendlyName);
			this.scope = scope;
		}
	}
}
