/*
 * Builds one shared serialization context on first use and hands this assembly to it. Init is
 * public so other contexts can be given the same classes.
 */
using TELVINO.ConTeSt.Serialization;

using System.Reflection;

namespace TELVINO.ConTeSt.XlateBase {
	public static class SerialContextInit {
		public static SerialContext LocalContext { get; private set; }
		static SerialContextInit() {
			// Field initializers run before this body, so the context gets XlateVersion as 0.
			LocalContext = new SerialContext(new BasicXmlSerializer(), XlateVersion);
			Init(LocalContext);
		}
		public static int XlateVersion = 0;
		public static void Init(SerialContext sc) {
			sc.RegisterAttributedClasses(Assembly.GetExecutingAssembly());
		}
	}
}
