/*
 * Keeps a fixed, ordered catalogue of cement classes that is built once and shared by the whole
 * program. The static constructor fills the list the first time any member of the class is used.
 * DefObject and Get only read from that list. Get looks an entry up by its name and throws rather
 * than returning null, so callers never need a null check.
 */
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.Materials
{
  // definition on webpage http://www.betong.net/ordbok/benamningar_pa_cement
  public static class MCementClassCol
  {
    /// <summary>
    /// Backing store for List and DefObject; it is filled only in the static constructor, and the
    /// read-only view stops callers from adding or removing entries.
    /// </summary>
    static List<MCementClass> theList;
    public static IReadOnlyList<MCementClass> List => theList;

    /// <summary>
    /// Adds 27 entries, each name passed through Xlator.X; insertion order is the order callers see
    /// in List, and the first entry added becomes the default.
    /// </summary>
    static MCementClassCol()
    {
      theList = new List<MCementClass>();
      theList.Add(new MCementClass(MiscNoSer.Xlator.X("CEM I")));
      theList.Add(new MCementClass(MiscNoSer.Xlator.X("CEM II/A-S")));
      theList.Add(new MCementClass(MiscNoSer.Xlator.X("CEM II/B-S")));
      theList.Add(new MCementClass(MiscNoSer.Xlator.X("CEM II/A-D")));
      theList.Add(new MCementClass(MiscNoSer.Xlator.X("CEM II/A-P")));
      theList.Add(new MCementClass(MiscNoSer.Xlator.X("CEM II/B-P")));
      theList.Add(new MCementClass(MiscNoSer.Xlator.X("CEM II/A-Q")));
      theList.Add(new MCementClass(MiscNoSer.Xlator.X("CEM II/B-Q")));
      theList.Add(new MCementClass(MiscNoSer.Xlator.X("CEM II/A-V")));
      theList.Add(new MCementClass(MiscNoSer.Xlator.X("CEM II/B-V")));
      theList.Add(new MCementClass(MiscNoSer.Xlator.X("CEM II/A-W")));
      theList.Add(new MCementClass(MiscNoSer.Xlator.X("CEM II/B-W")));
      theList.Add(new MCementClass(MiscNoSer.Xlator.X("CEM II/A-T")));
      theList.Add(new MCementClass(MiscNoSer.Xlator.X("CEM II/B-T")));
      theList.Add(new MCementClass(MiscNoSer.Xlator.X("CEM II/A-L")));
      theList.Add(new MCementClass(MiscNoSer.Xlator.X("CEM II/B-L")));
      theList.Add(new MCementClass(MiscNoSer.Xlator.X("CEM II/A-LL")));
      theList.Add(new MCementClass(MiscNoSer.Xlator.X("CEM II/B-LL")));
      theList.Add(new MCementClass(MiscNoSer.Xlator.X("CEM II/A-M")));
      theList.Add(new MCementClass(MiscNoSer.Xlator.X("CEM II/B-M")));
      theList.Add(new MCementClass(MiscNoSer.Xlator.X("CEM III/A")));
      theList.Add(new MCementClass(MiscNoSer.Xlator.X("CEM III/B")));
      theList.Add(new MCementClass(MiscNoSer.Xlator.X("CEM III/C")));
      theList.Add(new MCementClass(MiscNoSer.Xlator.X("CEM IV/A")));
      theList.Add(new MCementClass(MiscNoSer.Xlator.X("CEM IV/B")));
      theList.Add(new MCementClass(MiscNoSer.Xlator.X("CEM V/A")));
      theList.Add(new MCementClass(MiscNoSer.Xlator.X("CEM V/B")));
    }

    /// <summary>
    /// Always the first entry added above ("CEM I"), so moving that line changes the default for
    /// every caller.
    /// </summary>
    public static MCementClass DefObject => theList[0];

    /// <summary>
    /// Scans List in order and returns the first entry whose Name equals s; the stored names are
    /// the Xlator.X results, so s must match that form. An unknown name, including a null s, raises
    /// UnrecoverableException instead of returning null.
    /// </summary>
    public static MCementClass Get(string s)
    {
      MCementClass item = List.FirstOrDefault(x => x.Name.Equals(s));
      if(item == null)
        throw new UnrecoverableException(MiscNoSer.Xlator.X("Cementklassen finns ej"));
      return item;
    }

  }
}
