/*
 * Creates writers and readers over streams; a writer also takes a canonical version.
 */
namespace TELVINO.ConTeSt.Serialization {

using System.IO;

public interface ICanonicalSerializer {

  ICanonicalWriter CreateWriter(Stream outputStream, int canonicalVersion);

  ICanonicalReader CreateReader(Stream inputStream);

  }
}
