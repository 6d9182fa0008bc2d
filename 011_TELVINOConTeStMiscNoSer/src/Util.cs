namespace TELVINO.ConTeSt.MiscNoSer
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using System.Reflection;


    /// <summary>
    /// Xlator, sätt provider av typen <see cref="IXStringLookup"/>
    /// </summary>
    public static class Xlator
    {
        static private IXStringLookup lookupprovider;
        static public void SetProvider(IXStringLookup p)
        {
            lookupprovider = p;
        }

        /// <summary>
        /// Dummyfunktion anrop med endast str
        /// utan separerat kommentarfält
        /// betyder inte XI-kontroll skall göras
        /// </summary>
        /// <param name="defstr">default sträng som returneras om ingen XI görs</param>
        /// <returns>defstr</returns>
        static public string X(string defstr)
        {
            // Returns the text unchanged with no lookup; it only marks strings that are not meant
            // to be translated.
            return defstr;
        }

        /// <summary>
        /// Dummyfunktion anrop med separat kommentarfält
        /// betyder inte XI-kontroll skall göras
        /// kommentarsfältet kan inkludera uppgifter om var strängen används
        /// för att underlätta vid flyttning av nycklar mellan olika utgåvor av src
        /// </summary>
        /// <param name="comment">Kommentar med information om sträng i fråga, får inte innehålla double quote "</param>
        /// <param name="defstr">default sträng som returneras om ingen XI görs</param>
        /// <returns>defstr</returns>
        static public string X(string comment, string defstr)
        {
            return defstr;
        }
        /// <summary>
        /// Försök eventuell lookup av sträng, om ingen lookupprovider finns
        /// returneras default sträng
        /// </summary>
        /// <param name="strid">sträng-id som används i provider för att slå upp sträng</param>
        /// <param name="defstr">defaultsträng att returnera vid fel</param>
        /// <returns>lookup:ad sträng eller defstr</returns>
        static public string XI(string strid, string defstr)
        {
            if (lookupprovider == null)
                return defstr;
            // Lookup with no provider set always gives defstr, so text still shows before
            // SetProvider is called.
            return lookupprovider.X(strid, defstr);
        }

        /// <summary>
        /// Försök eventuell lookup av sträng, om ingen lookupprovider finns
        /// returneras default sträng
        /// 
        /// Tillåter kommentar med information om hur XI används för replace av språkstrings
        /// </summary>
        /// <param name="strid">sträng-id som används i provider för att slå upp sträng</param>
        /// <param name="comment">Kommentar med information om sträng i fråga, får inte innehålla double quote "</param>
        /// <param name="defstr">defaultsträng att returnera vid fel</param>
        /// <returns>lookup:ad sträng eller defstr</returns>
        static public string XI(string strid, string comment, string defstr)
        {
            // The comment argument is not passed on; it only documents the string at the call
            // site.
            if (lookupprovider == null)
                return defstr;
            return lookupprovider.X(strid, defstr);
        }
    }

    /// <summary>
    /// Interface för provider av externa strängar som skall användas i ConTeSt
    /// Externa strängar kan komma från olika källor och ett kvalificerat anrop
    /// är utformat med fält som beskriver källa
    /// 
    /// Anmärkning: används normalt inte direkt i programkoden! se <see cref="Xlator"/> i stället
    /// </summary>
    public interface IXStringLookup
    {
        /// <summary>
        /// Slå upp sträng med ID och returnera defaultsträng om ingen sträng hittas
        /// </summary>
        /// <param name="strid">sträng-ID för sträng som lookup skall göras för, får inte innehålla double quote (")</param>
        /// <param name="defstr">defaultsträng som returneras om lookup inte hittar sträng</param>
        /// <returns>lookup:ad sträng eller defstr</returns>
        string X(string strid, string defstr);
    }

    public class RecoverableException : Exception
    {
        public RecoverableException(string message) : base(message) { }
        public RecoverableException(string message, Exception inner) : base(message, inner) { }
    }

    public class UnrecoverableException : Exception
    {
        public UnrecoverableException(string message) : base(message) { }
        public UnrecoverableException(string message, Exception inner) : base(message, inner) { }
    }
    public class ChangingWriteProtectedException : UnrecoverableException
    {
        /// <summary>
        /// The message is looked up when the exception is created, so it follows the provider
        /// active at that moment.
        /// </summary>
        public ChangingWriteProtectedException() 
            : base(Xlator.XI("bb0129e5-e079-4124-9604-b2074b0865bf","Försök att ändra skrivskyddad materialdefinition"))
        { }
    }    

    public static class Extensions
    {
        /// <summary>
        /// Builds the report innermost exception first, each as message, stack trace and a
        /// "-------" separator line, so the root cause is at the top.
        /// </summary>
        public static string GetRecStackTrace(this Exception e)
        {
            if (e.InnerException == null)
                return e.Message + "\r\n" + e.StackTrace + "\r\n-------\r\n";
            return e.InnerException.GetRecStackTrace() + e.Message + "\r\n" + e.StackTrace + "\r\n-------\r\n";
        }
    }

    public static class StringExtensions
    {
        public static System.Collections.Generic.List<string> SplitLines(this string input)
        {
            return input.SplitDel("\r\n");
        }
        public static System.Collections.Generic.List<string> SplitTabs(this string input)
        {
            return input.SplitDel("\t");
        }

        /// <summary>
        /// Splits on every occurrence of delimiter, which must be non-empty or the start index
        /// never advances. A trailing delimiter adds no final empty entry, but adjacent delimiters
        /// do: "a\t\tb\t" gives ["a", "", "b"], and an empty input gives an empty list.
        /// </summary>
        public static System.Collections.Generic.List<string> SplitDel(this string input, string delimiter)
        {
            System.Collections.Generic.List<string> result = new System.Collections.Generic.List<string>();
            int startindex = 0;
            int endindex;
            while (startindex < input.Length)
            {
                endindex = input.IndexOf(delimiter, startindex);
                if (endindex < 0)
                {
                    // sista strängen inte avslutad med del
                    result.Add(input.Substring(startindex));
                    break;
                }
                // lägg till i lista och fortsätt efter delimiter                
                result.Add(input.Substring(startindex, endindex - startindex));
                // Skips past the whole delimiter, so "\r\n" is consumed as one unit and a lone
                // "\r" or "\n" stays inside the text.
                startindex = endindex + delimiter.Length;
            }
            return result;
        }

    }

    public interface IChangable
    {
        bool CanChange { get; }
    }

    public class TELVINOReleaseCheck
    {
        private static List<string> validKeys;

        public static bool IsOk { get; private set; }

        /// <summary>
        /// The static constructor runs once, on first use of this class, so the signature check
        /// happens a single time per process and IsOk does not change afterwards.
        /// </summary>
        static TELVINOReleaseCheck()
        {
            IsOk = false;
            validKeys = new List<string>();
            validKeys.Add("<RSAKeyValue><Modulus>tBb5uoTBrHcX/H1vzN7f3dJG9KpgZZyC+aZgT1fWhwy6zTZ0R27BC7eW/nZV61fnctjC0/nQbXKDhOVKmTbII5JFp4Th1uPyxf01Rj3ujjJAnjNH+EX9ZSIQJAeGIAdK7ZuVuCL+9r7HqbgxVwVHMPdR6+aGiBhpSxEWlEa6G+Qu8rDsy4AolKaL+mxw89eexa6exu2P5H92vrbWiGQ0dkBa0ZK5bGBlq1fm+AmNa8emPpGa/gUN5T0qXGpMZC1OMWhcTqsaAfTWMOp6uMcaWf4PvRTGDJjDPVEq83nKBrj0Y2SmJepDxI4XlF2yT9BeyaN51TO7Hkg2V99pNzbrkJ89mOL1EiaRgveEVwNUFpWNr0GZo2Ij0fgQVZ+ZJ6NRv+V2Wu0WwLv6ZuJxUNcOhTLceDSx5OfNPx5lbvIug3k9Tx5QrP54F2YQa4t0xkwxqdOMNDqnxCFJQmlb7dk5YvSAc5WMSv5K2s00gWNHC4wiHtPk50wEPixN/y3nf/PR</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>");
            Check();
        }

        private static bool CheckAssembly(Assembly a)
        {
            X509Certificate2 cert;
            try
            {
                // This reads the Authenticode certificate embedded in the entry executable; an
                // unsigned file or one that cannot be read throws, and that is treated as a failed
                // check.
                cert = new X509Certificate2(X509Certificate.CreateFromSignedFile(a.Location));
            }
            catch
            {
                //exe utan signering..
                return false;
            }
            // Only the public key of the signing certificate is compared, as RSA key XML without
            // private parts, so a certificate renewed with the same key still matches the entry in
            // validKeys.
            string k = cert.PublicKey.Key.ToXmlString(false);
            if (!validKeys.Contains(k))
            {
                return false;
            }
            return true;
        }

        private static void Check()
        {
            IsOk = false;
            // Only the entry assembly is checked, not the library assemblies it loads.
            if(!CheckAssembly(Assembly.GetEntryAssembly()))
            {
                return;
            }
            IsOk = true;
        }

        public static void Control()
        {
            if (IsOk)
                return;
            // Ends the process at once with exit code -10; no finally blocks or shutdown handlers
            // of the caller get a chance to run.
            Environment.Exit(-10);
        }        
    }

    public static class FileExtensions
    {
        public static void DeleteByPattern(String path, String pattern)
        {
            System.IO.DirectoryInfo di = new DirectoryInfo(path);
            // Only files matching pattern directly in path are deleted, not those in subfolders; a
            // file that cannot be deleted throws and stops the loop.
            foreach (System.IO.FileInfo fi in di.GetFiles(pattern))
            {
                fi.Delete();
            }
        }
        /// <summary>
        /// Return true if file can be created or replaced with a new file
        /// type FileAccess.Write, FileShare.None
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static bool IsFileNewWritable(String filename)
        {
            // om file inte finns kolla att den kan skapas,
            // om finns kolla att den kan öppnas som skrivbar
            if (System.IO.File.Exists(filename))
            {
                System.Diagnostics.Debug.WriteLine(filename + " exists");
                try
                {
                    // FileMode.Open keeps the existing contents; FileShare.None makes the open
                    // fail when another process holds the file.
                    using (Stream s = new FileStream(filename, System.IO.FileMode.Open, FileAccess.Write, FileShare.None))
                    {
                        s.Close();
                    }
                }
                catch
                {
                    System.Diagnostics.Debug.WriteLine(filename + " check failed");
                    return false;
                }
                System.Diagnostics.Debug.WriteLine(filename + " check passed");
            }
            else
            {
                System.Diagnostics.Debug.WriteLine(filename + " not exists");
                try
                {
                    // The test file is removed right after it is created, so a successful check
                    // leaves nothing behind.
                    using (Stream s = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                        s.Close();
                    }
                    System.IO.File.Delete(filename);
                }
                catch
                {
                    System.Diagnostics.Debug.WriteLine(filename + " check failed");
                    return false;
                }
                System.Diagnostics.Debug.WriteLine(filename + " check passed");
            }
            return true;
        }
    }

    public class ExecEnvData
    {
        static ExecEnvData instance;
        Dictionary<string, Object> TheReg;        
        string subDirMtrlPath;
        string subDirNameFull;

        /// <summary>
        /// Creates a default instance on first access; InitRelease and InitDebug replace it with a
        /// new one, so references taken earlier keep the old paths.
        /// </summary>
        public static ExecEnvData Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ExecEnvData();
                }
                return instance;
            }
        }
        
        /// <summary>
        /// Writing an existing key replaces its value, whatever type was stored before.
        /// </summary>
        public void WriteReg(string key, string value) { TheReg[key] = value; }
        public void WriteReg(string key, bool value)  { TheReg[key] = value; }
        public void WriteReg(string key, int value)  { TheReg[key] = value; }
        public void WriteReg(string key, double value)  { TheReg[key] = value; }
        public void WriteReg(string key, object value) 
        {         
            TheReg[key] = value; 
        }
        /// <summary>
        /// The read methods unbox directly: a missing key throws KeyNotFoundException and a value
        /// stored under another type throws InvalidCastException, so an int written with WriteReg
        /// cannot be read back with ReadRegDouble.
        /// </summary>
        public string ReadRegString(string key) {return (string)TheReg[key]; }
        public bool ReadRegBool(string key) { return (bool)TheReg[key]; }
        public int ReadRegInt(string key) { return (int)TheReg[key]; }
        public double ReadRegDouble(string key) {  return (double)TheReg[key]; }
        public object ReadRegObject(string key) { return TheReg[key]; }

        public string MtrlPath { get; set; }
        public string TempPath { get; set; }
        public string WorkPath { get; set; }
        public string PrivSetPath { get; set; }

        public string OrgFilesPath { get; private set; }
        public string ExecPath { get; private set; }
        public string ExecPathTools32 { get; private set; }
        public string ExecPathTools64 { get; private set; }
        public string ExecPathTools
        {
            get
            {
                // Chooses by the bitness of the operating system, not of the running process, so a
                // 32-bit process on a 64-bit system gets the 64-bit tools folder.
                if (!Environment.Is64BitOperatingSystem) 
                    return ExecPathTools32;
                else 
                    return ExecPathTools64;
            }
        }
        public bool Valid { get; private set; }        

        protected bool FixPrivSetPath()
        {
            // skapa filepath om inte finns
            if(!System.IO.Directory.Exists(PrivSetPath))
            {
                if (System.IO.Directory.CreateDirectory(PrivSetPath) == null)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Sets MtrlPath below Personal and creates the folder if missing.
        /// Personal is required as base path for MtrlPath for write access.
        /// </summary>
        /// <returns></returns>
        public bool FixMtrlPath()
        {
            // Plain string concatenation, so subDirMtrlPath must begin with a directory separator;
            // before a Setup call it is null and MtrlPath becomes the Personal folder itself.
            MtrlPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + subDirMtrlPath;
            if (!System.IO.Directory.Exists(MtrlPath))
            {
                if (System.IO.Directory.CreateDirectory(MtrlPath) == null)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Defaults point to the user's Personal folder until SetupDebug or SetupRelease runs;
        /// ExecPathTools32 and ExecPathTools64 stay null until then.
        /// </summary>
        protected ExecEnvData()
        {
            TheReg = new Dictionary<string, object>();
            MtrlPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            OrgFilesPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            PrivSetPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            TempPath = Path.GetTempPath();
            WorkPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            ExecPath = "";
            Valid = true;
            CompExeName = "ProTeSt";
            MtrlEditExeName = "ProTeSt MtrlEdit";
            MtrlCalcExeName = "ProTeSt MtrlCalc";
            CompFileFilter = "All files(.*)|*.*";
            CompFileDefExt = ".txt";
            MDBFileDefExtPart = "telvino";
        }
        protected bool SetupDebug(string execpath, string subdirnamefull, string subdirmtrlpath)        
        {
            subDirNameFull = subdirnamefull;
            subDirMtrlPath = subdirmtrlpath;
            // Debug paths are resolved relative to the build output folder, three levels up for
            // Work, OrgMaterial and Private, and four levels up for the tool folders.
            WorkPath = new DirectoryInfo(execpath + @"\..\..\..\Work").FullName;
            TempPath = Path.GetTempPath();
            ExecPath = execpath;
            ExecPathTools32 = new DirectoryInfo(execpath + @"\..\..\..\..\ExtTools32").FullName;
            ExecPathTools64 = new DirectoryInfo(execpath + @"\..\..\..\..\ExtTools64").FullName;
            OrgFilesPath = new DirectoryInfo(execpath + @"\..\..\..\OrgMaterial").FullName;
            PrivSetPath = new DirectoryInfo(execpath + @"\..\..\..\Private").FullName;
            // PrivSetPath is created when missing; setup reports failure only if that step fails,
            // and Valid is left as it was.
            if (!FixPrivSetPath())
            {
                return false;
            }
            Valid = true;
            return true;
        }

        protected bool SetupRelease(string execpath, string subdirnamefull, string subdirmtrlpath)
        {
            subDirNameFull = subdirnamefull;
            subDirMtrlPath = subdirmtrlpath;
            WorkPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            TempPath = Path.GetTempPath();            
            ExecPath = execpath;
            ExecPathTools32 = execpath + @"\Tools32";
            ExecPathTools64 = execpath + @"\Tools64";
            OrgFilesPath = execpath + @"\Database";
            // subDirNameFull is appended as is, so it must also begin with a separator.
            PrivSetPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + subDirNameFull;
            if (!FixPrivSetPath())
            {
                return false;
            }
            Valid = true;
            return true;
        }


        /// <summary>
        /// init release utan att kolla likhet med arbetskatalog 
        /// </summary>
        /// <param name="execpath"></param>
        /// <param name="subdirnamefull"></param>
        /// <returns></returns>
        public static bool InitRelease(string execpath, string subdirnamefull, string subdirmtrlpath)
        {
            // The signature control comes first, so a release start without a matching signature
            // exits before any path or folder is set up.
            TELVINOReleaseCheck.Control();
            instance = new ExecEnvData();
            return instance.SetupRelease(execpath, subdirnamefull, subdirmtrlpath);
        }

        public static bool InitDebug(string execpath, string subdirnamefull, string subdirmtrlpath)
        {
            instance = new ExecEnvData();
            bool retval = instance.SetupDebug(execpath, subdirnamefull, subdirmtrlpath);
            return retval;
        }

        public bool Save()
        {
            return true;
        }
        /// <summary>
        /// File filters & ext can be set to msg output format, when running MtrlEdit and MtrlCalc as separate applications
        /// CompExeName muste be set access execution by StartComp
        /// </summary>
        public string CompExeName { get; set; }
        public string MtrlEditExeName { get; set; }
        public string MtrlCalcExeName { get; set; }
        public string MtrlCalcMechExeName { get; set; }
        public string CompFileFilter { get; set; }
        public string CompFileDefExt { get; set; }
        public string CalcFileFilter { get; set; }
        public string CalcFileDefExt { get; set; }
        public string CalcMechFileFilter { get; set; }
        public string CalcMechFileDefExt { get; set; }
        public string MDBFileDefExtPart { get; set; }
        public string ExecAssemblyInfo { get; set; }
    }
    /// <summary>
    /// Metod Extension för att beräkna relativt path mellan två Uri's
    /// http://stackoverflow.com/questions/703281/getting-path-relative-to-the-current-working-directory
    /// </summary>
    public static class PathExtensions
    {
        public static string MakeRelativePath(string fromPath, string toPath)
        {
            if (String.IsNullOrEmpty(fromPath)) return toPath;
            if (String.IsNullOrEmpty(toPath)) return toPath;

            // Both paths must be absolute, since the Uri constructor rejects relative paths.
            // fromPath is treated as a folder only if it ends with a separator: from C:\a\b\ to
            // C:\a\c\d.txt gives ..\c\d.txt, but from C:\a\b it gives c\d.txt.
            Uri fromUri = new Uri(fromPath);
            Uri toUri = new Uri(toPath);

            if (fromUri.Scheme != toUri.Scheme) { return toPath; } // path can't be made relative.

            // MakeRelativeUri escapes characters such as spaces as %20, so the result is unescaped
            // back to plain path text.
            string relativeUri = Uri.UnescapeDataString(fromUri.MakeRelativeUri(toUri).ToString());
            if (toUri.Scheme.Equals("file", StringComparison.InvariantCultureIgnoreCase))
            {
                // Uri results use forward slashes; file paths are converted back to the Windows
                // separator.
                relativeUri = relativeUri.Replace(System.IO.Path.AltDirectorySeparatorChar, System.IO.Path.DirectorySeparatorChar);
            }

            return relativeUri;
        }
    }
}
