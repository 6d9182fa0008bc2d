/*
 * Reflection helpers: attribute checks on types and members, reducing a generic type to its
 * definition, and finding an implemented interface by exact type or by open generic definition.
 */
using System;
using System.Reflection;
using System.CodeDom;
using System.Runtime.CompilerServices;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Serialization
{
	static class Extensions
	{
		/// <summary>
		/// inherit false: only an attribute declared on this type itself counts.
		/// </summary>
		public static bool HasCanonicalTargetAttribute(this Type type)
		{
			return type.IsDefined(typeof(CanonicalTargetAttribute), false);
		}

		public static CanonicalTargetAttribute GetCanonicalTargetAttribute(this Type type)
		{
			return (CanonicalTargetAttribute)Attribute.GetCustomAttribute(type, typeof(CanonicalTargetAttribute), false);
		}

		public static bool IsCompilerGenerated(this MemberInfo memberInfo)
		{
			return memberInfo.IsDefined(typeof(CompilerGeneratedAttribute));
		}

		public static bool HasCanonicalExcludeAttribute(this MemberInfo memberInfo)
		{
			return memberInfo.IsDefined(typeof(CanonicalExcludeAttribute), false);
		}

		/// <summary>
		/// Example: List&lt;int&gt; becomes List&lt;&gt;; a non-generic type or an open definition
		/// comes back unchanged.
		/// </summary>
		public static Type Virgin(this Type type)
		{
			if (type.IsGenericType)
				return type.GetGenericTypeDefinition();

			return type;
		}

		/// <summary>
		/// When interfaceType is an open generic such as IDictionary&lt;,&gt;, any closed form the
		/// type implements, like IDictionary&lt;string,int&gt;, matches and replaces it; otherwise
		/// only an exact match does. Returns false and leaves interfaceType unchanged when nothing
		/// matches, and with several matches whichever GetInterfaces lists first wins.
		/// </summary>
		public static bool FindInterface(this Type type, ref Type interfaceType)
		{
			bool hasParameters = interfaceType.IsGenericType && interfaceType.ContainsGenericParameters;
			foreach (var i in type.GetInterfaces())
			{
				if (hasParameters)
				{
					if (i.Virgin().Equals(interfaceType))
					{
						interfaceType = i;
						return true;
					}
				}
				else if (i.Equals(interfaceType))
				{
					interfaceType = i;
					return true;
				}
			}
			return false;
		}
	}
}
