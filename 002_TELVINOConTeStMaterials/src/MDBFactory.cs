/*
 * Keeps a static registry of database file types, each pairing an MDBTypeEnum value with a
 * translated display name and a short extension part. The static constructor fills ListDBTypes
 * once, in a fixed order. TypeInfo looks an entry up by its type, and AllFilesFilter joins the
 * Filter of every entry into one file-dialog filter string in that same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Materials
{
  /// <summary>
  /// Data base file factory.
  /// </summary>
  public static class MDBFactory
  {
    /// <summary>
    /// The field initializer runs before the static constructor body, so the list exists when the
    /// Adds run. The list is public and mutable, so entries added later also show up in lookups and
    /// filters.
    /// </summary>
    public static List<DBTypeInfo> ListDBTypes = new List<DBTypeInfo>();

    #region database type metadata

    public class DBTypeInfo
    {
      public MDBTypeEnum DBType {get; private set;}

      public string Name {get; private set;}

      public string Ext {
        get {
          // Built anew on each read from the current ExecEnvData value, so for extpart "yc" the
          // result is "." followed by MDBFileDefExtPart and then "yc".
          return "." + ExecEnvData.Instance.MDBFileDefExtPart + theExtPart;
        }
      }
      public string Filter {
        get {
          // Yields a "description|pattern" pair whose pattern is "*" plus Ext.
          return ExecEnvData.Instance.CompExeName + " - " + Name + " (" + Ext + ")" + "|*" + Ext;
        }
      }

      string theExtPart;

      public DBTypeInfo(MDBTypeEnum dbtype, string name, string extpart) {
        DBType = dbtype; 
        Name =name;
        theExtPart = extpart;
      }

      public override string ToString () {
        return Name;
      }
    }

    public static DBTypeInfo TypeInfo (MDBTypeEnum dbtype) {
      // First throws InvalidOperationException when no entry has this type, and returns the
      // earliest entry if a type was added twice.
      return ListDBTypes.First (x => x.DBType == dbtype);
    }

    /// <summary>
    /// Gets all defined database file filters.
    /// </summary>
    public static String AllFilesFilter {
      get {
        StringBuilder ret = new StringBuilder();

        foreach (DBTypeInfo ti in ListDBTypes) {
          // Only the first filter is added without a separator, so pairs join as "a|b|c" with no
          // leading or trailing bar; an empty list gives an empty string.
          if (ret.Length == 0) {
            ret.Append(ti.Filter);
          }
          else {
            ret.Append("|" + ti.Filter);
          }
        }
        return ret.ToString ();
      }
    } // end File Filter

    static MDBFactory() {

      ListDBTypes.Add (new DBTypeInfo (MDBTypeEnum.YoungConcrete, Xlator.XI ("0388d1b8-d4f0-4cd4-80be-875b91207a50","Ung betong"), "yc"));
      ListDBTypes.Add (new DBTypeInfo (MDBTypeEnum.OldConcrete, Xlator.XI ("a76cb652-5404-4ca8-ad53-42dcb441e634","Gammal betong"), "oc"));
      ListDBTypes.Add (new DBTypeInfo (MDBTypeEnum.Steel, Xlator.XI ("87784f43-6bab-481a-aaf0-8700f12f0f51","Stål (blockmaterial)"), "st"));
      ListDBTypes.Add (new DBTypeInfo (MDBTypeEnum.Ground, Xlator.XI("ea0326a3-0763-4485-b73b-01bef430577c","Marktyp"), "gr"));
      ListDBTypes.Add (new DBTypeInfo (MDBTypeEnum.Insulation, Xlator.XI("9a016eed-4c76-4a0f-bb4c-4bb347408f9d","Isolering (blockmaterial)"), "in"));
      ListDBTypes.Add (new DBTypeInfo (MDBTypeEnum.ConventionalFormwork, Xlator.XI("5d4de597-6699-4f5f-af3f-c737fea31083","Konventionell form"), "cf"));
      ListDBTypes.Add (new DBTypeInfo (MDBTypeEnum.Covering, Xlator.XI("b28132de-ef88-4222-b08d-1fce45b0dda7","Täckning/efterisolering"), "cv"));
      ListDBTypes.Add (new DBTypeInfo (MDBTypeEnum.NonremovableFormwork, Xlator.XI("3e805363-517f-4094-b990-b4f889b37d01","Kvarsittande form"), "nf"));
      ListDBTypes.Add (new DBTypeInfo (MDBTypeEnum.CoolingPipes, Xlator.XI("75388e28-7d00-43b3-abff-563770b7cad9", "pluralis", "Rör (värme/kyla)"), "cp"));
      ListDBTypes.Add (new DBTypeInfo (MDBTypeEnum.GenInsLayers, Xlator.XI("d3c59f66-e92c-4876-b994-a879e6174dbb","Randisolering"), "gi"));
      ListDBTypes.Add(new DBTypeInfo(MDBTypeEnum.SurfaceLayerME, Xlator.X("Ytskikt (fukt)"), "sf"));
      ListDBTypes.Add(new DBTypeInfo(MDBTypeEnum.SLGlueME, Xlator.X("Golvlim"), "gl"));
      ListDBTypes.Add(new DBTypeInfo(MDBTypeEnum.ScreedPrimerME, Xlator.X("Primer"), "pr"));
      ListDBTypes.Add(new DBTypeInfo(MDBTypeEnum.Screed, Xlator.X("Avjämning"), "sc"));

    }
    #endregion
  } // end class MDBFactory 
}
