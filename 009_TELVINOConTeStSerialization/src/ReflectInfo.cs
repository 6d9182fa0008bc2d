/*
 * Holds a Scope and a flag named attributed, both set once at construction.
 */
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Serialization
{
	class ReflectInfo
	{
		internal Scope scope;
		internal bool attributed;

		
		 internal ReflectInfo(Scope scope, bool attributed)
		{
			this.scope = scope;
			this.attributed = attributed;
		}
	}
}
