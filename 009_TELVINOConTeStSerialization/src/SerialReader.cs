/*
 * Reads one canonical object, migrates it from the stored format version to the current one, then
 * converts it to a real object. Migration uses a non-tracking factory whose Ids start from the
 * reader's GetMaxId() value, and a new factory is made for each read.
 */
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Serialization
{
	public class SerialReader
	{
		private ICanonicalReader canonicalReader;
		private CanonicalMigrator migrator;
		private Canonicalizer canonicalizer;

		internal SerialReader(Canonicalizer canonicalizer, CanonicalMigrator migrator, ICanonicalReader canonicalReader)
		{
			this.canonicalReader = canonicalReader;
			this.migrator = migrator;
			this.canonicalizer = canonicalizer;
		}

		public int ReadingVersion
		{
			get
			{
				return this.canonicalReader.GetVersion();
			}
		}
		
		public object ReadObject()
		{
			var co = this.canonicalReader.ReadObject();
			var factory = new CanonicalMigrationFactory(this.canonicalReader.GetMaxId());
			this.migrator.MigrateFromVersion(co, this.canonicalReader.GetVersion(), factory);
			
			return this.canonicalizer.ToRealObject(co);
		}
	}
}
