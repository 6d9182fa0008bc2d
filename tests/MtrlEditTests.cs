/*
 * Exercises the editor's database documents without WPF. It creates new documents of every listed
 * type and saves with and without a file name. It reopens files through
 * DatabaseDocFactory.DocFromFile and has it refuse missing, non-database and confidential files.
 * It also exports signed copies. Each test instance gets its own temporary directory, deleted with
 * its contents in Dispose. The static constructor initialises the materials serial context before
 * any test of the class runs. SteelDoc gives a steel database filled by DefInit, which the tests
 * expect to hold one material of density 7870.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.Misc.Security;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.MtrlEditGUIWPF;
using Xunit;

namespace TELVINO.ConTeSt.Tests
{
  /// <summary>
  /// The editor's documents below its panels: DatabaseDocFactory's DocFromType/DocFromFile (the
  /// non-WPF half of DBFromType/DBFromFile) and DatabaseDoc's saves. Shares the collection of
  /// MaterialsTests, which also re-initialises the materials context and the key tables.
  /// </summary>
  [Collection("MtrlCenter")]
  public class MtrlEditTests : IDisposable
  {
    /// <summary>
    /// xUnit creates a new instance for every test, so every test writes into a directory of its
    /// own.
    /// </summary>
    readonly string dir = Directory.CreateTempSubdirectory("mtrledit").FullName;

    static MtrlEditTests() => Materials.SerialContextInit.Init();

    public void Dispose() => Directory.Delete(dir, true);

    static DatabaseDoc<MAbsNonHydratingMaterial, MSteelDB> SteelDoc()
    {
      // DefInit supplies the default objects; the save tests read them back as a single
      // MNonHydratingMaterial2013.
      var db = new MSteelDB();
      db.DefInit();
      return new DatabaseDoc<MAbsNonHydratingMaterial, MSteelDB>(db);
    }

    [Fact]
    public void NewDocumentOfEveryKindIsAnUnnamedDirtyDatabaseOfThatKind()
    {
      foreach (MDBFactory.DBTypeInfo ti in MDBFactory.ListDBTypes)
      {
        // dynamic reads Database, HasFileName, IsDirty and TabName without naming each kind's
        // generic document type.
        dynamic doc = DatabaseDocFactory.DocFromType(ti.DBType);
        Assert.Equal(ti.DBType, (MDBTypeEnum)doc.Database.DBType);
        Assert.False((bool)doc.HasFileName);
        Assert.True((bool)doc.IsDirty);
        Assert.EndsWith("[" + ti.Name + "]", (string)doc.TabName);
      }
      // kinds that the New dialog does not offer make no document
      Assert.Null(DatabaseDocFactory.DocFromType(MDBTypeEnum.Wind));
    }

    [Fact]
    public void SaveNeedsAFileNameSaveAsAdoptsItAndOpenReadsItBack()
    {
      var doc = SteelDoc();
      int notified = 0;
      // Counts calls of the callback: after the failed Save and one Save(file) it has run exactly
      // once.
      doc.NotifyDirtyChange = () => notified++;
      // Without a file name Save throws RecoverableException and the document keeps its dirty,
      // unnamed state.
      Assert.Throws<RecoverableException>(() => doc.Save());
      Assert.True(doc.IsDirty);
      Assert.False(doc.HasFileName);

      // The file takes the extension registered for steel databases.
      string file = Path.Combine(dir, "steel" + MDBFactory.TypeInfo(MDBTypeEnum.Steel).Ext);
      doc.Save(file);
      Assert.Equal(file, doc.FileName);
      Assert.False(doc.IsDirty);
      Assert.Equal(1, notified);

      // Opening the saved file yields the same generic document type, named after the file and not
      // dirty.
      var read = Assert.IsType<DatabaseDoc<MAbsNonHydratingMaterial, MSteelDB>>(DatabaseDocFactory.DocFromFile(file));
      Assert.Equal(file, read.FileName);
      Assert.False(read.IsDirty);
      var m = Assert.IsType<MNonHydratingMaterial2013>(Assert.Single(read.Database.Objects).Obj);
      Assert.Equal(7870.0, m.Density);

      // an edit, then Save to the file it came from
      read.SetDirty();
      m.Density = 7850.0;
      read.Save();
      Assert.False(read.IsDirty);
      // Reading the file again shows that the parameterless Save wrote to the file name the
      // document was opened with.
      var again = (DatabaseDoc<MAbsNonHydratingMaterial, MSteelDB>)DatabaseDocFactory.DocFromFile(file);
      Assert.Equal(7850.0, ((MNonHydratingMaterial2013)again.Database.Objects[0].Obj).Density);
    }

    [Fact]
    public void OpenRefusesUnreadableFilesAndFilesWithoutADatabase()
    {
      string junk = Path.Combine(dir, "junk.txt");
      File.WriteAllText(junk, "no database");
      // Plain text and a missing file both end in RecoverableException; for the missing file the
      // message names the path.
      Assert.Throws<RecoverableException>(() => DatabaseDocFactory.DocFromFile(junk));
      string missing = Path.Combine(dir, "missing.xst");
      var ex = Assert.Throws<RecoverableException>(() => DatabaseDocFactory.DocFromFile(missing));
      Assert.Contains(missing, ex.Message);

      // a readable file that holds something else than a material database
      string other = Path.Combine(dir, "cert.ppbcert");
      using (var fs = File.Create(other))
      {
        // Written with the same materials serial context that reads databases, so the file is
        // readable but its top object is a certificate capsule.
        var w = Materials.SerialContextInit.scMaterials.CreateWriter(fs);
        w.WriteObject(new SecCapsule<MPublisherCertificate>(new MPublisherCertificate { Publisher = "x" }));
        w.Close();
      }
      ex = Assert.Throws<RecoverableException>(() => DatabaseDocFactory.DocFromFile(other));
      Assert.Contains("läsbar materialdatabas", ex.Message);
    }

    [Fact]
    public void ExportSignedWritesASignedCopyThatOpensUnsignedUnlessConfidential()
    {
      using RSA enc = RSA.Create(2048), sig = RSA.Create(2048);
      // A random id keeps these key ids apart from entries that other tests put into the shared
      // SecEncapsulator key tables.
      string id = Guid.NewGuid().ToString("N");
      var cert = new MPublisherCertificate
      {
        Publisher = "Provlab", ValidUntil = DateTime.Now.AddDays(1),
        EncryptionKeyID = "e" + id, EncryptionKey = enc.ToXmlString(false),
        SigningKeyID = "s" + id, SigningKey = sig.ToXmlString(true),
      };
      // SecEncapsulator.Instance is shared: the private decryption key and the public signing key
      // are stored under the certificate's ids.
      SecEncapsulator.Instance.UsedSerialContext = Materials.SerialContextInit.scMaterials;
      SecEncapsulator.Instance.KeysDecryption[cert.EncryptionKeyID] = enc.ToXmlString(true);
      SecEncapsulator.Instance.KeysSignCtrl[cert.SigningKeyID] = sig.ToXmlString(false);

      var doc = SteelDoc();
      string pub = Path.Combine(dir, "pub.xst"), conf = Path.Combine(dir, "conf.xst");
      // Two exports from one document: pub without the confidential flag and conf with it.
      doc.SaveSigned(pub, cert, false);
      doc.SaveSigned(conf, cert, true);
      // the open document stays as it was: unsigned, unnamed, unsaved
      Assert.False(doc.Database.HasSignedData);
      Assert.False(doc.Database.Objects[0].Obj.IsSigned);
      Assert.False(doc.HasFileName);
      Assert.True(doc.IsDirty);

      // Reading pub directly through the serial context, not the editor, shows that the file
      // itself carries signed data from the certificate's publisher.
      var file = (MSteelDB)Materials.SerialContextInit.scMaterials.CreateReader(new MemoryStream(File.ReadAllBytes(pub))).ReadObject();
      Assert.True(file.HasSignedData);
      Assert.Equal("Provlab", file.Objects[0].Obj.SignedByPublisher);

      // opened in the editor a signed database becomes an unsigned, unnamed copy
      var read = (DatabaseDoc<MAbsNonHydratingMaterial, MSteelDB>)DatabaseDocFactory.DocFromFile(pub);
      Assert.False(read.HasFileName);
      Assert.False(read.Database.HasSignedData);
      Assert.False(read.Database.Objects[0].Obj.IsSigned);
      Assert.Equal(7870.0, ((MNonHydratingMaterial2013)read.Database.Objects[0].Obj).Density);

      // The confidential export is refused on open, with a message that mentions confidentiality.
      var ex = Assert.Throws<RecoverableException>(() => DatabaseDocFactory.DocFromFile(conf));
      Assert.Contains("konfidentiella", ex.Message);
    }
  }
}
