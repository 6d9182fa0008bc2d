/*
 * Builds the shared XML serialization context for this assembly's attributed classes, then hands
 * it to the encapsulator and to migrator registration; scMaterials stays null until the
 * parameterless Init runs.
 */
namespace TELVINO.ConTeSt.Materials {
	public static class SerialContextInit {
		public static TELVINO.ConTeSt.Serialization.SerialContext scMaterials;

		public static void Init() {
			scMaterials = new TELVINO.ConTeSt.Serialization.SerialContext(new TELVINO.ConTeSt.Serialization.BasicXmlSerializer(),
				5);
			scMaterials.RegisterAttributedClasses(System.Reflection.Assembly.GetExecutingAssembly());
			TELVINO.ConTeSt.Misc.SerialContextInit.Init(scMaterials);

			Init(scMaterials);
			// Signed and encrypted capsules write and read their material through this context.
			TELVINO.ConTeSt.Misc.Security.SecEncapsulator.Instance.UsedSerialContext = scMaterials;

			// BOMigrator registrations
			TELVINO.ConTeSt.BOMigrator.RegisterMigrators.RegisterProblem(scMaterials);
		}

		/// <summary>
		/// Lets another context register this assembly's attributed classes too; the parameterless
		/// Init calls it on scMaterials.
		/// </summary>
		public static void Init(TELVINO.ConTeSt.Serialization.SerialContext sc) {
			sc.RegisterAttributedClasses(System.Reflection.Assembly.GetExecutingAssembly());
		}
	}
}
