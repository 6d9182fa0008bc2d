/*
 * Holds one creep specimen's deformation series. It inherits the raw and mapped rows from
 * FuncOfDoubleValueRowMap and links to its CreepAge for testing temperatures and names.
 * UpdateUsedList() keeps the uncompensated rows that lie in the used time and are valid.
 * UpdateUsedList(offset) builds temperature-compensated copies of every mapped row and fills
 * UsedList from those. TempFactorList holds one factor per raw value column and is resized
 * whenever new raw rows arrive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.MiscNoSer;

using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
    [CanonicalTarget("0431E219-67D1-499D-BD59-D05F5A57D1B9")]
    public class CreepSample : FuncOfDoubleValueRowMap
    {
        public string Name { get; private set; }
        public CreepAge CAge { get; private set; }
        /// <summary>
        /// Readings are divided by this length to give strain, as done in CreepLoadedSample.
        /// </summary>
        public double MeasuringLength { get; set; }
        public List<double> TempFactorList { get; private set; }
        public List<DoubleValueRow> RawMappedCompList { get; private set; }
        public List<DoubleValueRow> UsedUncompList { get; private set; }

        protected CreepSample(CanonicalTargetAttribute ct) : base(ct)
        {
        }

        public CreepSample(CreepAge cage, string name)
        {
            CAge = cage;
            Name = name;
            TempFactorList = new List<double>();
            RawMappedCompList = new List<DoubleValueRow>();
            UsedUncompList = new List<DoubleValueRow>();
            MeasuringLength = 0.1;
        }

        public CreepSample(CreepSample f, CreepAge cage) : base(f)
        {
            CAge = cage;
            Name = f.Name;
            TempFactorList = new List<double>();
            foreach (double x in f.TempFactorList)
            {
                TempFactorList.Add(x);
            }
            RawMappedCompList = new List<DoubleValueRow>();
            foreach (DoubleValueRow x in f.RawMappedCompList)
            {
                RawMappedCompList.Add(new DoubleValueRow(x));
            }
            UsedUncompList = new List<DoubleValueRow>();
            foreach (DoubleValueRow x in f.UsedUncompList)
            {
                UsedUncompList.Add(new DoubleValueRow(x));
            }
            MeasuringLength = f.MeasuringLength;
        }

        /// <summary>
        /// Beyond the base copy, only CAge is set by this constructor.
        /// </summary>
        public CreepSample(FuncOfDoubleValueRowMap f, CreepAge cage) : base(f) { CAge = cage; }

        public override void UpdateUsedList()
        {
            UsedUncompList.Clear();
            foreach (DoubleValueRow row in RawMappedList)
            {
                if(row.UsedTime && row.ResultValid)
                    UsedUncompList.Add(row);
            }
        }

        /// <summary>
        /// Each row is compensated by the temperature difference between its own time and offset,
        /// so a row at offset itself gets a difference of zero. UsedList then takes only the
        /// compensated rows that are in the used time and valid.
        /// </summary>
        public void UpdateUsedList(DateTime offset)
        {
            //Just for saving of ident data and to be able to recalc later (offset is used as first
            // time, this gives d=0)
            RawMappedCompList.Clear();
            double TempOffset = CAge.GetTestingTemp(offset);
            RawMappedList.ForEach(
                delegate(DoubleValueRow row)
                {
                    RawMappedCompList.Add(
                        new DoubleValueRow(row, TempFactorList, CAge.GetTestingTemp(row.RealTime) - TempOffset));
                });
            // create list of doubles with item value that are used in comparison and within allowed limits.
            // Shall be used for compliance calc
            UsedList.Clear();
            foreach (DoubleValueRow row in RawMappedCompList)
            {
                if (row.UsedTime && row.ResultValid)
                    UsedList.Add(row);
            }
        }

        /// <summary>
        /// Needs a non-empty list. TempFactorList is trimmed or padded with 0.0 to the first row's
        /// RawValues count. For example, 3 factors against 2 values drops the last factor, and 4
        /// values adds one 0.0 factor, so new columns start uncompensated.
        /// </summary>
        public override void SetNewRawList(List<DoubleValueRow> nrl)
        {

            while (TempFactorList.Count() > nrl[0].RawValues.Count())
            {
                TempFactorList.RemoveAt(TempFactorList.Count() - 1);
            }
            while (TempFactorList.Count() < nrl[0].RawValues.Count())
            {
                TempFactorList.Add(0.0);
            }
            base.SetNewRawList(nrl);
        }

        public void ImportDataChanged()
        {
            CAge.ImportDataChanged();
        }

        /// <summary>
        /// At least two used uncompensated rows are required.
        /// </summary>
        public virtual bool CanAdapt(List<string> errorlist)
        {
            bool ok = true;

            if (UsedUncompList.Count <= 1)
            {
                errorlist.Add(CAge.Name + ":" + Name + ": " + Xlator.XI("560ba5a6-48d8-4250-b664-9e9267da9d2e","För få värden för obelastad position"));
                ok = false;
            }
            return ok;
        }
    }
}
