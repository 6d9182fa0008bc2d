/*
 * Holds a table of relaxation values indexed by age and by retardation time, together with a
 * temperature parameter and a multiplier, and writes it all into report rows. Every setter asks
 * the owning IChangable and throws ChangingWriteProtectedException when CanChange is false; the
 * getters never ask. Reads go through GetRelax, which applies relaxMulFactor to the stored value,
 * while Equals and the edit comparison in the report method look at stored values. The copy
 * constructor and SetTo clone all three arrays, so a copy does not share array storage with its
 * source.
 */
using System.Collections.Generic;
using System.Text;

using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Misc.Security;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.MiscNoSer;


namespace TELVINO.ConTeSt.Materials
{
    [CanonicalTargetAttribute("74ACDD83-E02F-4423-8F5C-398BFE29755E")]
    public class MRelaxDataYC
    {
        /// <summary>
        /// Owner whose CanChange flag gates every setter; GetRelax and the getters do not consult
        /// it.
        /// </summary>
        IChangable myParent;

        /// <summary>
        /// Assigns no field, so myParent and all three arrays start out null.
        /// </summary>
        protected MRelaxDataYC(CanonicalTargetAttribute ct) {}
        
        double thetaTemp;
        public double ThetaTemp { get { return thetaTemp; } set { if (myParent.CanChange) thetaTemp = value; else throw new ChangingWriteProtectedException(); } }
        double[] theAge;
        /// <summary>
        /// The setter keeps the caller's array itself rather than a copy, so later writes to that
        /// array show through here.
        /// </summary>
        public double[] Age { get { return theAge; } set { if (myParent.CanChange) theAge = value; else throw new ChangingWriteProtectedException(); } }
        double[] theRetardationTimes;
        public double[] RetardationTimes { get { return theRetardationTimes; } set { if (myParent.CanChange) theRetardationTimes = value; else throw new ChangingWriteProtectedException(); } }
        /// <summary>
        /// Rows follow the order of theAge and columns the order of theRetardationTimes. The
        /// default table is 10 by 8 to match its 10 ages and 8 retardation times.
        /// </summary>
        double[,] theRelax;
        public double[,] Relax { get { return theRelax; } set { if (myParent.CanChange) theRelax = value; else throw new ChangingWriteProtectedException(); } }
        /// <summary>
        /// Scale that GetRelax applies to every stored entry; it is never folded into theRelax and
        /// is reported on its own.
        /// </summary>
        double relaxMulFactor;
        public double RelaxMulFactor
        {
            get { return relaxMulFactor; }
            set
            {
                if (myParent.CanChange) relaxMulFactor = value; else throw new ChangingWriteProtectedException();
            }
        }

        /// <summary>
        /// Antalet åldrar i RelaxData
        /// </summary>
        public int AgesCount { get { return theAge.GetLength(0); } }

        /// <summary>
        /// Antalet fördröjningstider i RelaxData
        /// </summary>
        public int RetardationTimesCount { get { return theRetardationTimes.GetLength(0); } }

        public double GetAge(int age)
        {
            // Index is zero-based; a value outside theAge throws IndexOutOfRangeException.
            return theAge[age];
        }

        /// <summary>
        /// Utläsning av funktionen med index till ålder samt förnsening.
        /// </summary>
        public double GetRelax(int age, int unit)
        {
            // Example with the default data: GetRelax(1, 2) is 1.0 * 5.446 = 5.446. Setting
            // RelaxMulFactor to 2 doubles every returned value without touching theRelax.
            return relaxMulFactor * theRelax[age, unit];
        }

