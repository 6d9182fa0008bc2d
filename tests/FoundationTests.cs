/*
 * Tests the serialization and translation foundations. Two attributed types form an object graph
 * that is written as XML and read back with its shared reference intact. Two weather shapes are
 * registered under one key in different contexts. This lets a version-2 file be read through the
 * registered migrators into the current shape, while a file newer than the reader is refused. A
 * language manager loads two generated language files to check how Xlator picks between translated
 * and default text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.XlateBase;
using Xunit;

namespace TELVINO.ConTeSt.Tests
{
  [CanonicalTarget("0D4E6F81-2A3B-4C5D-9E8F-7A6B5C4D3E2F")]
  public class FoundationTestPart
  {
    public string Name { get; set; }
    public double[] Values { get; set; }
    protected FoundationTestPart(CanonicalTargetAttribute ct) { }
    public FoundationTestPart(string name) { Name = name; }
  }

  [CanonicalTarget("1E5F7092-3B4C-4D6E-AF90-8B7C6D5E4F30")]
  public class FoundationTestDoc
  {
    int count;
    public int Count { get { return count; } set { count = value; } }
    public List<FoundationTestPart> Parts { get; set; }
    public FoundationTestPart Main { get; set; }
    public Dictionary<string, DateTime> Dates { get; set; }
    protected FoundationTestDoc(CanonicalTargetAttribute ct) { }
    public FoundationTestDoc() { }
  }

  /// <summary>
  /// The weather (CDWeatherME's key) of format version 2, with its humidity over plain hours;
  /// registered by key only, so no assembly scan meets the key twice.
  /// </summary>
  public class FoundationTestWeatherV2
  {
    public LinearFuncOfDouble RHVariation { get; set; }
  }

  /// <summary>The same weather as read today, with its humidity over time points.</summary>
  public class FoundationTestWeather
  {
    public LinearFuncOfRRT RHVariation { get; set; }
  }

  public class FoundationTests
  {
    /// <summary>
    /// A context of the given format version with the Misc types and one attributed type.
    /// </summary>
    static SerialContext Context(int version, Type type)
    {
      var sc = new SerialContext(new BasicXmlSerializer(), version);
      TELVINO.ConTeSt.Misc.SerialContextInit.Init(sc);
      sc.RegisterAttributedObjectType(type);
      return sc;
    }

    /// <summary>
    /// Registers the weather type under a fixed key instead of by attribute, so the version-2 and
    /// current shapes can each stand for the same stored type. Both fields and properties are
    /// written.
    /// </summary>
    static SerialContext WeatherContext(int version, Type type)
    {
      var sc = new SerialContext(new BasicXmlSerializer(), version);
      TELVINO.ConTeSt.Misc.SerialContextInit.Init(sc);
      sc.RegisterCanonicalizableObjectType(type, new GuidTypeKey("491C94BB-C595-45B0-828E-D404102019E3"), Scope.FIELDS | Scope.PROPERTIES);
      return sc;
    }

    /// <summary>
    /// Closes the writer before taking the bytes so all output has reached the stream.
    /// </summary>
    static byte[] Write(SerialContext sc, object o)
    {
      var ms = new MemoryStream();
      SerialWriter w = sc.CreateWriter(ms);
      w.WriteObject(o);
      w.Close();
      return ms.ToArray();
    }

    [Fact]
    public void ObjectGraphRoundTripsThroughCanonicalXml()
    {
      SerialContext sc = Context(5, typeof(FoundationTestDoc));
      // Context registers one attributed type, so the part type is added here.
      sc.RegisterAttributedObjectType(typeof(FoundationTestPart));
      var part = new FoundationTestPart("slab") { Values = new[] { 1.5, -2.25 } };
      var doc = new FoundationTestDoc
      {
        Count = 3,
        Parts = new List<FoundationTestPart> { part, new FoundationTestPart("wall") },
        Main = part,
        Dates = new Dictionary<string, DateTime> { ["cast"] = new DateTime(2024, 5, 1, 7, 30, 0) },
      };
      byte[] xml = Write(sc, doc);
      Assert.Contains("slab", Encoding.UTF8.GetString(xml));

      var read = (FoundationTestDoc)sc.CreateReader(new MemoryStream(xml)).ReadObject();
      Assert.Equal(3, read.Count);
      Assert.Equal(new[] { "slab", "wall" }, read.Parts.ConvertAll(p => p.Name));
      Assert.Equal(new[] { 1.5, -2.25 }, read.Parts[0].Values);
      // A null array is read back as null, not as an empty array.
      Assert.Null(read.Parts[1].Values);
      // An object referenced twice is read back as one object.
      Assert.Same(read.Parts[0], read.Main);
      Assert.Equal(new DateTime(2024, 5, 1, 7, 30, 0), read.Dates["cast"]);
    }

    [Fact]
    public void FileOfVersion2IsMigratedToTimePoints()
    {
      // Humidity 80 at hour 0, falling to 60 at hour 24.
      var old = new FoundationTestWeatherV2 { RHVariation = new LinearFuncOfDouble(new double[] { 0, 24 }, new double[] { 80, 60 }) };
      byte[] v2 = Write(WeatherContext(2, typeof(FoundationTestWeatherV2)), old);

      SerialContext sc = WeatherContext(5, typeof(FoundationTestWeather));
      // Registers the migrators on the reading context so that version-2 data can be turned into
      // the current shape.
      TELVINO.ConTeSt.BOMigrator.RegisterMigrators.RegisterProblem(sc);
      SerialReader r = sc.CreateReader(new MemoryStream(v2));
      var read = (FoundationTestWeather)r.ReadObject();
      Assert.Equal(2, r.ReadingVersion);
      Assert.Equal(new double[] { 0, 24 }, read.RHVariation.Data.ConvertAll(p => p.X.RelTotalHours));
      // The hours become relative time points, not real ones.
      Assert.False(read.RHVariation.Data[1].X.IsReal);
      // Hour 12 is halfway between the points: (80 + 60) / 2 = 70.
      Assert.Equal(70, read.RHVariation[new RRTimeGO(0, 0, 0, 12)], 9);

      // A file newer than the reader is refused.
      var newer = Write(WeatherContext(6, typeof(FoundationTestWeather)), read);
      // The version-6 file is written by a newer context; the version-5 reader throws
      // RecoverableException.
      Assert.Throws<RecoverableException>(() => sc.CreateReader(new MemoryStream(newer)).ReadObject());
    }

    /// <summary>
    /// Gives each new source reference a fresh GUID string as its id.
    /// </summary>
    class NewIds : IXlateSTRIDGenerator
    {
      public string GenerateSTRID() => Guid.NewGuid().ToString();
    }

    [Fact]
    public void XlatorTranslatesThroughLanguageTableElseDefault()
    {
      // Random ids and temporary file names keep this test from meeting strings or files left by
      // other runs.
      string strid = Guid.NewGuid().ToString();
      string file = Path.Combine(Path.GetTempPath(), strid + ".lng"), file2 = file + "2", strid2 = Guid.NewGuid().ToString();
      // Writes a language file holding one string, using the translation layer's own serialization
      // context.
      void WriteLang(string f, string lang, string id, string text)
      {
        var data = new XlateTableData(new XlateLangDef(lang));
        data.ListData.Add(new XlateStringData(id, new XlateStringValue(text)));
        using var fs = new FileStream(f, FileMode.Create);
        SerialWriter w = TELVINO.ConTeSt.XlateBase.SerialContextInit.LocalContext.CreateWriter(fs);
        w.WriteObject(data);
        w.Close();
      }
      WriteLang(file, "English", strid, "Temperature");
      WriteLang(file2, "Deutsch", strid2, "Dichte");
      try
      {
        var mgr = new XlateLicLangMgr();
        // Xlator keeps its provider statically, so the finally block resets it for later tests.
        Xlator.SetProvider(mgr);
        // No language chosen yet: the default text comes back.
        Assert.Equal("Temperatur", Xlator.XI(strid, "Temperatur"));
        mgr.ImportLangFile(file);
        mgr.IndexUsedLang = 0;
        Assert.Equal("Temperature", Xlator.XI(strid, "Temperatur"));
        // The overload taking a comment returns the same translation.
        Assert.Equal("Temperature", Xlator.XI(strid, "comment", "Temperatur"));
        // An id the table lacks falls back to the given default.
        Assert.Equal("Densitet", Xlator.XI(Guid.NewGuid().ToString(), "Densitet"));
        // A second language brings a string the first lacks: only that language shows it.
        mgr.ImportLangFile(file2);
        // Index 0 still selects the first language, which lacks strid2, so the default comes back.
        Assert.Equal("Densitet", Xlator.XI(strid2, "Densitet"));
        mgr.IndexUsedLang = 1;
        Assert.Equal("Dichte", Xlator.XI(strid2, "Densitet"));
        // A source reference to that string gives it its default text.
        mgr.Table.STRIDGenerator = new NewIds();
        mgr.Table.AddRef(strid2, "Densitet", new XlateRef(@"C:\src\Gui\Dlg.cs", @"C:\src\Gui", 7));
        Assert.Contains($"{strid2}\t\tGui\tDlg.cs\t7\tDensitet\t\tDichte", mgr.Table.ExportClipText);
        // An index past the languages means none.
        mgr.IndexUsedLang = 2;
        Assert.Equal("Temperatur", Xlator.XI(strid, "Temperatur"));
        // With no provider, the default text comes back as well.
        Xlator.SetProvider(null);
        Assert.Equal("Temperatur", Xlator.XI(strid, "Temperatur"));
      }
      finally
      {
        Xlator.SetProvider(null);
        File.Delete(file);
        File.Delete(file2);
      }
    }
  }
}
