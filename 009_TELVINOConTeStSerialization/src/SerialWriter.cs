/*
 * Converts an object to canonical form and passes it to the canonical writer; Close closes that
 * writer.
 */
namespace TELVINO.ConTeSt.Serialization
{
	public class SerialWriter
	{
		private Canonicalizer canonicalizer;
		private ICanonicalWriter canonicalWriter;
		
		internal SerialWriter(Canonicalizer canonicalizer, ICanonicalWriter canonicalWriter)
		{
			this.canonicalizer = canonicalizer;
			this.canonicalWriter = canonicalWriter;
		}

		public void WriteObject(object obj)
		{
			// The cast throws InvalidCastException if the canonicalizer returns anything but a
			// CanonicalObject for the root.
			var cobj = (CanonicalObject)this.canonicalizer.ToCanonicalObject(obj);

			this.canonicalWriter.WriteObject(cobj);
		}

		public void Close()
		{
			this.canonicalWriter.Close();
		}

	}
}
