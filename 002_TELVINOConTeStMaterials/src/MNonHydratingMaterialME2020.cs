/*
 * Describes a non-hydrating material through density, heat capacity, heat conductivity and
 * starting RF, plus two moisture blocks, sorption and transport, each made of a base curvature
 * array and a METimeBasedMatrix. The four scalar properties have setters that throw
 * ChangingWriteProtectedException when the inherited CanChange is false, while the arrays and
 * matrices are plain auto-properties with no such check. Both public constructors write the fields
 * directly with the same defaults, and the copy constructor and GetClone go through SetTo.
 * HasSameParameters compares all eight values, and the report methods write density, heat capacity
 * and conductivity rows, pairing them with an edited material's values when it is of the same
 * type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;
namespace TELVINO.ConTeSt.Materials
{
    /// <summary>
    /// För modeller som inte ska hydratera, med värme- och fuktegenskaper
    /// </summary>
    [CanonicalTarget("573413B5-FB0B-4677-A67E-EA95952E8865", Scope.CommunicationExchange)]	/* UNIQUEID: 1AE959DB-FCED-4F63-AACA-660ABF3FCC91 */
	public class MNonHydratingMaterialME2020 : MAbsNonHydratingMaterialME
    {
        #region Basregelverk
        /// <summary>
        /// Densitet
        /// </summary>
        private double theDensity;
        /// <summary>
        /// Densitet hanterad med ChangingWriteProtectedException
        /// </summary>
        public double Density
        {
            get { return theDensity; }
            set
            {
                // The write happens only while CanChange is true; otherwise the field keeps its
                // old value and the exception is thrown. HeatCapacitivity, HeatConductivity and
                // StartRF below use the same guard.
                if (CanChange)
                    theDensity = value;
                else
                    throw new ChangingWriteProtectedException();
            }
        }

        /// <summary>
        /// Värmekapacitivitet
        /// </summary>
        private double heatCapacitivity;
        /// <summary>
        /// Värmekapacitivitet hanterad med ChangingWriteProtectedException
        /// </summary>
        public double HeatCapacitivity
        {
            get { return heatCapacitivity; }
            set
            {
                if (CanChange)
                    heatCapacitivity = value;
                else
                    throw new ChangingWriteProtectedException();
            }
        }

        /// <summary>
        /// Värmeledningsförmåga
        /// </summary>
        private double heatConductivity;
        /// <summary>
        /// Värmeledningsförmåga hanterad med ChangingWriteProtectedException
        /// </summary>
        public double HeatConductivity
        {
            get { return heatConductivity; }
            set
            {
                if (CanChange)
                    heatConductivity = value;
                else
                    throw new ChangingWriteProtectedException();
            }
        }

        /// <summary>
        /// Start-RF
        /// </summary>
        private double startRF;
        /// <summary>
        /// Start-RF hanterad med ChangingWriteProtectedException
        /// </summary>
        public double StartRF
        {
            get { return startRF; }
            set
            {
                if (CanChange)
                    startRF = value;
                else
                    throw new ChangingWriteProtectedException();
            }
        }

        #endregion

        #region Fuktintag
        /// <summary>
        /// Baskurvatur
        /// </summary>
        public double[] CurvatureBaseSorption { get; set; }
        /// <summary>
        /// Fuktintagsdata i cubic spline-format
        /// </summary>
        public METimeBasedMatrix SorptionData {get;set;}
        #endregion

        #region Fukttransport

        /// <summary>
        /// Baskurvatur
        /// </summary>
        public double[] CurvatureBaseTransport { get; set; }

        /// <summary>
        /// Fukttransportdata i cubic spline-format
        /// </summary>
        public METimeBasedMatrix TransportData { get; set; }



        #endregion

        /// <summary>
        /// Konstruktor för read
        /// </summary>
        /// <param name="ct">ct</param>
		protected MNonHydratingMaterialME2020(CanonicalTargetAttribute ct) : base(ct) { }

        /// <summary>
        /// Standardkonstruktor
        /// </summary>
        public MNonHydratingMaterialME2020() :
            base("", "")
        {
            // Fields are assigned directly rather than through the properties, so CanChange is not
            // consulted here. The defaults are density 1000, heat capacity 1000, conductivity 3
            // and start RF 97, and both curvature arrays are {0, 10, 100}.
            theDensity = 1000;
            heatCapacitivity = 1000;
            heatConductivity = 3;
            startRF = 97;
            CurvatureBaseSorption = new double[]{ 0, 10, 100 };
            // Sorption starts as a 2×2 matrix with 1e-15 on the diagonal, time 0 and factor 1;
            // transport two lines down has the same layout with 1e-28.
            SorptionData = new METimeBasedMatrix(0, new double[,]{{1e-15, 0.0 }, {0.0, 1e-15}},1);
            CurvatureBaseTransport = new double[]{ 0, 10, 100 };
            TransportData = new METimeBasedMatrix(0, new double[,] { { 1e-28, 0.0 }, { 0.0, 1e-28 } }, 1);
        }

        /// <summary>
        /// Full konstruktor
        /// </summary>
        /// <param name="name"></param>
        /// <param name="descr"></param>
        public MNonHydratingMaterialME2020(string name, string descr) :
            base(name, descr)
        {
            // Repeats the parameterless constructor's defaults value for value, so changing only
            // one of the two bodies makes the constructors disagree.
            theDensity = 1000;
            heatCapacitivity = 1000;
            heatConductivity = 3;
            startRF = 97;
            CurvatureBaseSorption = new double[] { 0, 10, 100 };
            SorptionData = new METimeBasedMatrix(0, new double[,] { { 1e-15, 0.0 }, { 0.0, 1e-15 } }, 1);
            CurvatureBaseTransport = new double[] { 0, 10, 100 };
            TransportData = new METimeBasedMatrix(0, new double[,] { { 1e-28, 0.0 }, { 0.0, 1e-28 } }, 1);
        }

        /// <summary>
        /// Kopieringskonstruktor
        /// </summary>
        /// <param name="m"></param>
        public MNonHydratingMaterialME2020(MNonHydratingMaterialME2020 m) :
            base("", "")
        {
            // Starts with an empty name and description and lets SetTo overwrite the state with
            // m's values.
            SetTo(m);
        }

        /// <summary>
        /// Innehållssättning för kopieringskonstruktorn
        /// </summary>
        /// <param name="m"></param>
        public void SetTo(MNonHydratingMaterialME2020 m)
        {
            // The inherited state is copied before the own values. The four scalars go through the
            // guarded setters, so SetTo throws ChangingWriteProtectedException if CanChange is
            // false on this instance.
            base.SetTo(m);
            this.Density = m.Density;
            this.HeatCapacitivity = m.HeatCapacitivity;
            this.HeatConductivity = m.HeatConductivity;
            this.StartRF = m.StartRF;
            // The curvature arrays are cloned, so the two materials never share them, but the
            // METimeBasedMatrix copy constructor assigns the Matrix reference, so the double[,]
            // behind SorptionData and TransportData stays shared between source and copy.
            CurvatureBaseSorption = (double[])m.CurvatureBaseSorption.Clone();
            SorptionData = new METimeBasedMatrix(m.SorptionData);
            CurvatureBaseTransport = (double[])m.CurvatureBaseTransport.Clone();
            TransportData = new METimeBasedMatrix(m.TransportData);
        }

        /// <summary>
        /// Parameterjämförelse för easyedit
        /// </summary>
        /// <param name="obj">obj</param>
        /// <returns>Ja eller nej</returns>
        public override bool HasSameParameters(MAbsMaterial obj)
        {
            // Null and objects of other types give false; a type derived from this class passes
            // the is test.
            if (obj is MNonHydratingMaterialME2020)
            {
                MNonHydratingMaterialME2020 m = (MNonHydratingMaterialME2020)obj;
                // Returns false at the first difference. The scalars use exact floating-point
                // comparison, so 3.0 and 2.9999999 count as different. The arrays are compared
                // element by element with SequenceEqual, and the matrices with
                // METimeBasedMatrix.Equals, which checks time, factor, both dimensions and every
                // cell.
                if (Density != m.Density)
                    return false;
                if (HeatCapacitivity != m.HeatCapacitivity)
                    return false;
                if (HeatConductivity != m.HeatConductivity)
                    return false;
                if (StartRF != m.StartRF)
                    return false;
                if (!CurvatureBaseSorption.SequenceEqual(m.CurvatureBaseSorption))
                    return false;
                if (!SorptionData.Equals(m.SorptionData))
                    return false;
                if (!CurvatureBaseTransport.SequenceEqual(m.CurvatureBaseTransport))
                    return false;
                if (!TransportData.Equals(m.TransportData))
                    return false;
                return true;
            }
            else
                return false;
        }

		public override int GetHashCode()
		{
			// Only the base hash and the three heat values go in; StartRF and the moisture data do
			// not. With the defaults, density and heat capacity are both 1000, so their hashes
			// cancel in the XOR and the result equals the base hash XOR the hash of 3.0.
			return base.GetHashCode() ^ theDensity.GetHashCode() ^ heatCapacitivity.GetHashCode() ^ heatConductivity.GetHashCode();
		}


        /// <summary>
        /// Samma som den statiska för instansen
        /// </summary>
        /// <returns>return</returns>
        public override MAbsMaterial GetClone()
        {
            return new MNonHydratingMaterialME2020(this);
        }
        /// <summary>
        /// Writes rows for density, heat capacity and conductivity at indent curtab; start RF and
        /// the moisture data are not reported.
        /// </summary>
        protected override void PrepareRepDescrOpen(List<MIReportTextRow> listrows, int curtab)
        {
            RepOut(VariableHandler.Density, theDensity, listrows, curtab);
            RepOut(VariableHandler.HeatCap, heatCapacitivity, listrows, curtab);
            RepOut(VariableHandler.HeatCond, heatConductivity, listrows, curtab);
        }
        protected override void PrepareRepDescrOpen(List<MIReportTextRow> listrows, int curtab, MAbsMaterial edited)
        {
            // If edited is of another type, the own values are written alone, and if Equals
            // reports a difference, a translated "ändrad till:" paragraph follows with edited's
            // own description one tab deeper.
            if (!(edited is MNonHydratingMaterialME2020))
            {
                PrepareRepDescrOpen(listrows, curtab);
                if (!Equals(edited))
                {
                    listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.X("ändrad till:"), curtab));
                    edited.GetRepDescr(listrows, curtab+1, false, false);
                }
                return;
            }
            // For the same type, each row is written through the RepOut overload that takes both
            // the own value and the edited value.
            MNonHydratingMaterialME2020 m = (MNonHydratingMaterialME2020)edited;
            RepOut(VariableHandler.Density, theDensity, m.theDensity , listrows, curtab);
            RepOut(VariableHandler.HeatCap, heatCapacitivity, m.heatCapacitivity, listrows, curtab);
            RepOut(VariableHandler.HeatCond, heatConductivity, m.heatConductivity, listrows, curtab);
        }
    }
}