        /// <summary>
        /// Fills in the built-in data set and binds it to the parent. Fields are written directly,
        /// so this works even when the parent cannot change.
        /// </summary>
        public MRelaxDataYC(IChangable parent)
        {
            myParent = parent;
            thetaTemp = 5400.0;

            // The lengths of these two arrays fix the shape the relax table below must have.
            theAge = new double[] { 0.124, 0.275, 0.39212, 1.24, 3.9212, 12.4, 39.212, 124.0, 392.12, 1240.0 };
            theRetardationTimes = new double[] { 0.005, 0.05, 0.5, 5.0, 50.0, 500.0, 5000.0, 1e30 };
            theRelax = new double[,] 
            { 
                {1e-2,1e-2,1e-2,1e-2,1e-2,1e-2,1e-2,1e-2 }, 
                { 3.2934, 3.3014, 5.446, 2.5182, 1.0709, 1.2478, 0.4526, 0.1402 },
                { 5.7456, 6.0601, 7.3123, 4.3376, 3.033, 2.5005, 1.0965, 0.0629 }, 
                { 4.07, 5.3629, 6.9227, 5.9868, 5.1844, 3.5737, 1.7359, 0.4412 }, 
                { 2.8073, 4.2128, 6.1214, 6.6575, 6.0656, 4.0107, 1.9979, 1.9307 }, 
                { 1.9743, 3.1542, 5.1243, 6.4867, 6.286, 4.1986, 2.0982, 5.3441 }, 
                { 1.4478, 2.406, 4.1593, 5.9667, 6.4437, 4.4507, 2.2324, 8.0723 }, 
                { 1.1298, 1.9201, 3.4427, 5.3325, 6.5026, 4.8347, 2.4428, 9.8742 }, 
                { 0.9428, 1.618, 2.9765, 4.7851, 6.445, 5.3431, 2.7788, 10.7654 }, 
                { 0.8336, 1.4372, 2.687, 4.4042, 6.2967, 5.8848, 3.2813, 10.9315 } 
            };
            // A factor of 1.0 makes GetRelax return the table values unchanged.
            relaxMulFactor = 1.0;
        }

        /// <summary>
        /// Copies r under a new parent. Cloning arrays of doubles makes them independent of r.
        /// ThetaTemp goes through its setter, so the new parent's CanChange is checked for that
        /// field.
        /// </summary>
        public MRelaxDataYC(MRelaxDataYC r, IChangable parent)
        {
            myParent = parent;
            ThetaTemp = r.ThetaTemp;
            theAge = (double[])r.theAge.Clone();
            theRetardationTimes = (double[])r.theRetardationTimes.Clone();
            theRelax = (double[,])r.theRelax.Clone();
            relaxMulFactor = r.relaxMulFactor;
        }

        /// <summary>
        /// Overwrites this instance with r's values and adopts r's parent as well. Since myParent
        /// is replaced first, the ThetaTemp setter checks r's parent.
        /// </summary>
        public void SetTo(MRelaxDataYC r)
        {
            myParent = r.myParent;
            ThetaTemp = r.ThetaTemp;
            theAge = (double[])r.theAge.Clone();
            theRetardationTimes = (double[])r.theRetardationTimes.Clone();
            theRelax = (double[,])r.theRelax.Clone();
            relaxMulFactor = r.relaxMulFactor;
        }

        /// <summary>
        /// Compares thetaTemp, the multiplier and both axis arrays element by element, and compares
        /// the table only after both axis lengths match. Any other type, including null, gives
        /// false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is MRelaxDataYC)
            {
                MRelaxDataYC r = (MRelaxDataYC)obj;

                if (thetaTemp != r.thetaTemp)
                    return false;

                if (relaxMulFactor != r.relaxMulFactor)
                    return false;

                if (theAge.Length != r.theAge.Length)
                    return false;

                for (int i = 0; i < theAge.Length; i++)
                    if (theAge[i] != r.theAge[i])
                        return false;

                if (theRetardationTimes.Length != r.theRetardationTimes.Length)
                    return false;

                for (int i = 0; i < theRetardationTimes.Length; i++)
                    if (theRetardationTimes[i] != r.theRetardationTimes[i])
                        return false;

                // Table bounds come from this instance; with the default shape that is 10 rows by
                // 8 columns.
                for (int j = 0; j < theRelax.GetLength(0); j++)
                    for (int i = 0; i < theRelax.GetLength(1); i++)
                        if (theRelax[j, i] != r.theRelax[j, i])
                            return false;

                return true;
            }
            else
                return false;
        }

