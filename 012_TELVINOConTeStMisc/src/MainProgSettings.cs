/*
 * Holds program-wide settings as one shared instance and stores it through a SerialContext built
 * on BasicXmlSerializer, in Main.dat under the private settings path. Init must run first: it sets
 * the file name Save reuses, loads the file or falls back to defaults, syncs the material path
 * with the ExecEnvData and writes back when anything was created or corrected. ReadFile and
 * WriteFile turn unexpected failures into RecoverableException, which Init tolerates when reading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.XlateBase;
using System.Reflection;
using System.IO;


namespace TELVINO.ConTeSt.Misc
{
    [CanonicalTarget("B6B2B16D-E316-4770-AE51-B82CEECF30B0")]
    public class MainProgSettings
    {

        static MainProgSettings()
        {
            // Built once in the static constructor with the attributed classes of this assembly
            // registered, so reading and writing share one context.
            PrivSc = new SerialContext(new BasicXmlSerializer(), 5);
            PrivSc.RegisterAttributedClasses(Assembly.GetExecutingAssembly());
        }

        [CanonicalTarget("A8565A50-2BD7-4ABF-BC7D-0113197EED8B")]
        public enum RequireMeshApprovalEnum
        {
            Always,
            FreeMode,
            ManuallyChangedSize
        }
        RequireMeshApprovalEnum requireMeshApproval = RequireMeshApprovalEnum.ManuallyChangedSize;
        public RequireMeshApprovalEnum RequireMeshApproval
        {
            get { return requireMeshApproval; }
            set { requireMeshApproval = value; }
        }
        double stdSimLength = 28;
        public double StdSimLength { get { return stdSimLength; } set { stdSimLength = value; } }
        double stdSimLengthMoist = 360;
        public double StdSimLengthMoist { get { return stdSimLengthMoist; } set { stdSimLengthMoist = value; } }


        bool warnBeforeFreeMode = true;
        public bool WarnBeforeFreeMode { get { return warnBeforeFreeMode; } set { warnBeforeFreeMode = value; } }
        [CanonicalExclude]
        public bool FirstRun { get; private set; }

        string privMtrlPath = null;
        public string PrivMtrlPath { get { return privMtrlPath; } set { privMtrlPath = value; } }

        Dictionary<string, bool> dicSkipYCOrgFiles = new Dictionary<string, bool>();
        public Dictionary<string, bool> DicSkipYCOrgFiles { get { return dicSkipYCOrgFiles; } }

        [CanonicalExclude]
        XlateTable langTable;
        public XlateTable LanguageTable
        {
            get { return langTable; }
            set
            {
                langTable = value;
                // A selected index past the end of the new table is reset to 0. The value must not
                // be null, because its ListLangDefs is read right away.
                if (SelectedLanguage >= langTable.ListLangDefs.Count)
                    SelectedLanguage = 0;
            }
        }
        [CanonicalExclude]
        public bool AllowChoiceOfSwedish { get; set; }
        public int SelectedLanguage { get; set; }

        /// <summary>
        /// FirstRun stays false for instances from this constructor. It is true only for defaults
        /// made by the parameterless constructor in Instance or Init.
        /// </summary>
        protected MainProgSettings(CanonicalTargetAttribute ct)
        {
            FirstRun = false;
            SelectedLanguage = 0;
        }


        protected MainProgSettings()
        {
            FirstRun = true;
            SelectedLanguage = 0;
        }
        [CanonicalExclude]
        static MainProgSettings instance = null;
        [CanonicalExclude]
        static string filename;
        [CanonicalExclude]
        static SerialContext PrivSc;
        /// <summary>
        /// Creates a default instance on first use when none is loaded; that default reaches disk
        /// only through Init or Save.
        /// </summary>
        public static MainProgSettings Instance
        {
            get
            {
                if (instance == null) instance = new MainProgSettings();
                return instance;
            }
        }
        public static void Init(ExecEnvData eed)
        {
            // Clearing instance first means an unreadable or missing file ends in a fresh default,
            // which is then saved.
            instance = null;
            filename = eed.PrivSetPath + @"\Main.dat";
            bool needsave = false;
            if (File.Exists(filename))
            {
                try
                {
                    ReadFile(filename);
                }
                catch (RecoverableException)
                { }
            }
            if (instance == null)
            {
                instance = new MainProgSettings();
                needsave = true;
            }
            // A missing or no-longer-existing material directory is replaced by what
            // eed.FixMtrlPath puts in eed.MtrlPath. A valid stored path is instead copied into
            // eed.
            if (instance.privMtrlPath == null || !Directory.Exists(instance.privMtrlPath))
            {
                eed.FixMtrlPath();
                instance.privMtrlPath = eed.MtrlPath;
                needsave = true;
            }
            else
                eed.MtrlPath = instance.privMtrlPath;
            // Writes only when defaults were created or the path changed, so an intact file is
            // left untouched.
            if (needsave) WriteFile(filename);
        }

        public static void Save()
        {
            // Requires Init to have set filename. With no file name the FileStream call fails, and
            // WriteFile reports that as a RecoverableException.
            WriteFile(filename);
        }

        private static void ReadFile(string filename)
        {
            try
            {
                using (FileStream fs = new FileStream(filename,
                    FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    object o = PrivSc.CreateReader(fs).ReadObject();
                    // A file holding some other type leaves no instance, which Init turns into
                    // defaults.
                    if (o is MainProgSettings)
                        instance = (MainProgSettings)o;
                    else
                        instance = null;
                    fs.Close();
                }
            }
            catch (UnrecoverableException)
            {
                // Each failure path clears instance before rethrowing, so no partly loaded
                // settings survive a failed read.
                instance = null;
                throw;
            }
            catch (RecoverableException)
            {
                instance = null;
                throw;
            }
            catch (Exception e)
            {
                instance = null;
                throw new RecoverableException(string.Format(Xlator.XI("477bfac3-101e-4403-a9a3-0004fbec7274",
                    "Kan inte läsa inställningar från {0}"), filename), e);
            }
        }
        private static void WriteFile(string filename)
        {
            try
            {
                // FileMode.Create replaces any existing file, so the file holds exactly the
                // current instance.
                using (FileStream fs = new FileStream(filename,
                    FileMode.Create, FileAccess.Write, FileShare.Read))
                {
                    SerialWriter wr = PrivSc.CreateWriter(fs);
                    wr.WriteObject(instance);
                    wr.Close();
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
                throw new RecoverableException(string.Format(Xlator.XI("b48a5aa7-cdc5-4ddc-8ae7-1bea12036c38",
                    "Kan inte spara inställningar i {0}"), filename), e);
            }
        }
    }
}
