/*
 * Reads or writes one object graph through a SerialContext, either to a file or to a byte array.
 * Each method lets RecoverableException and UnrecoverableException pass through unchanged and
 * wraps any other exception in CannotOpenFileException when reading or CannotWriteToFileException
 * when writing. Reads also check the result's type: anything that isn't a T raises
 * WrongDataInStream, which passes through because it is a RecoverableException.
 */
using System;
using System.IO;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Serialization
{
	public class SerializeHelper
	{
		public class CannotOpenFileException : RecoverableException
		{
			public CannotOpenFileException() : base("Cannot open file") { }
			public CannotOpenFileException(Exception inner) : base("Cannot open file", inner) {}
		}

		public class CannotWriteToFileException : RecoverableException
		{
			public CannotWriteToFileException() : base("Cannot write to file") { }
			public CannotWriteToFileException(Exception inner) : base("Cannot write to file", inner) {}
		}

		public class WrongDataInStream : RecoverableException
		{
			public WrongDataInStream() : base("Wrong data in stream") { }
			public WrongDataInStream(Exception inner) : base("Wrong data in stream", inner) {}
		}

		/// <summary>
		/// FileShare.Read lets others read the file meanwhile; a missing file surfaces as
		/// CannotOpenFileException wrapping the FileNotFoundException.
		/// </summary>
		public static T ReadFromFile<T>(string filename, SerialContext sc)
		{
			try
			{
				using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
				{
					SerialReader reader = sc.CreateReader(fs);
					object x = reader.ReadObject();
					fs.Close();

					// A null result fails the is test, so a null root also raises
					// WrongDataInStream.
					if (x is T)
						return (T)x;
					else
						throw new WrongDataInStream();
				}
			}
			catch (UnrecoverableException)
			{
				// Known exception kinds are rethrown before the general catch, so they are not
				// wrapped.
				throw;
			}
			catch (RecoverableException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new CannotOpenFileException(e);
			}
		}

		public static void WriteToFile(string filename, SerialContext sc, object towrite)
		{
			try
			{
				// FileMode.Create replaces any existing content of the file before writing starts.
				using (FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.Read))
				{
					SerialWriter writer = sc.CreateWriter(fs);
					writer.WriteObject(towrite);
					// Closing the writer first lets it finish its output while the stream is still
					// open.
					writer.Close();
					fs.Close();
				}
			}
			catch (UnrecoverableException)
			{
				throw;
			}
			catch (RecoverableException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new CannotWriteToFileException(e);
			}
		}

		/// <summary>
		/// Reads from a caller's byte array through a read-only stream; failures are reported as
		/// CannotOpenFileException just like file reads.
		/// </summary>
		public static T ReadFromDataArray<T>(byte[] data, SerialContext sc)
		{
			try
			{
				using (MemoryStream fs = new MemoryStream(data, false))
				{
					SerialReader reader = sc.CreateReader(fs);
					object x = reader.ReadObject();
					fs.Close();

					if (x is T)
						return (T)x;
					else
						throw new WrongDataInStream();
				}
			}
			catch (UnrecoverableException)
			{
				throw;
			}
			catch (RecoverableException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new CannotOpenFileException(e);
			}
		}

		public static byte[] WriteToDataArray(SerialContext sc, Object towrite)
		{
			try
			{
				using (MemoryStream ms = new MemoryStream())
				{
					SerialWriter writer = sc.CreateWriter(ms);
					writer.WriteObject(towrite);
					writer.Close();
					ms.Close();
					// MemoryStream.ToArray still works after Close, so the bytes can be taken once
					// the stream is closed.
					return ms.ToArray();
				}
			}
			catch (UnrecoverableException)
			{
				throw;
			}
			catch (RecoverableException)
			{
				throw;
			}
			catch (Exception e)
			{
				// Any other failure is reported as CannotWriteToFileException even though no file
				// is involved.
				throw new CannotWriteToFileException(e);
			}
		}
	}
}
