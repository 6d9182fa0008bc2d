#nullable enable
using System;
using System.IO;

using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.MiscNoSer;


namespace TELVINO.ConTeSt.MtrlEditGUIWPF
{
	public class DatabaseDocAbs
	{
		/// <summary>
		/// Kept in a non-generic base so all DatabaseDoc&lt;,&gt; types share one counter for
		/// unnamed documents.
		/// </summary>
		protected static int noNameCount = 1;
	}

	public class DatabaseDoc<Titem, Tdb> : DatabaseDocAbs
		where Titem : MAbsMaterial
		where Tdb : MAbsDatabase<Titem>
	{
		// A database document, either a file or an unnamed document. 
		// Data members marked public get are intended to be directly accessed, rather than 
		// through property wrappers. (No sense in doubling the API surface.)

		public delegate void NotifyDirtyChangedDel();
		public NotifyDirtyChangedDel? NotifyDirtyChange;

		/// <summary>
		/// Set only by the unnamed-document constructor; stays 0 for documents opened from a file.
		/// </summary>
		readonly int noNameNumber;  // name otherwise assigned
		string? fileName;

		public Tdb Database { get; private set; }
		public bool Valid { get { return Database != null; } }

		public bool HasFileName { get { return fileName != null; } }
		public string FileName
		{
			get
			{
				if (HasFileName)
					return fileName ?? throw new RecoverableException("Mtrl_Bug.202002182348");
				else
					return string.Format(Xlator.XI("22af70dd-2489-4c57-a581-229c2dc3c0e5", "UtanNamn{0}"),noNameNumber);
			}
		}

		/// <summary>
		/// The name to display in a tab header.
		/// </summary>
		public string TabName
		{
			get
			{
				return FileName + "[" + MDBFactory.TypeInfo(Database.DBType).Name + "]";
			}
		}
		// The factor distinguishing the clean state is that it has been saved.
		private bool dirty = true;
		public bool IsDirty { get {return dirty; } }
		public void SetDirty()   // called externally.
		{
			// Notifies only on the clean-to-dirty change, so repeated edits raise one
			// notification.
			if (!dirty)
			{
				dirty = true;
				if (NotifyDirtyChange != null)
					NotifyDirtyChange();
			}
		}

		// constructor
		public DatabaseDoc(Tdb db)
		{
			noNameNumber = noNameCount++;
			fileName = null;
			dirty = true;
			Database = db;
		}
		public DatabaseDoc(Tdb db, string filename)
		{
			fileName = filename;
			dirty = false;
			Database = db;
		}

		// save operations
		public void Save()  // save to the database's existing file.
		{
			// Needs a file name: on an unnamed document the write fails with a
			// RecoverableException. dirty stays true if writing throws.
			Database.CommitChangesBeforeSave();
			WriteFile(fileName);
			dirty = false;
			if (NotifyDirtyChange != null)
				NotifyDirtyChange();
		}

		public void Save(string filename)   // save also as name a given file
		{
			Database.CommitChangesBeforeSave();
			WriteFile(filename);
			// Adopted only after a successful write, so a failed save keeps the old name.
			fileName = filename;
			dirty = false;
			if (NotifyDirtyChange != null)
				NotifyDirtyChange();
		}

		public void SaveSigned(string filename, MPublisherCertificate cert, bool conf)
		{
			// Signs a copy so the open database stays unsigned; file name and dirty state are
			// untouched.
			Tdb dbe = (Tdb)Database.Clone();
			dbe.SetSignedForPublishing(cert, DateTime.Now, conf);
			WriteFile(filename, dbe);
		}

		// worker function
		void WriteFile(string? filename, Tdb? db = null)
		{
			try
			{
				// Create truncates any existing file; other readers may open it during the write.
				using (var fs = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.Read))
				{
					SerialWriter writer = SerialContextInit.scMaterials.CreateWriter(fs);
					// the following writer statement works correctly since SerialBase objects can be any derived type, 
					// and has the two consequences that the type information is written to the file, and that the conversion 
					// of the argument to SerialBase is done by the compiler rather than the LLEInfo being passed Tdb
					// so GetValue returns Tdb, the correct type for Read, which would fail otherwise due to a cast error. 
					if (db == null)
						writer.WriteObject(Database);
					else
						writer.WriteObject(db);
					writer.Close();
					fs.Close();
				}
			}
			catch (UnrecoverableException) { throw; }
			catch (RecoverableException) { throw; }
			catch (Exception e)
			{
				// Recoverable and Unrecoverable exceptions pass through unchanged; anything else
				// becomes a RecoverableException naming the file.
				throw new RecoverableException(string.Format(Xlator.XI("45756b3e-7cba-4859-86b8-502f1a348c99","Kan inte skriva till {0}"), filename), e);
			}
		}
	}
}
