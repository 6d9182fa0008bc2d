/*
 * Stores the default mix structure ConcreteMixStruct.DefMix in a Calc.dat file in the private
 * settings folder. Init must run first: it records the path, loads the file, and writes the
 * current defaults when the file is missing or unreadable. Save writes the defaults back later.
 */
using System;
using System.IO;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
	/// <summary>
	/// Contains settings for calculation of material properties
	/// </summary>
	 
	public class MtrlCalcSettings
	{
		/// <summary>
		/// Set only by Init; before Init, Save has no path to write to.
		/// </summary>
		private static string filename;

		public static void Init(ExecEnvData eed)
		{
			filename = eed.PrivSetPath + @"\Calc.dat";

			// read and reset to default if problems
			bool initialize = true;
			if (File.Exists(filename))
			{
				try
				{
					ReadFile(filename);
					// A file whose stored object is not a ConcreteMixStruct still counts as read
					// and is not rewritten.
					initialize = false;
				}
				catch (RecoverableException) { };
			}

			// if not read, create new file with default values
			if (initialize) WriteFile(filename);

		}

		/// <summary>
		/// Returns false instead of throwing on any failure.
		/// </summary>
		public static bool Save()
		{
			try
			{
				WriteFile(filename);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}




		private static void ReadFile(string filename)
		{
			try
			{
				// deserialize data
				using (FileStream f = new FileStream(filename
				, FileMode.Open, FileAccess.Read, FileShare.Read))
				{
					Serialization.SerialReader reader = SerialContextInit.csMtrlCalc.CreateReader(f);
					object z = reader.ReadObject();
					// DefMix changes only when the stored object is a ConcreteMixStruct.
					if (z is ConcreteMixStruct) ConcreteMixStruct.DefMix = z as ConcreteMixStruct;

					f.Close();
				}

			}
			catch (UnrecoverableException) { throw; }
			catch (RecoverableException) { throw; }
			catch (Exception x)
			{
				// Other errors are wrapped in RecoverableException, so Init treats them as a bad
				// file and writes defaults; an UnrecoverableException still escapes Init.
				throw new RecoverableException(String.Format(MiscNoSer.Xlator.XI("4648a5ae-e983-4725-b531-14fe04c97b2f", "Kan inte läsa inställningar från {0}"), filename), x);
			}
		}


		/// <summary>
		/// FileMode.Create truncates an existing file before the defaults are written.
		/// </summary>
		private static void WriteFile(string filename)
		{
			try
			{
				// serialize data
				using (FileStream f = new FileStream(filename
				, FileMode.Create, FileAccess.Write, FileShare.Read))
				{

					Serialization.SerialWriter writer = SerialContextInit.csMtrlCalc.CreateWriter(f);
					writer.WriteObject(ConcreteMixStruct.DefMix);
					writer.Close();

					f.Close();
				}

			}
			catch (UnrecoverableException) { throw; }
			catch (RecoverableException) { throw; }
			catch (Exception x)
			{
				throw new RecoverableException(String.Format(MiscNoSer.Xlator.XI("2a14dab8-aaae-4982-83f8-e9a225032857", "Kan inte spara inställningar {0}"), filename), x);
			}

		}

	}

}
