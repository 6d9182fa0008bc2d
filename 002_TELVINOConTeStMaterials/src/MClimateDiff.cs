using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Materials
{
  [CanonicalTarget("D10EDEE4-4EB1-4715-B2A2-762681B61B5E", Scope.UserAndBag)]
	public class MClimateDiff
	{
		/// <summary>
    /// Gets temperature average difference per month from climate array.
		/// </summary>
    public double[] TempAvePerMonth { get; private set; }

    /// <summary>
    /// Gets RH average difference per month from climate array.
    /// </summary>
    public double[] RHAvePerMonth { get; private set; }

    /// <summary>
    /// Gets rainfall amount difference per month from climate array.
    /// </summary>
    public double[] RainAvePerMonth { get; private set; }

    /// <summary>
    /// Gets rain days average difference per month from climate array.
    /// </summary>
    public double[] RainDaysAvePerMonth { get; private set; }

    #region constructor / destructor

    /// <summary>
    /// Used only by the serializer; it leaves all four arrays null until they are read back from
    /// storage.
    /// </summary>
    protected MClimateDiff(CanonicalTargetAttribute ct)
      : base() {}

		/// <summary>
    /// Creates instance with zero weather increments.
		/// </summary>
		public MClimateDiff()
		{
			// Each array holds one value per month at indices 0 to 11, and all four are kept the
			// same length because SetToZero and IsZero index them together by
			// TempAvePerMonth.Length.
			TempAvePerMonth = new double[12];
			RHAvePerMonth = new double[12];
			RainAvePerMonth = new double[12];
			RainDaysAvePerMonth = new double[12];
		}

		/// <summary>
    /// Copy constructor.
		/// </summary>
    /// <param name="m">Object to copy from.</param>
		public MClimateDiff(MClimateDiff m) { SetTo(m); }

    #endregion

    #region prog IF

		/// <summary>
		/// Takes fresh copies of the source arrays, so later edits to either instance do not affect
		/// the other. The source arrays must not be null.
		/// </summary>
		public void SetTo(MClimateDiff m)
		{
			TempAvePerMonth = m.TempAvePerMonth.ToArray<double>();
			RHAvePerMonth = m.RHAvePerMonth.ToArray<double>();
			RainAvePerMonth = m.RainAvePerMonth.ToArray<double>();
			RainDaysAvePerMonth = m.RainDaysAvePerMonth.ToArray<double>();
		}

		/// <summary>
    /// Sets averages to zero.
		/// </summary>
		public void SetToZero() {
      // The loop length comes from TempAvePerMonth, so a shorter sibling array would throw
      // IndexOutOfRangeException here.
      for (int i = 0; i < TempAvePerMonth.Length; i++) {
        TempAvePerMonth[i] = 0.0;
        RHAvePerMonth[i] = 0.0;
        RainAvePerMonth[i] = 0.0;
        RainDaysAvePerMonth[i] = 0.0;
      }
		}

    /// <summary>
    /// Exact comparison with 0.0 is intended: a value is treated as no change only when it is
    /// exactly zero, so any tiny increment counts as a change.
    /// </summary>
    public bool IsZero {
      get {
        for (int i = 0; i < TempAvePerMonth.Length; i++) {
          if (TempAvePerMonth[i] != 0.0) return false;
          if (RHAvePerMonth[i] != 0.0) return false;
          if (RainAvePerMonth[i] != 0.0) return false;
          if (RainDaysAvePerMonth[i] != 0.0) return false;
        }
        return true;
      }
    }

    public void GetRepDescr (List<MIReportTextRow> listrows, int curtab)
		{
      // When there are no changes, no rows are added at all, not even the heading.
      if (IsZero) return;

      listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.X("Klimatändringar"), curtab));

      // The header is left-aligned with the same widths (10 and 16) as the right-aligned data rows
      // below, so the columns line up.
      string res = string.Format("{0,-10} {1,-16} {2,-16} {3,-16} {4,-16}",
        Xlator.X("Månad"),
        Xlator.X("Temperatur"),
        Xlator.X("RF"),
        Xlator.X("Regnmängd/månad"),
        Xlator.X("Regndagar/månad"));
      listrows.Add(MIReportTextRow.GetTextParagraph(res, curtab + 1));


      // The loop is fixed at 12 to match the month-name table, not the array length.
      for (int i = 0; i < 12; i++)
			{
        res = string.Format("{0,10} {1,16} {2,16} {3,16} {4,16}",
          VariableHandler.MonthNames3Letters[i],
          VariableHandler.T.FormatWithUnit(TempAvePerMonth[i]),
          VariableHandler.RH.FormatWithUnit(RHAvePerMonth[i]),
          VariableHandler.RainAmountPerMonth.FormatWithUnit(RainAvePerMonth[i]),
          VariableHandler.RainDaysPerMonth.FormatWithUnit(RainDaysAvePerMonth[i]));
        listrows.Add(MIReportTextRow.GetTextParagraph(res, curtab + 1));
			}
			
			return;
		}

		#endregion
	} // end of class MClimateDiff

}
