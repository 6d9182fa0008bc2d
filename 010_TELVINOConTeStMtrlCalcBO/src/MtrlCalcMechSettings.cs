/*
 * Keeps the default concrete-mix mechanical settings in a file named CalcMech.dat under the
 * private settings path. Init must run first, because it sets the static file name that Save
 * reuses. Init reads the file if it exists and writes the current defaults when the file is
 * missing or cannot be read. ReadFile and WriteFile turn any unexpected failure into a
 * RecoverableException that carries the file name. Init recovers only from a failed read, while
 * Save turns every failure into a false return.
 */
using TELVINO.ConTeSt.MiscNoSer;
using System;
using System.IO;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
    public class MtrlCalcMechSettings
    {
        /// <summary>
        /// Shared by Init and Save, and stays null until Init has run.
        /// </summary>
        static string filename;
        public static void Init(ExecEnvData eed)
        {
            // tar reda på/konstruerar namnet på inställningsfilen
            filename = eed.PrivSetPath +@"\CalcMech.dat";
            // Starts true so that a missing file also gets a defaults file written.
            bool writeneeded = true;
            if (File.Exists(filename))
            {
                try
                {
                    ReadFile(filename);
                    // Cleared only after a read that did not throw. A file that held some other
                    // object type still counts as read, so it is not overwritten.
                    writeneeded = false;
                }
                catch (RecoverableException)
                {
                    // om det inte går, spara ner en default settings fil
                }
            }
            if (writeneeded)
            {
                // Errors from this write are not caught here, so a RecoverableException from a
                // failed write leaves Init.
                WriteFile(filename);
            }
        }

        public static bool Save()
        {
            try
            {
                // Any exception becomes false. This includes a call made before Init, because
                // FileStream throws on a null path.
                WriteFile(filename);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        static void ReadFile(string filename)
        {
            try
            {
                using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    object o = SerialContextInit.csMtrlCalc.CreateReader(fs).ReadObject();
                    // If the stored object has another type, DefMixMech keeps its current value.
                    if (o is ConcreteMixMechStruct)
                        ConcreteMixMechStruct.DefMixMech = (ConcreteMixMechStruct) o;
                    fs.Close();
                }
            }
            catch (UnrecoverableException)
            {
                // Both application exception types are rethrown unchanged so they are not wrapped
                // twice. Only other exceptions, such as I/O or format errors, get wrapped with the
                // file name and the original as inner exception.
                throw;
            }
            catch (RecoverableException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new RecoverableException(string.Format(Xlator.XI(
                    "3b152368-61b8-4a92-9e58-f709485fcc38",
                    "Kan inte läsa inställningar från {0}"),
                    filename),
                    e);
            }
        }

        static void WriteFile(string filename)
        {
            try
            {
                // FileMode.Create truncates an existing file, so a failure partway through can
                // leave an incomplete file behind.
                using (FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.Read))
                {
                    ConTeSt.Serialization.SerialWriter w = SerialContextInit.csMtrlCalc.CreateWriter(fs);
                    w.WriteObject(ConcreteMixMechStruct.DefMixMech);
                    w.Close();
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
                throw new RecoverableException(string.Format(Xlator.XI(
                    "26666fd1-ee3c-4c06-b371-7e6d975cbc2e",
                    "Kan inte spara inställningar {0}"),
                    filename),
                    e);
            }
        }
    }
}
