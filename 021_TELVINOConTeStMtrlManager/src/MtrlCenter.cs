/*
 * Builds one shared set of material databases, one property per material kind, and hands it out
 * through a static instance that the three Init methods replace. The parameterless constructor
 * fills each database with its built-in defaults. The directory constructor handles most kinds the
 * same way: it either copies data files from the original directory into the private one or reads
 * them from the original directory, then reads the private directory, and falls back to defaults
 * if nothing loaded. The general insulation-layer database also merges in the covering and both
 * formwork databases. ResetTempList and ProblemUnsupportedCorrections fan out over the databases.
 */
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Misc.Security;
using System;
using System.Collections.Generic;
using System.IO;

namespace TELVINO.ConTeSt.MtrlManager
{
	public class MtrlCenter
	{
		/// <summary>
		/// Backing field for Instance; it stays null until the first Instance read or until one of
		/// the Init methods assigns it.
		/// </summary>
		static MtrlCenter instance;
		/// <summary>
		/// The first read without a prior Init call builds a defaults-only center through the
		/// parameterless constructor. After InitDir, InitDirGalletra or InitDef runs, reads return
		/// the center that call created.
		/// </summary>
		public static MtrlCenter Instance
		{
			get
			{
				if(instance == null)
					instance = new MtrlCenter();
				return instance;
			}
		}

		#region properties of the materials dbs
		public MWindDB WindDB { get; private set; }
		public MClimateTownDB ClimateTownDB { get; private set; }
		public MConvFormworkDB ConvFormDB { get; private set; }
		public MNRFormworkDB NonRemoveFormDB { get; private set; }
		public MCoveringDB CoveringDB { get; private set; }
		public MGenInsLayersDB GenInsLayersDB { get; private set; }
		public MCoolingPipeDB CoolingPipeDB { get; private set; }
		public MYoungConcreteDB YoungConcreteDB { get; private set; }
		public MOldConcreteDB OldConcreteDB { get; private set; }
		public MSteelDB SteelDB { get; private set; }
		public MGroundDB GroundDB { get; private set; }
		public MInsMtrlDB InsMtrlDB { get; private set; }
		//materials for the mechanical engineering module:
		public MSurfaceLayerMEDB SurfaceLayerMEDB { get; private set; }
		public MSLGlueMEDB SLGlueMEDB { get; private set; }
		public MScreedPrimerMEDB ScreedPrimerMEDB { get; private set; }
		public MScreedMEDB ScreedMEDB { get; private set; }
		#endregion

		/// <summary>
		/// Loads no files: each database gets only its built-in entries from DefInit.
		/// </summary>
		public MtrlCenter()
		{
			this.WindDB = new MWindDB();
			this.WindDB.DefInit();

			this.ClimateTownDB = new MClimateTownDB();
			this.ClimateTownDB.DefInit();

			this.ConvFormDB = new MConvFormworkDB();
			this.ConvFormDB.DefInit();
			this.NonRemoveFormDB = new MNRFormworkDB();
			this.NonRemoveFormDB.DefInit();
			this.CoveringDB = new MCoveringDB();
			this.CoveringDB.DefInit();
			this.GenInsLayersDB = new MGenInsLayersDB();
			this.GenInsLayersDB.DefInit();
			// The three source databases must already be initialised here, because AddFrom copies
			// whatever they hold at this moment; moving these lines earlier would merge fewer
			// entries.
			this.GenInsLayersDB.AddFrom(this.CoveringDB);
			this.GenInsLayersDB.AddFrom(this.ConvFormDB);
			this.GenInsLayersDB.AddFrom(this.NonRemoveFormDB);
			this.CoolingPipeDB = new MCoolingPipeDB();
			this.CoolingPipeDB.DefInit();

			this.YoungConcreteDB = new MYoungConcreteDB();
			this.YoungConcreteDB.DefInit();

			this.OldConcreteDB = new MOldConcreteDB();
			this.OldConcreteDB.DefInit();

			this.SteelDB = new MSteelDB();
			this.SteelDB.DefInit();

			this.GroundDB = new MGroundDB();
			this.GroundDB.DefInit();

			this.InsMtrlDB = new MInsMtrlDB();
			this.InsMtrlDB.DefInit();

			this.SurfaceLayerMEDB = new MSurfaceLayerMEDB();
			this.SurfaceLayerMEDB.DefInit();
			this.SLGlueMEDB = new MSLGlueMEDB();
			this.SLGlueMEDB.DefInit();
			this.ScreedPrimerMEDB = new MScreedPrimerMEDB();
			this.ScreedPrimerMEDB.DefInit();
			this.ScreedMEDB = new MScreedMEDB();
			this.ScreedMEDB.DefInit();
		}

