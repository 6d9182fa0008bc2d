/*
 * Holds one set of relaxation data: a temperature value, a list of retardation times, a matching
 * list of relax values and a multiplying factor. A parent object decides whether the data may be
 * edited. All four setters ask the parent's CanChange and throw ChangingWriteProtectedException
 * when it is false. The copy constructor and SetTo clone the arrays, so copies made through them
 * get their own arrays. Equals compares the values exactly, and the two PrepareRepDescrOpen
 * overloads turn the data into report rows through the owning material's RepOut; the second
 * overload also shows an edited copy next to this one.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.Materials
{
    [CanonicalTargetAttribute(
        "73424C1F-B874-4A8F-AAD8-5EC59EFF6586",
        Scope.CSharp)]
    public class MRelaxData
    {
        /// <summary>
        /// Parent whose CanChange flag gates every property setter; it stays null after the
        /// protected constructor.
        /// </summary>
        private IChangable myParent;
        private double thetaTemp;
        /// <summary>
        /// Retardation times, paired by index with theRelax; Equals and both report methods walk
        /// the two arrays position by position.
        /// </summary>
        private double[] theRetardationTimes;
        /// <summary>
        /// Relax values, reported under the Emodulus variable's name and unit and formatted with
        /// its Format.
        /// </summary>
        private double[] theRelax;
        /// <summary>
        /// Reported as the AdjRelaxFactor variable; the constructor taking a parent starts it at
        /// 1.0.
        /// </summary>
        private double relaxMulFactor;
        #region Getters and setters

        public double ThetaTemp
        {
            get
            {
                return thetaTemp;
            }
            set
            {
                // The value is written only while the parent allows change; otherwise the old
                // value stays and ChangingWriteProtectedException is thrown. The other three
                // setters use the same check.
                if (myParent.CanChange)
                    thetaTemp = value;
                else
                    throw new ChangingWriteProtectedException();
            }
        }

        public double[] RetardationTimes
        {
            get
            {
                return theRetardationTimes;
            }
            set
            {
                if (myParent.CanChange)
                    theRetardationTimes = value;
                else
                    throw new ChangingWriteProtectedException();
            }
        }

        public double[] Relax
        {
            get
            {
                return theRelax;
            }
            set
            {
                if (myParent.CanChange)
                    theRelax = value;
                else
                    throw new ChangingWriteProtectedException();
            }
        }

        public double RelaxMulFactor
        {
            get
            {
                return relaxMulFactor;
            }
            set
            {
                if (myParent.CanChange)
                    relaxMulFactor = value;
                else
                    throw new ChangingWriteProtectedException();
            }
        }

        /// <summary>
        /// For a one-dimensional array GetLength(0) equals Length, so this is the number of
        /// retardation times, which is 8 for the default data.
        /// </summary>
        public int RetardationTimesCount
        {
            get
            {
                return theRetardationTimes.GetLength(0);
            }
        }
        #endregion

        /// <summary>
        /// Leaves every field at its default: no parent, zero numbers and null arrays.
        /// </summary>
        protected MRelaxData(CanonicalTargetAttribute ct)
        {
        }

        /// <summary>
        /// Builds the default data set: thetaTemp 5400, eight retardation times, eight relax values
        /// and a factor of 1.0.
        /// </summary>
        public MRelaxData(IChangable parent)
        {
            myParent = parent;
            thetaTemp = 5400;
            // The first seven times grow tenfold at each step, from 0.005 up to 5000, and 1E30 is
            // the last entry.
            theRetardationTimes = new double[]
            {
                0.005,
                0.05,
                0.5,
                5,
                50,
                500,
                5000,
                1E30
            };
            theRelax = new double[]
            {
                0.8336,
                1.4372,
                2.687,
                4.4042,
                6.2967,
                5.8848,
                3.2813,
                10.9315
            };
            relaxMulFactor = 1.0;
        }

        /// <summary>
        /// Copy constructor that attaches the copy to the given parent instead of the source's
        /// parent.
        /// </summary>
        public MRelaxData(MRelaxData r, IChangable parent)
        {
            myParent = parent;
            // This goes through the ThetaTemp setter, so the parent must already be assigned on
            // the line above and must allow change, or the constructor throws
            // ChangingWriteProtectedException. The other fields are assigned directly.
            ThetaTemp = r.ThetaTemp;
            // Clone gives the copy its own arrays, so changing an element of the copy leaves r
            // untouched.
            theRetardationTimes = (double[])r.theRetardationTimes.Clone();
            theRelax = (double[])r.theRelax.Clone();
            relaxMulFactor = r.relaxMulFactor;
        }

        /// <summary>
        /// Overwrites this instance with r's values and also takes over r's parent, so afterwards
        /// both instances share one parent.
        /// </summary>
        public void SetTo(MRelaxData r)
        {
            myParent = r.myParent;
            // This runs after the parent swap, so the CanChange check uses r's parent rather than
            // the previous one.
            ThetaTemp = r.ThetaTemp;
            theRetardationTimes = (double[])r.theRetardationTimes.Clone();
            theRelax = (double[])r.theRelax.Clone();
            relaxMulFactor = r.relaxMulFactor;
        }

        /// <summary>
        /// Equal only to another MRelaxData with the same temperature, factor and array contents.
        /// Values are compared exactly with !=, so values that differ only by rounding, or that are
        /// NaN, count as unequal. The parent is not compared.
        /// </summary>
        public override bool Equals(object obj)
        {
#pragma warning disable IDE0038 // Använd mönster för matchning
            if (obj is MRelaxData)
#pragma warning restore IDE0038 // Använd mönster för matchning
            {
                MRelaxData r = (MRelaxData)obj;
                if (thetaTemp != r.thetaTemp)
                    return false;
                if (relaxMulFactor != r.relaxMulFactor)
                    return false;
                // A length mismatch in the retardation times ends the check before any element is
                // read.
                if (theRetardationTimes.Length != r.theRetardationTimes.Length)
                    return false;
                for (int i = 0; i < theRetardationTimes.Length; i++)
                {
                    if (theRetardationTimes[i] != r.theRetardationTimes[i])
                        return false;
                }
                // Relax values are compared by index in the same way.
                for (int i = 0; i < theRelax.Length; i++)
                {
                    if (theRelax[i] != r.theRelax[i])
                        return false;
                }
                return true;
            }
            else
                return false;
        }

        public override int GetHashCode()
        {
            // Combines only the temperature and the number of retardation times; instances that
            // are Equal share both, so they get the same hash.
            return thetaTemp.GetHashCode() ^ RetardationTimes.Length.GetHashCode();
        }

        /// <summary>
        /// Appends report rows in this order: the temperature via parent.RepOut, a line with the
        /// number of Maxwell elements, a heading and a comma-separated line of retardation times,
        /// the same pair for relax values under the Emodulus name, and finally the factor. Each
        /// value line sits one tab deeper than its heading.
        /// </summary>
        public void PrepareRepDescrOpen
            (List<MIReportTextRow> listrows,
            int curtab,
            MAbsMaterial parent)
        {
            parent.RepOut(
                VariableHandler.ThetaTemp,
                thetaTemp,
                listrows,
                curtab);
            listrows.Add(MIReportTextRow.GetTextParagraph(
                Xlator.X("Antal Maxwell-element:") +
                RetardationTimes.Length.ToString(),
                curtab));
            listrows.Add(MIReportTextRow.GetTextParagraph(
                VariableHandler.RetardationTime.NameAndUnit +
                ":",
                curtab));
            // Puts ", " before every value except the first, so three times 0.5, 5 and 50 come out
            // as their three formatted texts joined like "a, b, c".
            StringBuilder s = new StringBuilder();
            for (int i = 0; i < theRetardationTimes.Length; i++)
            {
                if (i > 0)
                    s.Append(", ");
                s.Append(
                    VariableHandler.RetardationTime.Format(
                    theRetardationTimes[i]));
            }
            listrows.Add(MIReportTextRow.GetTextParagraph(
                s.ToString(),
                curtab + 1));
            listrows.Add(MIReportTextRow.GetTextParagraph(
                VariableHandler.Emodulus.NameAndUnit +
                ":",
                curtab));
            s = new StringBuilder();
            for (int i = 0; i < theRelax.Length; i++)
            {
                if (i > 0)
                    s.Append(", ");
                s.Append(
                    VariableHandler.Emodulus.Format(theRelax[i]));
            }
            listrows.Add(MIReportTextRow.GetTextParagraph(
                s.ToString(),
                curtab + 1));
            parent.RepOut<double>(
                VariableHandler.AdjRelaxFactor,
                relaxMulFactor,
                listrows,
                curtab);
        }

        /// <summary>
        /// Uses the same layout as the overload above but compares against edited. Temperature and
        /// factor go through the two-value RepOut. When the arrays differ, a second block with
        /// edited's count, times and relax values follows this instance's lists.
        /// </summary>
        public void PrepareRepDescrOpen
            (List<MIReportTextRow> listrows,
            int curtab,
            MRelaxData edited,
            MAbsMaterial parent)
        {
            parent.RepOut(
                VariableHandler.ThetaTemp,
                thetaTemp,
                edited.thetaTemp,
                listrows,
                curtab);
            listrows.Add(MIReportTextRow.GetTextParagraph(
                Xlator.X("Antal Maxwell-element:") +
                RetardationTimes.Length.ToString(),
                curtab));
            listrows.Add(MIReportTextRow.GetTextParagraph(
                VariableHandler.RetardationTime.NameAndUnit +
                ":",
                curtab));
            StringBuilder s = new StringBuilder();
            for (int i = 0; i < theRetardationTimes.Length; i++)
            {
                if (i > 0)
                    s.Append(", ");
                s.Append(
                    VariableHandler.RetardationTime.Format(
                        theRetardationTimes[i]));
            }
            listrows.Add(MIReportTextRow.GetTextParagraph(
                s.ToString(),
                curtab + 1));
            listrows.Add(MIReportTextRow.GetTextParagraph(
                VariableHandler.Emodulus.NameAndUnit +
                ":",
                curtab));
            s = new StringBuilder();
            for (int i = 0; i < theRelax.Length; i++)
            {
                if (i > 0)
                    s.Append(", ");
                s.Append(VariableHandler.Emodulus.Format(theRelax[i]));
            }
            listrows.Add(MIReportTextRow.GetTextParagraph(
                s.ToString(),
                curtab + 1));
            // s2 stays true only while the lengths match and every compared element is equal; the
            // loops keep running after a difference is found.
            bool
                s2 = true;
            if (theRetardationTimes.Length !=
                edited.theRetardationTimes.Length)
                s2 = false;
            else
            {
                for (int i = 0; i < theRetardationTimes.Length; i++)
                {
                    if (theRetardationTimes[i] != edited.theRetardationTimes[i])
                        s2 = false;
                }
                for (int i = 0; i < theRelax.Length; i++)
                {
                    if (theRelax[i] != edited.theRelax[i])
                        s2 = false;
                }
            }
            // The edited block is written only when a difference was found, so an unchanged array
            // set appears only once.
            if (!s2)
            {
                listrows.Add(MIReportTextRow.GetTextParagraph(
                    Xlator.X("ändrad till antal Maxwell-element:") +
                        edited.RetardationTimes.Length.ToString(),
                    curtab));
                listrows.Add(MIReportTextRow.GetTextParagraph(
                    VariableHandler.RetardationTime.NameAndUnit +
                    ":",
                    curtab));
                s = new StringBuilder();
                for (int i = 0; i < edited.theRetardationTimes.Length; i++)
                {
                    if (i > 0)
                        s.Append(", ");
                    s.Append(
                        VariableHandler.RetardationTime.Format(
                            edited.theRetardationTimes[i]));
                }
                listrows.Add(MIReportTextRow.GetTextParagraph(
                    s.ToString(),
                    curtab + 1));
                listrows.Add(MIReportTextRow.GetTextParagraph(
                    VariableHandler.Emodulus.NameAndUnit +
                    ":",
                    curtab));
                s = new StringBuilder();
                for (int i = 0; i < edited.theRelax.Length; i++)
                {
                    if (i > 0)
                        s.Append(", ");
                    s.Append(VariableHandler.Emodulus.Format(edited.theRelax[i]));
                }
                listrows.Add(MIReportTextRow.GetTextParagraph(
                    s.ToString(),
                    curtab + 1));
            }
            // The factor row comes last in both overloads, after any edited block.
            parent.RepOut(
                VariableHandler.AdjRelaxFactor,
                relaxMulFactor,
                edited.relaxMulFactor,
                listrows,
                curtab);
        }
    }
}
