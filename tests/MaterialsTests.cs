/*
 * Tests the materials layer. MtrlCenter fills each material database with defaults, or from a
 * shipped folder and a user folder. Databases are written and read through the materials
 * serialization context. Publisher-signed databases open only with the matching keys. The file
 * also covers maturity functions and write protection of signed recipes, class lookups, and how
 * project materials map onto database entries. Each test works in its own subfolders under a
 * temporary root that Dispose deletes. Tests that replace the shared MtrlCenter instance restore
 * it with InitDef in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Misc.Security;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.MtrlManager;
using Xunit;
using RecipeType = TELVINO.ConTeSt.Materials.MAbsYoungConcrete.MConcreteRecipeTypeEnum;

namespace TELVINO.ConTeSt.Tests
{
  /// <summary>
  /// MtrlCenter.InitDir replaces the shared instance that other parts read, so these tests run alone.
  /// </summary>
  [CollectionDefinition("MtrlCenter", DisableParallelization = true)]
  public class MtrlCenterCollection { }

  [Collection("MtrlCenter")]
  public class MaterialsTests : IDisposable
  {
    /// <summary>
    /// xUnit creates a new instance for every test, so each test gets its own root.
    /// </summary>
    readonly string root = Directory.CreateTempSubdirectory("mtrl").FullName;

    /// <summary>
    /// Initializes the materials context once, before any Write or Read below.
    /// </summary>
    static MaterialsTests() => Materials.SerialContextInit.Init();

    public void Dispose() => Directory.Delete(root, true);

    /// <summary>
    /// A new, uniquely named folder under the root, so shipped and user folders never collide.
    /// </summary>
    string NewDir() => Directory.CreateDirectory(Path.Combine(root, Guid.NewGuid().ToString("N"))).FullName;

    static byte[] Write(object o)
    {
      var ms = new MemoryStream();
      var w = Materials.SerialContextInit.scMaterials.CreateWriter(ms);
      w.WriteObject(o);
      w.Close();
      return ms.ToArray();
    }

    static object Read(byte[] data) => Materials.SerialContextInit.scMaterials.CreateReader(new MemoryStream(data)).ReadObject();

    /// <summary>
    /// File extension of a database type, as the factory defines it.
    /// </summary>
    static string Ext(MDBTypeEnum t) => MDBFactory.TypeInfo(t).Ext;

    /// <summary>
    /// The plainest moisture mix ReadMEFromFile takes: one (T, E) point, four scalars, 23
    /// parameters, sorption and transport with two curvature values and no matrices, one wn point.
    /// </summary>
    static void WriteYcmeFiles(string dir)
    {
      // Each of the seven mix names gets the same text. These seven files are why the young
      // concrete database later holds seven entries that support humidity.
      string text = "1 20 1.8\n2350 1000 350 0.45\n" + string.Join(" ", Enumerable.Range(1, 23)) + "\n2 0 1 0\n2 0 1 0\n1 20 1\n";
      foreach (var v in new[] { "055", "050", "045", "040", "038", "035", "032" })
        File.WriteAllText(Path.Combine(dir, "ycme" + v + "n.txt"), text);
    }

    [Fact]
    public void MtrlCenterFillsEveryDatabaseWithDefaults()
    {
      var mc = new MtrlCenter();
      // Every database holds at least one entry after the defaults are set.
      Assert.All(new int[] { mc.WindDB.Count, mc.ClimateTownDB.Count, mc.ConvFormDB.Count, mc.NonRemoveFormDB.Count,
        mc.CoveringDB.Count, mc.CoolingPipeDB.Count, mc.YoungConcreteDB.Count, mc.OldConcreteDB.Count, mc.SteelDB.Count,
        mc.GroundDB.Count, mc.InsMtrlDB.Count, mc.SurfaceLayerMEDB.Count, mc.SLGlueMEDB.Count, mc.ScreedPrimerMEDB.Count,
        mc.ScreedMEDB.Count }, n => Assert.True(n > 0));
      // the edge insulation list also offers the coverings and both formworks
      Assert.Equal(5 + mc.CoveringDB.Count + mc.ConvFormDB.Count + mc.NonRemoveFormDB.Count, mc.GenInsLayersDB.Count);
      Assert.Equal("ANL C=340 kg/m3", mc.YoungConcreteDB.GetDefObjectHeat().Obj.ProductName);
      Assert.NotNull(mc.OldConcreteDB.GetDefObjectHeat());
      Assert.NotNull(MtrlCenter.Instance.SteelDB.DefObject);
    }

    [Fact]
    public void DatabaseFilesWrittenWithTheMaterialsContextReadBack()
    {
      // DefInit fills each database with its defaults before it is written.
      var yc = new MYoungConcreteDB();
      yc.DefInit();
      var il = new MGenInsLayersDB();
      il.DefInit();

      var ycBack = Assert.IsType<MYoungConcreteDB>(Read(Write(yc)));
      var ilBack = Assert.IsType<MGenInsLayersDB>(Read(Write(il)));

      Assert.Equal(MDBTypeEnum.YoungConcrete, ycBack.DBType);
      Assert.True(ycBack.UseStructuredView);
      Assert.Equal(yc.Objects.Select(x => x.Obj.Name), ycBack.Objects.Select(x => x.Obj.Name));
      // Entries compare by value, so each entry read back equals the one written.
      Assert.All(yc.Objects.Zip(ycBack.Objects), p => Assert.Equal(p.First, p.Second));
      // At equivalent age 18 the conductivity lies midway between 2.1 at 12 and 1.7 at 24, giving
      // 1.9.
      Assert.Equal(1.9, ((MYoungConcrete2013)ycBack.Objects[0].Obj).HeatConductivity[18], 9);
      Assert.Equal(MDBTypeEnum.GenInsLayers, ilBack.DBType);
      Assert.Equal(0.72, ilBack.Objects.Single(x => x.Obj.ProductName == "Expanderad polyetylen").Obj.ResultingHTC, 9);
    }

    [Fact]
    public void FolderConstructorReadsShippedAndUserFolders()
    {
      string org = NewDir(), priv = NewDir();
      WriteYcmeFiles(org);
      // climate towns: a town needs temperature, humidity and rain; rain days may be missing
      string row = "\t" + string.Join("\t", Enumerable.Range(1, 12)) + "\n";
      foreach (var f in new[] { "SMHI Temp.txt", "SMHI RF.txt", "SMHI Nederbörd.txt" })
        File.WriteAllText(Path.Combine(org, f), "Lund" + row + (f == "SMHI RF.txt" ? "" : "Kiruna" + row));
      var own = new MYoungConcreteDB();
      own.Objects.Add(new SecCapsule<MAbsYoungConcrete>(new MYoungConcrete2013("Eget recept", "")));
      File.WriteAllBytes(Path.Combine(org, "egna" + Ext(MDBTypeEnum.YoungConcrete)), Write(own));
      File.WriteAllBytes(Path.Combine(org, "gamla" + Ext(MDBTypeEnum.YoungConcrete)), Write(own));
      // A file in the user folder that is not a database; reading has to get past it.
      File.WriteAllText(Path.Combine(priv, "trasig" + Ext(MDBTypeEnum.YoungConcrete)), "ingen databas");
      var ins = new MGenInsLayersDB();
      ins.Objects.Add(new SecCapsule<MAbsInsLayer>(new MInsLayer2013("Cellplast", "", 0.1, 0.04)));
      File.WriteAllBytes(Path.Combine(priv, "mina" + Ext(MDBTypeEnum.GenInsLayers)), Write(ins));
      // Skip list: "gamla" is marked true and is not read, while "borta" names no file.
      var skip = new Dictionary<string, bool> { ["gamla"] = true, ["borta"] = false };

      var mc = new MtrlCenter(false, org, priv, skip);

      var town = mc.ClimateTownDB.Objects.Single().Obj;
      Assert.Equal("Lund", town.ProductName);
      // There is no rain-days file, so all twelve rain-day averages are 0.
      Assert.Equal(new double[12], town.RainDaysAvePerMonth);
      // the shipped recipe, not the skipped file nor the defaults, then the seven moisture mixes
      var dry = mc.YoungConcreteDB.Objects.Where(x => !x.Obj.SupportHum).Select(x => x.Obj).ToList();
      Assert.Equal("Eget recept", Assert.Single(dry).ProductName);
      Assert.Equal("egna", dry[0].FileName);
      Assert.Equal(7, mc.YoungConcreteDB.Objects.Count(x => x.Obj.SupportHum));
      Assert.Equal("JDO", mc.YoungConcreteDB.GetDefObjectMoist().Obj.SignedByPublisher);
      // After reading, the skip list holds exactly the database files found: "egna" is added as
      // false, "gamla" keeps true, and "borta" is gone.
      Assert.Equal(new Dictionary<string, bool> { ["egna"] = false, ["gamla"] = true }, skip);
      Assert.Equal("Cellplast", mc.GenInsLayersDB.Objects[0].Obj.ProductName);
      // The user's one insulation layer replaces the five default entries, and the coverings and
      // both formworks are still offered.
      Assert.Equal(1 + mc.CoveringDB.Count + mc.ConvFormDB.Count + mc.NonRemoveFormDB.Count, mc.GenInsLayersDB.Count);

      // copying: the shipped files reach the user folder and are read from there
      string priv2 = NewDir();
      // Copies the shipped files into the new user folder and reads them from there; with an empty
      // skip list, both "egna" and "gamla" are read.
      MtrlCenter.InitDirGalletra(org, priv2, new Dictionary<string, bool>());
      try
      {
        Assert.True(File.Exists(Path.Combine(priv2, "egna" + Ext(MDBTypeEnum.YoungConcrete))));
        Assert.Equal(2, MtrlCenter.Instance.YoungConcreteDB.Objects.Count(x => x.Obj.FileName == "egna" || x.Obj.FileName == "gamla"));
      }
      finally { MtrlCenter.InitDef(); }
    }

    [Fact]
    public void FoldersWithoutDatabaseFilesFallBackToDefaults()
    {
      string org = NewDir();
      WriteYcmeFiles(org);
      // With no database files, a null skip list is accepted and the defaults are used.
      MtrlCenter.InitDir(org, NewDir(), null);
      try
      {
        var mc = MtrlCenter.Instance;
        var def = new MtrlCenter();
        // The defaults plus the seven moisture mixes from the ycme files.
        Assert.Equal(def.YoungConcreteDB.Count + 7, mc.YoungConcreteDB.Count);
        Assert.Equal(def.SteelDB.Objects, mc.SteelDB.Objects);
        Assert.Equal(def.GenInsLayersDB.Objects, mc.GenInsLayersDB.Objects);
        Assert.Equal(def.ScreedMEDB.Objects, mc.ScreedMEDB.Objects);
        // no climate files: the default town stays
        Assert.Equal(def.ClimateTownDB.Objects, mc.ClimateTownDB.Objects);
      }
      finally { MtrlCenter.InitDef(); }
    }

    [Fact]
    public void DatabaseSignedForPublishingOpensOnlyWithThePublishersKeys()
    {
      using RSA enc = RSA.Create(2048), sig = RSA.Create(2048), other = RSA.Create(2048);
      // A unique id keeps these keys apart from any others in the shared encapsulator's key
      // tables.
      string id = Guid.NewGuid().ToString("N");
      var made = new MPublisherCertificate
      {
        Publisher = "Testförlaget", ValidUntil = DateTime.Now.AddDays(30),
        EncryptionKeyID = "enc" + id, EncryptionKey = enc.ToXmlString(false),
        SigningKeyID = "sig" + id, SigningKey = sig.ToXmlString(true),
      };
      // the certificate file as the editor reads it
      var cert = Assert.IsType<SecCapsule<MPublisherCertificate>>(Read(Write(new SecCapsule<MPublisherCertificate>(made)))).Obj;
      Assert.True(cert.IsValid);
      // An expired date or an empty signing key makes the certificate invalid.
      Assert.False(new MPublisherCertificate(cert) { ValidUntil = DateTime.Now.AddMinutes(-1) }.IsValid);
      Assert.False(new MPublisherCertificate(cert) { SigningKey = "" }.IsValid);

      var db = new MYoungConcreteDB();
      db.DefInit();
      // Signs the entries, and the written file no longer shows the product name as plain text.
      db.SetSignedForPublishing(cert, new DateTime(2025, 3, 1), false);
      byte[] file = Write(db);
      Assert.DoesNotContain("ANL C=340", Encoding.UTF8.GetString(file));

      // Reading needs the private decryption key and the public verification key, both registered
      // under the certificate's key ids.
      SecEncapsulator.Instance.KeysDecryption[cert.EncryptionKeyID] = enc.ToXmlString(true);
      SecEncapsulator.Instance.KeysSignCtrl[cert.SigningKeyID] = sig.ToXmlString(false);
      var back = (MYoungConcreteDB)Read(file);
      Assert.Equal(db.Objects.Count, back.Objects.Count);
      Assert.True(back.HasSignedData);
      var m = (MYoungConcrete2013)back.Objects[0].Obj;
      Assert.Equal("ANL C=340 kg/m3", m.ProductName);
      Assert.Equal("Testförlaget", m.SignedByPublisher);
      // Signed entries are write protected, so changing a value throws.
      Assert.Throws<ChangingWriteProtectedException>(() => m.Vct = 0.5);

      // checked against another key, the signature is refused and no material comes out
      SecEncapsulator.Instance.KeysSignCtrl[cert.SigningKeyID] = other.ToXmlString(false);
      // With the wrong verification key, each entry is still read but marked invalid.
      Assert.All(((MYoungConcreteDB)Read(file)).Objects, c => Assert.False(c.IsValid));
    }

    [Fact]
    public void YoungConcreteFunctionsOfMaturityAndTheSignedRecipe()
    {
      var db = new MYoungConcreteDB();
      db.DefInit();
      var anl = (MYoungConcrete2013)db.Objects[0].Obj;
      // heat conductivity over equivalent age: 2.1 up to 12 h, 1.7 from 24 h, linear between
      Assert.Equal(2.1, anl.HeatConductivity[6], 9);
      Assert.Equal(1.9, anl.HeatConductivity[18], 9);
      Assert.Equal(1.7, anl.HeatConductivity[500], 9);
      // the moisture model's 28-day strength is derived from its strength factors
      var me = new MYoungConcreteME2020("ME", "") { Fcc28DFactor = 1.25, Fcc28DFactorn = 2 };
      // With factor 1.25, setting Fcc28d to 50 gives FactFcc = 50 / 1.25 = 40, and Fcc28d reads
      // back as 50.
      me.Fcc28d = 50;
      Assert.Equal(40, me.FactFcc, 9);
      Assert.Equal(50, me.Fcc28d, 9);
      // without an Fcc28DFactorn the qn branch stays off
      Assert.Equal(0, new MYoungConcreteME2020("ME", "") { Fcc28DFactor = 1.25, Fcc28d = 50 }.FactFccn);

      // The requested type takes effect only once the recipe is signed; until then it reads as
      // Own.
      anl.RecipeTypeWannaBe = RecipeType.General;
      Assert.Equal(RecipeType.Own, anl.RecipeType);
      anl.SetSigned("Förlaget", new DateTime(2024, 1, 1), false);
      Assert.Equal(RecipeType.General, anl.RecipeType);
      // After signing, a name change is silently ignored while a value change throws.
      anl.ProductName = "ändrad";
      Assert.Equal("ANL C=340 kg/m3", anl.ProductName);
      Assert.Throws<ChangingWriteProtectedException>(() => anl.Fcc28d = 60);
      Assert.Throws<ChangingWriteProtectedException>(() => anl.HeatConductivity.AddChange(1, 1));
    }

    [Fact]
    public void ClassChecksRefuseUnknownNamesAndWeakRecipes()
    {
      // Unknown class names and an undefined database type throw instead of returning a default.
      Assert.Throws<UnrecoverableException>(() => MStrengthClassCol.Get("C 99/99"));
      Assert.Throws<UnrecoverableException>(() => MExposureClassCol.Get("XZ 9"));
      Assert.Throws<InvalidOperationException>(() => MDBFactory.TypeInfo(MDBTypeEnum.NotYetDefined));
      var c3037 = MStrengthClassCol.Get("C 30/37");
      // C 30/37 accepts 28-day strengths from 37 upward.
      Assert.True(c3037.IsFcc28Ok(37));
      Assert.False(c3037.IsFcc28Ok(36.9));
      var xc2 = MExposureClassCol.Get("XC 2");
      // XC 2 accepts a vct up to 0.6, and the default exposure class accepts even 2.
      Assert.True(xc2.IsVctOK(0.6));
      Assert.False(xc2.IsVctOK(0.61));
      Assert.True(MExposureClassCol.DefObject.IsVctOK(2));
      // A combination with a lower vct can handle one with a higher vct, but not the reverse.
      Assert.True(new MExpClassComb(0.40).CanHandle(new MExpClassComb(0.55)));
      Assert.False(new MExpClassComb(0.55).CanHandle(new MExpClassComb(0.40)));
      // climate increments are clamped to humidity 20..100 %
      var town = new MClimateTownDB();
      town.DefInit();
      var cd = new MClimateDiff();
      cd.RHAvePerMonth[0] = 200;
      cd.RHAvePerMonth[1] = -50;
      // An increment of +200 is capped at 100 and one of -50 at 20, whatever the town's base
      // value.
      Assert.Equal(100, town.Objects[0].Obj.ResRH(0, cd));
      Assert.Equal(20, town.Objects[0].Obj.ResRH(1, cd));
    }

    [Fact]
    public void ProjectMaterialsMapOntoTheDatabaseOrStayTemporary()
    {
      var db = new MWindDB();
      db.DefInit();
      // A clone equal in value maps back to the stored database entry.
      Assert.Same(db.Objects[1], db.FilterObjectReference(new SecCapsule<MWind>((MWind)db.Objects[1].Obj.GetClone())));
      var changed = (MWind)db.Objects[1].Obj.GetClone();
      changed.Velocity = 7;
      var proj = new SecCapsule<MWind>(changed);
      // A changed material is kept as the project's own capsule and marked temporary, and a later
      // clone equal to it maps onto that capsule.
      Assert.Same(proj, db.FilterObjectReference(proj));
      Assert.Same(proj, db.FilterObjectReference(new SecCapsule<MWind>((MWind)changed.GetClone())));
      Assert.True(changed.IsTemporary);
      // Count includes the temporary list, which ResetTempList empties.
      Assert.Equal(db.Objects.Count + 1, db.Count);
      db.ResetTempList();
      Assert.Equal(db.Objects.Count, db.Count);
    }

    [Fact]
    public void EditedMaterialsCompareAndReportEachRowOnce()
    {
      // Unset moisture data compares as equal instead of throwing.
      Assert.True(new MYoungConcreteME2018().Equals(new MYoungConcreteME2018()));
      // Against an edited material of another type the own rows come once, the edited ones a tab deeper.
      foreach (MAbsMaterial m in new MAbsMaterial[] { new MNonHydratingMaterialSE2024("Sten", ""), new MNonHydratingMaterialRelaxSE2024("Sten", "") })
      {
        var rows = new List<Misc.MIReportTextRow>();
        // Compared against a plain non-hydrating material of another type, each variant must list
        // density exactly once at tab level 0.
        m.GetRepDescr(rows, 0, new MNonHydratingMaterial2013("Annan", ""));
        Assert.Single(rows, r => r.Tabs == 0 && r.Text.StartsWith(Misc.VariableHandler.Density.Name));
      }
    }
  }
}