		/// <summary>
		/// When copytopriv is true, original files are copied into privdir and reach the databases
		/// only through the privdir read. When it is false, they are read in place from orgdir.
		/// skipYCOrgFiles only affects the young-concrete read from orgdir, and that read rewrites
		/// it.
		/// </summary>
		public MtrlCenter(bool copytopriv, string orgdir, string privdir, Dictionary<string, bool> skipYCOrgFiles)
		{
			this.WindDB = new MWindDB();
			this.WindDB.DefInit();
			// Wind data is never read from files; it only gets defaults.
			this.WindDB.UseStructuredView = false;

			this.ClimateTownDB = new MClimateTownDB();
			this.ClimateTownDB.DefInit();
			// Climate towns keep their defaults and add what is read from orgdir only; privdir is
			// not consulted for this kind.
			this.ClimateTownDB.ReadFromFiles(orgdir);
			this.ClimateTownDB.UseStructuredView = false;

			this.ConvFormDB = new MConvFormworkDB();
			// In the copy branch, files that already exist in privdir are not overwritten, so an
			// existing private file takes precedence over the original of the same name.
			if(copytopriv)
				this.CopyDBFiles(orgdir, privdir, MDBFactory.TypeInfo(MDBTypeEnum.ConventionalFormwork).Ext);
			else
				this.ReadDBs<MAbsInsLayer, MConvFormworkDB>(orgdir, MDBFactory.TypeInfo(MDBTypeEnum.ConventionalFormwork).Ext, this.ConvFormDB);
			// The privdir read always runs and appends through AddFrom after any orgdir entries,
			// so both sources end up in the same database.
			this.ReadDBs<MAbsInsLayer, MConvFormworkDB>(privdir, MDBFactory.TypeInfo(MDBTypeEnum.ConventionalFormwork).Ext, this.ConvFormDB);
			// Defaults are used only when both reads produced zero objects, for example when both
			// directories are empty or every file failed to deserialize. Defaults are never mixed
			// with file entries.
			if(this.ConvFormDB.Objects.Count == 0)
				this.ConvFormDB.DefInit();
			this.ConvFormDB.UseStructuredView = false;

			this.NonRemoveFormDB = new MNRFormworkDB();
			if(copytopriv)
				this.CopyDBFiles(orgdir, privdir, MDBFactory.TypeInfo(MDBTypeEnum.NonremovableFormwork).Ext);
			else
				this.ReadDBs<MAbsInsLayer, MNRFormworkDB>(orgdir, MDBFactory.TypeInfo(MDBTypeEnum.NonremovableFormwork).Ext, this.NonRemoveFormDB);
			this.ReadDBs<MAbsInsLayer, MNRFormworkDB>(privdir, MDBFactory.TypeInfo(MDBTypeEnum.NonremovableFormwork).Ext, this.NonRemoveFormDB);
			if(this.NonRemoveFormDB.Objects.Count == 0)
				this.NonRemoveFormDB.DefInit();
			this.NonRemoveFormDB.UseStructuredView = false;

			this.CoveringDB = new MCoveringDB();
			if(copytopriv)
				this.CopyDBFiles(orgdir, privdir, MDBFactory.TypeInfo(MDBTypeEnum.Covering).Ext);
			else
				this.ReadDBs<MAbsInsLayer, MCoveringDB>(orgdir, MDBFactory.TypeInfo(MDBTypeEnum.Covering).Ext, this.CoveringDB);
			this.ReadDBs<MAbsInsLayer, MCoveringDB>(privdir, MDBFactory.TypeInfo(MDBTypeEnum.Covering).Ext, this.CoveringDB);
			if(this.CoveringDB.Objects.Count == 0)
				this.CoveringDB.DefInit();
			this.CoveringDB.UseStructuredView = false;

			this.GenInsLayersDB = new MGenInsLayersDB();
			if(copytopriv)
				this.CopyDBFiles(orgdir, privdir, MDBFactory.TypeInfo(MDBTypeEnum.GenInsLayers).Ext);
			else
				this.ReadDBs<MAbsInsLayer, MGenInsLayersDB>(orgdir, MDBFactory.TypeInfo(MDBTypeEnum.GenInsLayers).Ext, this.GenInsLayersDB);
			this.ReadDBs<MAbsInsLayer, MGenInsLayersDB>(privdir, MDBFactory.TypeInfo(MDBTypeEnum.GenInsLayers).Ext, this.GenInsLayersDB);
			if(this.GenInsLayersDB.Objects.Count == 0)
				this.GenInsLayersDB.DefInit();
			// This merge must stay after the covering and both formwork blocks, so that their
			// file-loaded entries, not just defaults, are included.
			this.GenInsLayersDB.AddFrom(this.CoveringDB);
			this.GenInsLayersDB.AddFrom(this.ConvFormDB);
			this.GenInsLayersDB.AddFrom(this.NonRemoveFormDB);
			// General insulation layers and young concrete are the only databases here switched to
			// the structured view; the rest are set to false.
			this.GenInsLayersDB.UseStructuredView = true;

			this.CoolingPipeDB = new MCoolingPipeDB();
			if(copytopriv)
				this.CopyDBFiles(orgdir, privdir, MDBFactory.TypeInfo(MDBTypeEnum.CoolingPipes).Ext);
			else
				this.ReadDBs<MAbsInsLayer, MCoolingPipeDB>(orgdir, MDBFactory.TypeInfo(MDBTypeEnum.CoolingPipes).Ext, this.CoolingPipeDB);
			this.ReadDBs<MAbsInsLayer, MCoolingPipeDB>(privdir, MDBFactory.TypeInfo(MDBTypeEnum.CoolingPipes).Ext, this.CoolingPipeDB);
			if(this.CoolingPipeDB.Objects.Count == 0)
				this.CoolingPipeDB.DefInit();
			this.CoolingPipeDB.UseStructuredView = false;

			#region YoungConc
			this.YoungConcreteDB = new MYoungConcreteDB();
			// Only the non-copy orgdir read passes the skip map. In the copy branch and in the
			// privdir read, no file is skipped and the map is left untouched.
			if(copytopriv)
				this.CopyDBFiles(orgdir, privdir, MDBFactory.TypeInfo(MDBTypeEnum.YoungConcrete).Ext);
			else
				this.ReadDBs<MAbsYoungConcrete, MYoungConcreteDB>(orgdir, MDBFactory.TypeInfo(MDBTypeEnum.YoungConcrete).Ext, this.YoungConcreteDB, skipYCOrgFiles);
			this.ReadDBs<MAbsYoungConcrete, MYoungConcreteDB>(privdir, MDBFactory.TypeInfo(MDBTypeEnum.YoungConcrete).Ext, this.YoungConcreteDB);
			if(this.YoungConcreteDB.Objects.Count == 0)
				this.YoungConcreteDB.DefInit();
			this.YoungConcreteDB.UseStructuredView = true;

			// This read from orgdir runs whether or not copytopriv is set, after the file and
			// default loading above.
			this.YoungConcreteDB.ReadMEFromFiles(orgdir);
			#endregion

			#region OldConc
			this.OldConcreteDB = new MOldConcreteDB();
			if(copytopriv)
				this.CopyDBFiles(orgdir, privdir, MDBFactory.TypeInfo(MDBTypeEnum.OldConcrete).Ext);
			else
				this.ReadDBs<MAbsNonHydratingMaterial, MOldConcreteDB>(orgdir, MDBFactory.TypeInfo(MDBTypeEnum.OldConcrete).Ext, this.OldConcreteDB);
			this.ReadDBs<MAbsNonHydratingMaterial, MOldConcreteDB>(privdir, MDBFactory.TypeInfo(MDBTypeEnum.OldConcrete).Ext, this.OldConcreteDB);
			if(this.OldConcreteDB.Objects.Count == 0)
				this.OldConcreteDB.DefInit();
			this.OldConcreteDB.UseStructuredView = false;
			#endregion

			#region Steel
			this.SteelDB = new MSteelDB();
			if(copytopriv)
				this.CopyDBFiles(orgdir, privdir, MDBFactory.TypeInfo(MDBTypeEnum.Steel).Ext);
			else
				this.ReadDBs<MAbsNonHydratingMaterial, MSteelDB>(orgdir, MDBFactory.TypeInfo(MDBTypeEnum.Steel).Ext, this.SteelDB);
			this.ReadDBs<MAbsNonHydratingMaterial, MSteelDB>(privdir, MDBFactory.TypeInfo(MDBTypeEnum.Steel).Ext, this.SteelDB);
			if(this.SteelDB.Objects.Count == 0)
				this.SteelDB.DefInit();
			this.SteelDB.UseStructuredView = false;
			#endregion

			#region Ground copy, read
			this.GroundDB = new MGroundDB();
			if(copytopriv)
				this.CopyDBFiles(orgdir, privdir, MDBFactory.TypeInfo(MDBTypeEnum.Ground).Ext);
			else
				this.ReadDBs<MAbsNonHydratingMaterial, MGroundDB>(orgdir, MDBFactory.TypeInfo(MDBTypeEnum.Ground).Ext, this.GroundDB);
			this.ReadDBs<MAbsNonHydratingMaterial, MGroundDB>(privdir, MDBFactory.TypeInfo(MDBTypeEnum.Ground).Ext, this.GroundDB);
			if(this.GroundDB.Objects.Count == 0)
				this.GroundDB.DefInit();
			this.GroundDB.UseStructuredView = false;
			#endregion

			#region InsMtrl copy, read
			this.InsMtrlDB = new MInsMtrlDB();
			if(copytopriv)
				this.CopyDBFiles(orgdir, privdir, MDBFactory.TypeInfo(MDBTypeEnum.Insulation).Ext);
			else
				this.ReadDBs<MAbsNonHydratingMaterial, MInsMtrlDB>(orgdir, MDBFactory.TypeInfo(MDBTypeEnum.Insulation).Ext, this.InsMtrlDB);
			this.ReadDBs<MAbsNonHydratingMaterial, MInsMtrlDB>(privdir, MDBFactory.TypeInfo(MDBTypeEnum.Insulation).Ext, this.InsMtrlDB);
			if(this.InsMtrlDB.Objects.Count == 0)
				this.InsMtrlDB.DefInit();
			this.InsMtrlDB.UseStructuredView = false;
			#endregion

			#region SLayer, SLGlue, ScrPrimer, Screed copy, read
			#region Belagschicht
			this.SurfaceLayerMEDB = new MSurfaceLayerMEDB();
			if(copytopriv)
				this.CopyDBFiles(orgdir, privdir, MDBFactory.TypeInfo(MDBTypeEnum.SurfaceLayerME).Ext);
			else
				this.ReadDBs<MAbsSurfaceLayerME, MSurfaceLayerMEDB>(orgdir, MDBFactory.TypeInfo(MDBTypeEnum.SurfaceLayerME).Ext, this.SurfaceLayerMEDB);
			this.ReadDBs<MAbsSurfaceLayerME, MSurfaceLayerMEDB>(privdir, MDBFactory.TypeInfo(MDBTypeEnum.SurfaceLayerME).Ext, this.SurfaceLayerMEDB);
			if(this.SurfaceLayerMEDB.Objects.Count == 0)
				this.SurfaceLayerMEDB.DefInit();
			this.SurfaceLayerMEDB.UseStructuredView = false;
			#endregion
			#region Belagkleber
			this.SLGlueMEDB = new MSLGlueMEDB();
			if(copytopriv)
				this.CopyDBFiles(orgdir, privdir, MDBFactory.TypeInfo(MDBTypeEnum.SLGlueME).Ext);
			else
				this.ReadDBs<MAbsSLGlueME, MSLGlueMEDB>(orgdir, MDBFactory.TypeInfo(MDBTypeEnum.SLGlueME).Ext, this.SLGlueMEDB);
			this.ReadDBs<MAbsSLGlueME, MSLGlueMEDB>(privdir, MDBFactory.TypeInfo(MDBTypeEnum.SLGlueME).Ext, this.SLGlueMEDB);
			if(this.SLGlueMEDB.Objects.Count == 0)
				this.SLGlueMEDB.DefInit();
			this.SLGlueMEDB.UseStructuredView = false;
			#endregion
			#region Easchicht
			this.ScreedPrimerMEDB = new MScreedPrimerMEDB();
			if(copytopriv)
				this.CopyDBFiles(orgdir, privdir, MDBFactory.TypeInfo(MDBTypeEnum.ScreedPrimerME).Ext);
			else
				this.ReadDBs<MAbsScreedPrimerME, MScreedPrimerMEDB>(orgdir, MDBFactory.TypeInfo(MDBTypeEnum.ScreedPrimerME).Ext, this.ScreedPrimerMEDB);
			this.ReadDBs<MAbsScreedPrimerME, MScreedPrimerMEDB>(privdir, MDBFactory.TypeInfo(MDBTypeEnum.ScreedPrimerME).Ext, this.ScreedPrimerMEDB);
			if(this.ScreedPrimerMEDB.Objects.Count == 0)
				this.ScreedPrimerMEDB.DefInit();
			this.ScreedPrimerMEDB.UseStructuredView = false;
			#endregion
			#region Estrich
			this.ScreedMEDB = new MScreedMEDB();
			if(copytopriv)
				this.CopyDBFiles(orgdir, privdir, MDBFactory.TypeInfo(MDBTypeEnum.Screed).Ext);
			else
				this.ReadDBs<MAbsNonHydratingMaterialME, MScreedMEDB>(orgdir, MDBFactory.TypeInfo(MDBTypeEnum.Screed).Ext, this.ScreedMEDB);
			this.ReadDBs<MAbsNonHydratingMaterialME, MScreedMEDB>(privdir, MDBFactory.TypeInfo(MDBTypeEnum.Screed).Ext, this.ScreedMEDB);
			if(this.ScreedMEDB.Objects.Count == 0)
				this.ScreedMEDB.DefInit();
			this.ScreedMEDB.UseStructuredView = false;
			#endregion
			#endregion
		}

