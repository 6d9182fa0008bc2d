/*
 * Wraps a list of measured rows as a piecewise linear function of time. RawList keeps every row,
 * and UpdateUsedList refills UsedList with the rows that are both marked used and valid. Every
 * lookup, integral and export reads only UsedList. The DateTime indexer interpolates on RealTime,
 * Integrate and Average build on it with the trapezoid rule, and the two Get methods export the
 * used points as sorted linear functions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
	[CanonicalTarget("99C6B5D7-29A4-4DED-855A-A58002C683F8", Scope.All)]
	public class FuncOfDoubleValueRow : IFuncDoubleOfDouble
	{
		// Datafält
		// ========
		public List<DoubleValueRow> RawList { get; private set; }
		public List<DoubleValueRow> UsedList { get; private set; }

		public int Count { get { return UsedList.Count; } }
		/// <summary>
		/// Indexes the used rows and pairs ResultTime, not RealTime, with the value.
		/// </summary>
		public IPointDoubleofDouble this[int i] { get { return new PointDofD(UsedList[i].ResultTime, UsedList[i].ResultValue); } }

		// Funktioner
		// ==========
		public virtual LinearFuncOfDouble GetUsedAsFuncOfDouble()
		{
			// Skapar en LinearFuncOfDouble av alla använda värden
			LinearFuncOfDouble f = new LinearFuncOfDouble(true);
			foreach (DoubleValueRow r in UsedList)
			{
				f.Append(r.ResultTime, r.ResultValue);
			}
			f.Sort();
			return f;
		}
		public virtual LinearFuncOfDateTime GetUsedAsFuncOfDateTime()
		{
			// Skapar en LinearFuncOfDateTime av alla använda värden
			LinearFuncOfDateTime f = new LinearFuncOfDateTime(true);
			foreach (DoubleValueRow r in UsedList)
			{
				f.Append(r.RealTime, r.ResultValue);
			}
			f.Sort();
			return f;
		}

		// Konstruktorer
		// =============
		protected FuncOfDoubleValueRow(CanonicalTargetAttribute ct)
		{
		}

		public FuncOfDoubleValueRow()
		{
			RawList = new List<DoubleValueRow>();
			UsedList = new List<DoubleValueRow>();
		}

		/// <summary>
		/// Copies each list row by row, so the copy's UsedList no longer holds the same objects as
		/// its RawList until UpdateUsedList runs.
		/// </summary>
		public FuncOfDoubleValueRow(FuncOfDoubleValueRow f)
		{
			RawList = new List<DoubleValueRow>();
			foreach (DoubleValueRow r in f.RawList)
				RawList.Add(new DoubleValueRow(r));
			UsedList = new List<DoubleValueRow>();
			foreach (DoubleValueRow r in f.UsedList)
				UsedList.Add(new DoubleValueRow(r));
		}

		// Metoder
		// =======
		public bool ToggleUsedTime(int r)
		{
			// Returns true when no used row comes before r after the toggle, or when none is used.
			// For example, with row 0 used, toggling row 2 gives false. UsedList is not refreshed
			// here.
			RawList[r].UsedTime = !RawList[r].UsedTime;
			for (int i = 0; i < RawList.Count; i++)
			{
				if (RawList[i].UsedTime)
					return (i >= r);
			}
			return true;
		}

		public void UpdateUsedList()
		{
			UsedList.Clear();
			foreach (var r in RawList)
				if (r.UsedTime && r.ResultValid) UsedList.Add(r);
		}

		public virtual void SetNewRawList(List<DoubleValueRow> nrl)
		{
			// Keeps the caller's list itself, not a copy.
			RawList = nrl;
			UpdateUsedList();
		}

		public double this[DateTime x]
		{
			get
			{
				// Empty gives 0, and times before the first or after the last used row return that
				// row's value. UsedList must be ordered by RealTime. With 2 at 10:00 and 6 at
				// 12:00, 11:00 gives 4.
				if (UsedList.Count == 0) return 0.0;
				if (x <= UsedList[0].RealTime) return UsedList[0].ResultValue;
				for (int i = 0; i < UsedList.Count - 1; i++)
					if (UsedList[i].RealTime <= x && x <= UsedList[i + 1].RealTime)
						return
							UsedList[i + 1].ResultValue * (x - UsedList[i].RealTime).TotalSeconds / (UsedList[i + 1].RealTime - UsedList[i].RealTime).TotalSeconds +
							UsedList[i].ResultValue * (UsedList[i + 1].RealTime - x).TotalSeconds / (UsedList[i + 1].RealTime - UsedList[i].RealTime).TotalSeconds;
				return UsedList[UsedList.Count - 1].ResultValue;
			}
		}

		public double Integrate(DateTime t0, DateTime t1)
		{
			// Trapezoid rule over t0, every used row strictly inside the range, and t1, with time
			// in seconds. A constant 5 over one hour gives 18000.
			if (t0 >= t1) return 0.0;

			// Skapa dictionary av t,v
			SortedDictionary<DateTime, double> d = new SortedDictionary<DateTime, double>();
			d[t0] = this[t0];
			foreach (var r in UsedList)
				if (t0 < r.RealTime && r.RealTime < t1) d[r.RealTime] = r.ResultValue;
			d[t1] = this[t1];

			// Integrera
			double res = 0.0;
			for (int i = 0; i < d.Count - 1; i++)
				res += (d.ElementAt(i).Value + d.ElementAt(i + 1).Value) * (d.ElementAt(i + 1).Key - d.ElementAt(i).Key).TotalSeconds / 2;
			return res;
		}

		public double Average(DateTime t0, DateTime t1)
		{
			// An empty or reversed range falls back to the point value at t0.
			if (t0 >= t1) return this[t0];
			return Integrate(t0, t1) / (t1 - t0).TotalSeconds;
		}

		public void SetStdTimeOffset()
		{
			if (UsedList.Count() < 1) return;
			// Passes the first used row's RealTime to RecalcTime on every used row. Rows left out
			// of UsedList are not touched.
			DateTime offset = UsedList[0].RealTime;
			UsedList.ForEach(x => x.RecalcTime(offset));
		}

		public void SetTimeOffset(DateTime offset)
		{
			UsedList.ForEach(x => x.RecalcTime(offset));
		}
	}
}
