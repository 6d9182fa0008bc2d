/*
 * Stores climate towns as a database and can rebuild it from four tab-separated text files, one
 * per climate series. ReadFromFiles collects values per town name in a dictionary holding four
 * 12-month series. Each ReadDataFromFile call fills one series index of that dictionary. Only
 * after the three required files have all loaded does it replace the stored towns with every town
 * whose first three series are complete.
 */
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using TELVINO.ConTeSt.Misc.Security;
using TELVINO.ConTeSt.Serialization;
using System.Security.AccessControl;

namespace TELVINO.ConTeSt.Materials
{
  [CanonicalTargetAttribute("02D703D2-2C89-4053-B3CB-B6A1C8DBCB03", Scope.All)]
  public class MClimateTownDB : MAbsDatabase<MClimateTown>
  {
    protected MClimateTownDB(CanonicalTargetAttribute ct):
      base(ct)
    { }

    public MClimateTownDB() : base(MDBTypeEnum.ClimateTown)
    { }

    public MClimateTownDB(MClimateTownDB db)
      : base(db)
    { }

    public override object Clone() => new MClimateTownDB(this);

    /// <summary>
    /// Adds a single sample town that uses the values 1 to 12 for all four series; the shared array
    /// is safe because the town's constructor copies it.
    /// </summary>
    public void DefInit()
    {
      double[] temp = new double[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };
      Objects.Add(new SecCapsule<MClimateTown>(new MClimateTown(Xlator.X("My City"), "", temp, temp, temp, temp)));
    }

    public void ReadFromFiles(string path)
    {
      // Series index 0 is temperature, 1 is relative humidity, 2 is rain amount and 3 is rain
      // days, matching the files read below.
      Dictionary<string, double[][]> data = new Dictionary<string, double[][]>();
      bool ok = ReadDataFromFile(Path.Combine(path, "SMHI Temp.txt"), 0, data);
      ok &= ReadDataFromFile(Path.Combine(path, "SMHI RF.txt"), 1, data);
      ok &= ReadDataFromFile(Path.Combine(path, "SMHI Nederbörd.txt"), 2, data);
      // The rain-days result is not added to ok, so a missing rain-days file still lets the import
      // go ahead.
      ReadDataFromFile(Path.Combine(path, "SMHI Regndagar.txt"), 3, data);
      // The existing towns stay unless the three required files were read in full.
      if (!ok)
        return;
      Objects.Clear();
      foreach (string s in data.Keys)
      {
        // A town is kept only if none of its 36 values in series 0 to 2 is NaN. Series 3 is not
        // checked, so a town absent from the rain-days file keeps 0 for every month.
        bool hasitem = true;
        for (int d = 0; d < 3 & hasitem; d++)
        {
          for (int m = 0; m < 12 & hasitem; m++)
          {
            if (double.IsNaN(data[s][d][m]))
              hasitem = false;
          }
        }
        if (hasitem)
          Objects.Add(new SecCapsule<MClimateTown>(new MClimateTown(s, "", data[s][0], data[s][1], data[s][2], data[s][3])));
      }
    }

    /// <summary>
    /// Each line with at least 10 characters after trimming gives a town name, taken as the text
    /// before the first tab, followed by 12 numbers. If a name appears twice, the later line
    /// overwrites that series.
    /// </summary>
    public bool ReadDataFromFile(string filename, int dataindex,
      Dictionary<string, double[][]> data)
    {
      try
      {
        // A missing or bad file leaves the rest of that series unset and returns false.
        string[] lines = File.ReadAllLines(filename, Encoding.UTF7);
        foreach (string line1 in lines)
        {
          string line = line1.Trim();
          if (line.Length < 10)
            continue;
          ParseStringInput psi = new ParseStringInput(line);
          string name = psi.GetTextBeforeTabEOL();
          if (!data.ContainsKey(name))
          {
            // A new town gets four arrays of 12; only the first three are set to NaN to mark them
            // as not yet read, and the fourth keeps its default of 0.
            data[name] = new double[4][];
            data[name][0] = new double[12];
            data[name][1] = new double[12];
            data[name][2] = new double[12];
            data[name][3] = new double[12];
            for (int i = 0; i < 3; i++)
              for (int j = 0; j < 12; j++)
                data[name][i][j] = double.NaN;
          }
          for (int i = 0; i < 12; i++)
            data[name][dataindex][i] = psi.GetDouble(true);
        }
      }
      catch (Exception)
      { return false; }
      return true;
    }
  }
}