		/// <summary>
		/// Reads original files in place without copying, and replaces the shared instance.
		/// </summary>
		public static void InitDir(string orgdir, string privdir, Dictionary<string, bool> skipYCOrgFiles)
		{
			instance = new MtrlCenter(false, orgdir, privdir, skipYCOrgFiles);
		}

		/// <summary>
		/// Copies the original files into privdir before reading, and replaces the shared instance.
		/// </summary>
		public static void InitDirGalletra(string orgdir, string privdir, Dictionary<string, bool> skipYCOrgFiles)
		{
			instance = new MtrlCenter(true, orgdir, privdir, skipYCOrgFiles);
		}

		/// <summary>
		/// Replaces the shared instance with a defaults-only center, discarding any
		/// directory-loaded one.
		/// </summary>
		public static void InitDef()
		{
			instance = new MtrlCenter();
		}

		/// <summary>
		/// Forwards the reset to each database except GenInsLayersDB, which is not called here.
		/// </summary>
		public void ResetTempList()
		{
			this.WindDB.ResetTempList();
			this.ClimateTownDB.ResetTempList();
			this.ConvFormDB.ResetTempList();
			this.NonRemoveFormDB.ResetTempList();
			this.CoveringDB.ResetTempList();
			this.CoolingPipeDB.ResetTempList();
			this.YoungConcreteDB.ResetTempList();
			this.OldConcreteDB.ResetTempList();
			this.SteelDB.ResetTempList();
			this.GroundDB.ResetTempList();
			this.InsMtrlDB.ResetTempList();
			//me
			this.SurfaceLayerMEDB.ResetTempList();
			this.SLGlueMEDB.ResetTempList();
			this.ScreedPrimerMEDB.ResetTempList();
			this.ScreedMEDB.ResetTempList();
		}