        public override int GetHashCode()
        {
            // Uses only thetaTemp and the two axis lengths, all of which Equals requires to match,
            // so equal instances hash alike. Default data gives 5400.0.GetHashCode() ^ 10 ^ 8.
            return thetaTemp.GetHashCode() ^ AgesCount.GetHashCode() ^ RetardationTimesCount.GetHashCode();
        }

        /// <summary>
        /// Writes the temperature through parent.RepOut, then the age count and list, the
        /// retardation-time count and list, one row per age of scaled values, and finally the
        /// multiplier. Headings go at curtab and value lists at curtab + 1.
        /// </summary>
        public void PrepareRepDescrOpen(List<MIReportTextRow> listrows, int curtab, MAbsMaterial parent)
        {
            parent.RepOut(VariableHandler.ThetaTemp, thetaTemp, listrows, curtab);
            listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.X("Antal åldrar:") + Age.Length.ToString(), curtab));
            listrows.Add(MIReportTextRow.GetTextParagraph(VariableHandler.Age.NameAndUnit + ":", curtab));
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < Age.Length; i++)
            {
                if (i > 0)
                    sb.Append(", ");
                sb.Append(VariableHandler.Age.Format(Age[i]));
            }
            listrows.Add(MIReportTextRow.GetTextParagraph(sb.ToString(), curtab+1));

            listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.X("Antal Maxwell-element:") + RetardationTimes.Length.ToString(), curtab));
            listrows.Add(MIReportTextRow.GetTextParagraph(VariableHandler.RetardationTime.NameAndUnit + ":", curtab));
            sb = new StringBuilder();
            for (int i = 0; i < theRetardationTimes.Length; i++)
            {
                if (i > 0)
                    sb.Append(", ");
                sb.Append(VariableHandler.RetardationTime.Format(theRetardationTimes[i]));
            }
            listrows.Add(MIReportTextRow.GetTextParagraph(sb.ToString(), curtab+1));

            listrows.Add(MIReportTextRow.GetTextParagraph(VariableHandler.Emodulus.NameAndUnit + ":", curtab));
            for (int i = 0; i < AgesCount; i++)
            {
                sb = new StringBuilder();
                for (int j = 0; j < RetardationTimesCount; j++)
                {
                    if (j > 0)
                        sb.Append(", ");
                    // GetRelax applies relaxMulFactor, so the report shows scaled values rather
                    // than stored ones.
                    sb.Append(VariableHandler.Emodulus.Format(GetRelax(i, j)));
                }
                listrows.Add(MIReportTextRow.GetTextParagraph(sb.ToString(), curtab+1));
            }

            parent.RepOut(VariableHandler.AdjRelaxFactor, relaxMulFactor, listrows, curtab);
        }

        /// <summary>
        /// Reports this instance the same way as the other overload, then appends edited's data
        /// when its axes or table differ. Temperature and multiplier go to RepOut paired with
        /// edited's values instead.
        /// </summary>
        public void PrepareRepDescrOpen(List<MIReportTextRow> listrows, int curtab, MRelaxDataYC edited, MAbsMaterial parent)
        {
            parent.RepOut(VariableHandler.ThetaTemp, thetaTemp, edited.thetaTemp, listrows, curtab);
            listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.X("Antal åldrar:") + Age.Length.ToString(), curtab));
            listrows.Add(MIReportTextRow.GetTextParagraph(VariableHandler.Age.NameAndUnit + ":", curtab));
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < Age.Length; i++)
            {
                if (i > 0)
                    sb.Append(", ");
                sb.Append(VariableHandler.Age.Format(Age[i]));
            }
            listrows.Add(MIReportTextRow.GetTextParagraph(sb.ToString(), curtab+1));

            listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.X("Antal Maxwell-element:") + RetardationTimes.Length.ToString(), curtab));
            listrows.Add(MIReportTextRow.GetTextParagraph(VariableHandler.RetardationTime.NameAndUnit + ":", curtab));
            sb = new StringBuilder();
            for (int i = 0; i < theRetardationTimes.Length; i++)
            {
                if (i > 0)
                    sb.Append(", ");
                sb.Append(VariableHandler.RetardationTime.Format(theRetardationTimes[i]));
            }
            listrows.Add(MIReportTextRow.GetTextParagraph(sb.ToString(), curtab+1));

            listrows.Add(MIReportTextRow.GetTextParagraph(VariableHandler.Emodulus.NameAndUnit + ":", curtab));
            for (int i = 0; i < AgesCount; i++)
            {
                sb = new StringBuilder();
                for (int j = 0; j < RetardationTimesCount; j++)
                {
                    if (j > 0)
                        sb.Append(", ");
                    sb.Append(VariableHandler.Emodulus.Format(GetRelax(i, j)));
                }
                listrows.Add(MIReportTextRow.GetTextParagraph(sb.ToString(), curtab+1));
            }

            // The check uses stored table values, so a change to the multiplier alone leaves bSame
            // true and shows up only through the final RepOut call.
            bool bSame = true;
            // Differing lengths skip the element checks, which also keeps those loops inside
            // edited's arrays.
            if (theRetardationTimes.Length != edited.theRetardationTimes.Length || theAge.Length != edited.theAge.Length)
                bSame = false;
            if (bSame)
            {
                for (int i = 0; i < theAge.Length; i++)
                    if (theAge[i] != edited.theAge[i])
                        bSame = false;
                for (int i = 0; i < theRetardationTimes.Length; i++)
                    if (theRetardationTimes[i] != edited.theRetardationTimes[i])
                        bSame = false;
                for (int i = 0; i < AgesCount; i++)
                    for (int j = 0; j < RetardationTimesCount; j++)
                        if (theRelax[i, j] != edited.theRelax[i, j])
                            bSame = false;
            }
            // The whole edited set is listed, not just the changed entries: one altered table
            // value reprints all ages, all retardation times and every row.
            if (!bSame)
            {
                listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.X("ändrad till antal åldrar:") + edited.Age.Length.ToString(), curtab));
                listrows.Add(MIReportTextRow.GetTextParagraph(VariableHandler.Age.NameAndUnit + ":", curtab));
                sb = new StringBuilder();
                for (int i = 0; i < edited.Age.Length; i++)
                {
                    if (i > 0)
                        sb.Append(", ");
                    sb.Append(VariableHandler.Age.Format(edited.Age[i]));
                }
                listrows.Add(MIReportTextRow.GetTextParagraph(sb.ToString(), curtab+1));

                listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.X("antal Maxwell-element:") + edited.RetardationTimes.Length.ToString(), curtab));
                listrows.Add(MIReportTextRow.GetTextParagraph(VariableHandler.RetardationTime.NameAndUnit + ":", curtab));
                sb = new StringBuilder();
                for (int i = 0; i < edited.theRetardationTimes.Length; i++)
                {
                    if (i > 0)
                        sb.Append(", ");
                    sb.Append(VariableHandler.RetardationTime.Format(edited.theRetardationTimes[i]));
                }
                listrows.Add(MIReportTextRow.GetTextParagraph(sb.ToString(), curtab+1));

                listrows.Add(MIReportTextRow.GetTextParagraph(VariableHandler.Emodulus.NameAndUnit + ":", curtab));
                for (int i = 0; i < edited.AgesCount; i++)
                {
                    sb = new StringBuilder();
                    for (int j = 0; j < edited.RetardationTimesCount; j++)
                    {
                        if (j > 0)
                            sb.Append(", ");
                        // Scaled by edited's own multiplier.
                        sb.Append(VariableHandler.Emodulus.Format(edited.GetRelax(i, j)));
                    }
                    listrows.Add(MIReportTextRow.GetTextParagraph(sb.ToString(), curtab+1));
                }
            }

            parent.RepOut(VariableHandler.AdjRelaxFactor, relaxMulFactor, edited.relaxMulFactor, listrows, curtab);
        }
    }
}