		#region helper stuff
		/// <summary>
		/// Copies top-level files matching the extension from orgdir into privdir under the same
		/// name, skipping names already present in privdir. DirectoryInfo.GetFiles throws if orgdir
		/// does not exist, and FileInfo.CopyTo throws if privdir does not exist.
		/// </summary>
		private void CopyDBFiles(string orgdir, string privdir, string ext)
		{
			DirectoryInfo di = new DirectoryInfo(orgdir);
			FileInfo[] fis = di.GetFiles("*" + ext, SearchOption.TopDirectoryOnly);
			foreach(FileInfo fi in fis)
				if(!File.Exists(Path.Combine(privdir, fi.Name)))
					fi.CopyTo(Path.Combine(privdir, fi.Name));
		}

		/// <summary>
		/// Deserializes each top-level file in dir that matches ext and keeps only results that are
		/// a TT. Each kept entry is stamped with its source file name, and the entries are merged
		/// into res, which is also returned. T is the item type and TT the database type, tied
		/// together by the constraints.
		/// </summary>
		private TT ReadDBs<T, TT>(string dir, string ext, TT res, Dictionary<string, bool> skipfiles = null)
			where T : MAbsMaterial
			where TT : MAbsDatabase<T>
		{
			// The rebuilt skip map exists only when the caller passed one. It collects exactly the
			// files seen in dir, so entries for files no longer present are dropped.
			var newskipped = skipfiles != null ? new Dictionary<string, bool>() : null;
			DirectoryInfo di = new DirectoryInfo(dir);
			FileInfo[] fis = di.GetFiles("*" + ext, SearchOption.TopDirectoryOnly);
			foreach(FileInfo fi in fis)
			{
				// The name without its extension is both the skip-map key and the FileName written
				// onto each loaded material.
				var shortFN = Path.GetFileNameWithoutExtension(fi.FullName);
				// Example: with skipfiles {A:true, B:false, C:true} and files A, B and D in dir, A
				// is skipped, while B and D are read. D is recorded as false and C disappears,
				// leaving {A:true, B:false, D:false}.
				if(skipfiles != null)
					if(skipfiles.ContainsKey(shortFN))
					{
						newskipped[shortFN] = skipfiles[shortFN];
						if(skipfiles[shortFN])
							continue;
					}
					else
						newskipped[shortFN] = false;
				object tmp;
				try
				{
					// The file is opened read-only with FileShare.Read, so other readers can open
					// it at the same time, and the using block disposes the stream even if reading
					// throws.
					using(FileStream dbStream = new FileStream(fi.FullName, FileMode.Open, FileAccess.Read,
						FileShare.Read))
					{
						tmp = Materials.SerialContextInit.scMaterials.CreateReader(dbStream).ReadObject();
						dbStream.Close();
					}
				}
				catch(Exception)
				{
					// Any exception while opening or deserializing drops just this file; the loop
					// carries on and nothing is reported.
					continue;
				}
				// A file with the right extension that deserializes to some other type is ignored.
				// Otherwise, every entry's Obj is cast to MAbsMaterial, given the file name, and
				// appended to res.
				if(tmp is TT)
				{
					((TT)tmp).Objects.ForEach(x => ((MAbsMaterial)x.Obj).FileName = shortFN);
					res.AddFrom((TT)tmp);
				}
			}
			if(skipfiles != null)
			{
				// Clearing and refilling in place is what makes the rebuilt map visible to the
				// caller, who holds the same dictionary object.
				skipfiles.Clear();
				foreach(var item in newskipped)
					skipfiles.Add(item.Key, item.Value);
			}
			return res;
		}

		/// <summary>
		/// Builds a new list on each read by concatenating each database's
		/// TempProblemUnsupportedCorrections in a fixed order. Wind and general insulation layers
		/// are not included, and duplicates across databases are kept.
		/// </summary>
		public List<string> ProblemUnsupportedCorrections
		{
			get
			{
				var res = new List<string>();
				res.AddRange(this.ClimateTownDB.TempProblemUnsupportedCorrections);
				res.AddRange(this.ConvFormDB.TempProblemUnsupportedCorrections);
				res.AddRange(this.NonRemoveFormDB.TempProblemUnsupportedCorrections);
				res.AddRange(this.CoveringDB.TempProblemUnsupportedCorrections);
				res.AddRange(this.CoolingPipeDB.TempProblemUnsupportedCorrections);
				res.AddRange(this.YoungConcreteDB.TempProblemUnsupportedCorrections);
				res.AddRange(this.OldConcreteDB.TempProblemUnsupportedCorrections);
				res.AddRange(this.SteelDB.TempProblemUnsupportedCorrections);
				res.AddRange(this.GroundDB.TempProblemUnsupportedCorrections);
				res.AddRange(this.InsMtrlDB.TempProblemUnsupportedCorrections);
				res.AddRange(this.SurfaceLayerMEDB.TempProblemUnsupportedCorrections);
				res.AddRange(this.SLGlueMEDB.TempProblemUnsupportedCorrections);
				res.AddRange(this.ScreedPrimerMEDB.TempProblemUnsupportedCorrections);
				res.AddRange(this.ScreedMEDB.TempProblemUnsupportedCorrections);
				return res;
			}
		}
		#endregion
	}
}
