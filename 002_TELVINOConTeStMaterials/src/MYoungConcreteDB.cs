/*
 * Holds a set of young-concrete material records, each wrapped in a SecCapsule, and can fill it in
 * two ways: DefInit adds eight hard-coded MYoungConcrete2013 presets, and ReadMEFromFiles adds
 * seven MYoungConcreteME2020 records parsed from text files. ReadMEFromFile builds one ME2020
 * object by reading counts and values strictly in sequence. ReadMEFromFiles then sets the binder,
 * strength, consistence and signing data that the file does not carry. The three GetDefObject
 * methods return the first non-historical record that passes a heat, moisture or stress filter,
 * drawn from whatever has been added. Neither fill method clears Objects, so calling either one
 * again appends duplicates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Misc.Security;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.Materials
{
    /// <summary>
    /// A database of MAbsYoungConcrete entries; the CanonicalTarget attribute gives the class a
    /// fixed identifier under Scope.BO.
    /// </summary>
    [CanonicalTarget("2AA22C39-F098-4A0D-B456-23B25B557DFB", Scope.BO)]
    public class MYoungConcreteDB : MAbsDatabase<MAbsYoungConcrete>
    {
        /// <summary>
        /// Forwards the attribute to the base constructor and sets nothing of its own.
        /// </summary>
        protected MYoungConcreteDB(CanonicalTargetAttribute ct) : base(ct)
        {
        }

        /// <summary>
        /// Tags the database as MDBTypeEnum.YoungConcrete; records are added only when DefInit,
        /// ReadMEFromFiles or other code calls Objects.Add.
        /// </summary>
        public MYoungConcreteDB()
            : base(MDBTypeEnum.YoungConcrete)
        {
        }

        public MYoungConcreteDB(MYoungConcreteDB db)
            : base(db)
        {
        }

        /// <summary>
        /// Goes through the copy constructor, so the base class copy constructor decides how deeply
        /// the records are copied.
        /// </summary>
        public override object Clone()
        {
            return new MYoungConcreteDB(this);
        }

        /// <summary>
        /// Returns the first capsule, in Objects enumeration order, whose record supports neither
        /// humidity nor mechanics and is not historical. It returns null when nothing matches,
        /// including when Objects is empty.
        /// </summary>
        public SecCapsule<MAbsYoungConcrete> GetDefObjectHeat()
        {
            return Objects.FirstOrDefault(x => !x.Obj.SupportHum && !x.Obj.SupportMech && !x.Obj.IsHistorical);
        }

        /// <summary>
        /// Uses the same first-match rule as GetDefObjectHeat but requires SupportHum and does not
        /// check SupportMech, so a record that supports both can come back from here and from
        /// GetDefObjectStress.
        /// </summary>
        public SecCapsule<MAbsYoungConcrete> GetDefObjectMoist()
        {
            return Objects.FirstOrDefault(x => x.Obj.SupportHum && !x.Obj.IsHistorical);
        }

        /// <summary>
        /// Requires SupportMech and ignores SupportHum; returns null if no non-historical record
        /// supports mechanics.
        /// </summary>
        public SecCapsule<MAbsYoungConcrete> GetDefObjectStress()
        {
            return Objects.FirstOrDefault(x => x.Obj.SupportMech && !x.Obj.IsHistorical);
        }

        /// <summary>
        /// Appends eight MYoungConcrete2013 presets in a fixed order: two with FileName Anläggning,
        /// then six with Bascement. Each block assigns the same set of properties, so a new preset
        /// is safest added by copying a whole block. Any property left out keeps whatever the
        /// MYoungConcrete2013 constructor gave it.
        /// </summary>
        public void DefInit()
        {
            MYoungConcrete2013 yc = new MYoungConcrete2013("ANL C=340 kg/m3", "", true);
            yc.FileName = "Anläggning";
            // Binder and strength class are looked up by name through MCementClassCol and
            // MStrengthClassCol at the moment DefInit runs.
            yc.Binder = new MBinderClass(MCementClassCol.Get("CEM I"), false);
            yc.StrengthClass = MStrengthClassCol.Get("C 35/45");
            yc.Density = 2350;
            yc.HeatCapacitivity = 1000;
            // Clearing first drops any points the constructor placed in HeatConductivity, so the
            // curve holds exactly the four points added next: 2.1 at 0 and 12, and 1.7 at 24 and
            // 1e4. All eight presets use this same curve.
            yc.HeatConductivity.Data.Clear();
            yc.HeatConductivity.AddChange(0, 2.1);
            yc.HeatConductivity.AddChange(12, 2.1);
            yc.HeatConductivity.AddChange(24, 1.7);
            yc.HeatConductivity.AddChange(1e4, 1.7);
            yc.te0 = 0.0;
            // The chained assignment gives the _ini, _set and _fin variants one shared value;
            // ThetaRef and Kappa3 below work the same way, and every preset uses 1.0, 3150 and
            // 0.275.
            yc.BetaD_ini = yc.BetaD_set = yc.BetaD_fin = 1.0;
            yc.ThetaRef_ini = yc.ThetaRef_set = yc.ThetaRef_fin = 3150;
            yc.Kappa3_ini = yc.Kappa3_set = yc.Kappa3_fin = 27.5e-2;
            yc.Vct = 0.55;
            // Written as a product, so the stored value is 442000; the other presets follow the
            // same pattern, e.g. 303 * 1000 stores 303000.
            yc.Wc = 442 * 1000;
            yc.CemCont = 340;
            yc.t1 = 19.03;
            yc.Kappa1 = 0.62;
            yc.teIni = 3;
            yc.teFin = 5;
            yc.n_set = 3;
            yc.FSet = 0.5;
            yc.Fcc28d = 49.4;
            yc.S = 0.35;
            yc.nCC28d = 0.5;
            yc.TempD = 20;
            yc.KappaTemp = 1;
            yc.TimeD = 24;
            yc.KappaTime = 1;
            // Both ANL presets keep DMaxDrop28 at 0 and set TempD, KappaTemp, TimeD and KappaTime
            // to 20, 1, 24 and 1. The BAS presets instead use a nonzero DMaxDrop28 and their own
            // values for these four.
            yc.DMaxDrop28 = 0;
            // A new capsule wraps yc before the variable is reassigned for the next preset, so
            // each capsule keeps its own object.
            Objects.Add(new SecCapsule<MAbsYoungConcrete>(yc));
            yc = new MYoungConcrete2013("ANL C=455 kg/m3", "", true);
            yc.FileName = "Anläggning";
            yc.Binder = new MBinderClass(MCementClassCol.Get("CEM I"), false);
            yc.StrengthClass = MStrengthClassCol.Get("C 50/60");
            yc.Density = 2350;
            yc.HeatCapacitivity = 1000;
            yc.HeatConductivity.Data.Clear();
            yc.HeatConductivity.AddChange(0, 2.1);
            yc.HeatConductivity.AddChange(12, 2.1);
            yc.HeatConductivity.AddChange(24, 1.7);
            yc.HeatConductivity.AddChange(1e4, 1.7);
            yc.te0 = 0.0;
            yc.BetaD_ini = yc.BetaD_set = yc.BetaD_fin = 1.0;
            yc.ThetaRef_ini = yc.ThetaRef_set = yc.ThetaRef_fin = 3150.0;
            yc.Kappa3_ini = yc.Kappa3_set = yc.Kappa3_fin = 27.5e-2;
            yc.Vct = 0.38;
            yc.Wc = 303 * 1000;
            yc.CemCont = 455;
            yc.t1 = 7.44;
            yc.Kappa1 = 1.83;
            yc.teIni = 3;
            yc.teFin = 5;
            yc.n_set = 3;
            yc.FSet = 0.5;
            yc.Fcc28d = 83.8;
            yc.S = 0.237;
            yc.nCC28d = 0.5;
            yc.TempD = 20;
            yc.KappaTemp = 1;
            yc.TimeD = 24;
            yc.KappaTime = 1;
            yc.DMaxDrop28 = 0;
            Objects.Add(new SecCapsule<MAbsYoungConcrete>(yc));
            yc = new MYoungConcrete2013("BAS 1 - konsistensklass S4", "", true);
            yc.FileName = "Bascement";
            yc.Binder = new MBinderClass(MCementClassCol.Get("CEM II/A-V"), false);
            yc.StrengthClass = MStrengthClassCol.Get("C 45/55");
            yc.Density = 2350;
            yc.HeatCapacitivity = 1000;
            yc.HeatConductivity.Data.Clear();
            yc.HeatConductivity.AddChange(0, 2.1);
            yc.HeatConductivity.AddChange(12, 2.1);
            yc.HeatConductivity.AddChange(24, 1.7);
            yc.HeatConductivity.AddChange(1e4, 1.7);
            yc.te0 = 0.0;
            yc.BetaD_ini = yc.BetaD_set = yc.BetaD_fin = 1.0;
            yc.ThetaRef_ini = yc.ThetaRef_set = yc.ThetaRef_fin = 3150.0;
            yc.Kappa3_ini = yc.Kappa3_set = yc.Kappa3_fin = 27.5e-2;
            yc.Vct = 0.38;
            yc.Wc = 247 * 1000;
            // In the BAS blocks t1 and Kappa1 are set before CemCont, and DMaxDrop28 comes before
            // the Temp and Time values, but each block still assigns the same properties as the
            // ANL blocks.
            yc.t1 = 5.87;
            yc.Kappa1 = 2.9;
            yc.CemCont = 470;
            yc.teIni = 3;
            yc.teFin = 6;
            yc.n_set = 3;
            yc.FSet = 0.5;
            yc.Fcc28d = 73;
            yc.S = 0.14;
            yc.nCC28d = 0.5;
            yc.DMaxDrop28 = 0.33;
            yc.TempD = 39;
            yc.KappaTemp = 4;
            yc.TimeD = 27;
            yc.KappaTime = 4;
            Objects.Add(new SecCapsule<MAbsYoungConcrete>(yc));
            yc = new MYoungConcrete2013("BAS 2 - konsistensklass S4", "", true);
            yc.FileName = "Bascement";
            yc.Binder = new MBinderClass(MCementClassCol.Get("CEM II/A-V"), false);
            yc.StrengthClass = MStrengthClassCol.Get("C 32/40");
            yc.Density = 2350;
            yc.HeatCapacitivity = 1000;
            yc.HeatConductivity.Data.Clear();
            yc.HeatConductivity.AddChange(0, 2.1);
            yc.HeatConductivity.AddChange(12, 2.1);
            yc.HeatConductivity.AddChange(24, 1.7);
            yc.HeatConductivity.AddChange(1e4, 1.7);
            yc.te0 = 0.0;
            yc.BetaD_ini = yc.BetaD_set = yc.BetaD_fin = 1.0;
            yc.ThetaRef_ini = yc.ThetaRef_set = yc.ThetaRef_fin = 3150.0;
            yc.Kappa3_ini = yc.Kappa3_set = yc.Kappa3_fin = 27.5e-2;
            yc.Vct = 0.55;
            yc.Wc = 304 * 1000;
            yc.t1 = 7.12;
            yc.Kappa1 = 2.18;
            yc.CemCont = 360;
            yc.teIni = 3.5;
            yc.teFin = 6.5;
            yc.n_set = 3;
            yc.FSet = 0.5;
            yc.Fcc28d = 51.7;
            yc.S = 0.2;
            yc.nCC28d = 0.5;
            yc.DMaxDrop28 = 0.32;
            yc.TempD = 34;
            yc.KappaTemp = 6;
            yc.TimeD = 30;
            yc.KappaTime = 4;
            Objects.Add(new SecCapsule<MAbsYoungConcrete>(yc));
            yc = new MYoungConcrete2013("BAS 3 - konsistensklass S4", "", true);
            yc.FileName = "Bascement";
            yc.Binder = new MBinderClass(MCementClassCol.Get("CEM II/A-V"), false);
            yc.StrengthClass = MStrengthClassCol.Get("C 25/30");
            yc.Density = 2350;
            yc.HeatCapacitivity = 1000;
            yc.HeatConductivity.Data.Clear();
            yc.HeatConductivity.AddChange(0, 2.1);
            yc.HeatConductivity.AddChange(12, 2.1);
            yc.HeatConductivity.AddChange(24, 1.7);
            yc.HeatConductivity.AddChange(1e4, 1.7);
            yc.te0 = 0.0;
            yc.BetaD_ini = yc.BetaD_set = yc.BetaD_fin = 1.0;
            yc.ThetaRef_ini = yc.ThetaRef_set = yc.ThetaRef_fin = 3150.0;
            yc.Kappa3_ini = yc.Kappa3_set = yc.Kappa3_fin = 27.5e-2;
            yc.Vct = 0.7;
            yc.Wc = 332 * 1000;
            yc.t1 = 6.94;
            yc.Kappa1 = 2.02;
            yc.CemCont = 285;
            yc.teIni = 5;
            yc.teFin = 8;
            yc.n_set = 3;
            yc.FSet = 0.5;
            yc.Fcc28d = 33.4;
            yc.S = 0.2;
            yc.nCC28d = 0.5;
            yc.DMaxDrop28 = 0.27;
            yc.TempD = 35;
            yc.KappaTemp = 5;
            yc.TimeD = 33;
            yc.KappaTime = 4;
            Objects.Add(new SecCapsule<MAbsYoungConcrete>(yc));
            yc = new MYoungConcrete2013("BAS 4 - konsistensklass SF2", "", true);
            yc.FileName = "Bascement";
            yc.Binder = new MBinderClass(MCementClassCol.Get("CEM II/A-V"), false);
            yc.StrengthClass = MStrengthClassCol.Get("C 45/55");
            yc.Density = 2350;
            yc.HeatCapacitivity = 1000;
            yc.HeatConductivity.Data.Clear();
            yc.HeatConductivity.AddChange(0, 2.1);
            yc.HeatConductivity.AddChange(12, 2.1);
            yc.HeatConductivity.AddChange(24, 1.7);
            yc.HeatConductivity.AddChange(1e4, 1.7);
            yc.te0 = 0.0;
            yc.BetaD_ini = yc.BetaD_set = yc.BetaD_fin = 1.0;
            yc.ThetaRef_ini = yc.ThetaRef_set = yc.ThetaRef_fin = 3150.0;
            yc.Kappa3_ini = yc.Kappa3_set = yc.Kappa3_fin = 27.5e-2;
            yc.Vct = 0.38;
            yc.Wc = 252 * 1000;
            yc.t1 = 6.84;
            yc.Kappa1 = 4.08;
            yc.CemCont = 480;
            yc.teIni = 3.5;
            yc.teFin = 6.5;
            yc.n_set = 3;
            yc.FSet = 0.5;
            yc.Fcc28d = 66.6;
            yc.S = 0.157;
            yc.nCC28d = 0.5;
            yc.DMaxDrop28 = 0.3;
            yc.TempD = 40;
            yc.KappaTemp = 6;
            yc.TimeD = 28;
            yc.KappaTime = 4;
            Objects.Add(new SecCapsule<MAbsYoungConcrete>(yc));
            yc = new MYoungConcrete2013("BAS 5 - konsistensklass SF2", "", true);
            yc.FileName = "Bascement";
            yc.Binder = new MBinderClass(MCementClassCol.Get("CEM II/A-V"), false);
            yc.StrengthClass = MStrengthClassCol.Get("C 32/40");
            yc.Density = 2350;
            yc.HeatCapacitivity = 1000;
            yc.HeatConductivity.Data.Clear();
            yc.HeatConductivity.AddChange(0, 2.1);
            yc.HeatConductivity.AddChange(12, 2.1);
            yc.HeatConductivity.AddChange(24, 1.7);
            yc.HeatConductivity.AddChange(1e4, 1.7);
            yc.te0 = 0.0;
            yc.BetaD_ini = yc.BetaD_set = yc.BetaD_fin = 1.0;
            yc.ThetaRef_ini = yc.ThetaRef_set = yc.ThetaRef_fin = 3150.0;
            yc.Kappa3_ini = yc.Kappa3_set = yc.Kappa3_fin = 27.5e-2;
            yc.Vct = 0.55;
            yc.Wc = 282 * 1000;
            yc.t1 = 6.86;
            yc.Kappa1 = 2.76;
            yc.CemCont = 370;
            yc.teIni = 4;
            yc.teFin = 7;
            yc.n_set = 3;
            yc.FSet = 0.5;
            yc.Fcc28d = 45.6;
            yc.S = 0.169;
            yc.nCC28d = 0.5;
            yc.DMaxDrop28 = 0.28;
            yc.TempD = 34;
            yc.KappaTemp = 5;
            yc.TimeD = 32;
            yc.KappaTime = 4;
            Objects.Add(new SecCapsule<MAbsYoungConcrete>(yc));
            yc = new MYoungConcrete2013("BAS 6 - konsistensklass SF2", "", true);
            yc.FileName = "Bascement";
            yc.Binder = new MBinderClass(MCementClassCol.Get("CEM II/A-V"), false);
            yc.StrengthClass = MStrengthClassCol.Get("C 28/35");
            yc.Density = 2350;
            yc.HeatCapacitivity = 1000;
            yc.HeatConductivity.Data.Clear();
            yc.HeatConductivity.AddChange(0, 2.1);
            yc.HeatConductivity.AddChange(12, 2.1);
            yc.HeatConductivity.AddChange(24, 1.7);
            yc.HeatConductivity.AddChange(1e4, 1.7);
            yc.te0 = 0.0;
            yc.BetaD_ini = yc.BetaD_set = yc.BetaD_fin = 1.0;
            yc.ThetaRef_ini = yc.ThetaRef_set = yc.ThetaRef_fin = 3150.0;
            yc.Kappa3_ini = yc.Kappa3_set = yc.Kappa3_fin = 27.5e-2;
            yc.Vct = 0.7;
            yc.Wc = 309 * 1000;
            yc.t1 = 6.47;
            yc.Kappa1 = 2.59;
            yc.CemCont = 320;
            yc.teIni = 5;
            yc.teFin = 7.5;
            yc.n_set = 3;
            yc.FSet = 0.5;
            yc.Fcc28d = 40.4;
            yc.S = 0.18;
            yc.nCC28d = 0.5;
            yc.DMaxDrop28 = 0.3;
            yc.TempD = 34;
            yc.KappaTemp = 8;
            yc.TimeD = 27;
            yc.KappaTime = 4;
            Objects.Add(new SecCapsule<MAbsYoungConcrete>(yc));
            // Set only after all eight presets are in Objects; ReadMEFromFiles does not touch this
            // flag.
            UseStructuredView = true;
        }

        /// <summary>
        /// Reads one ME2020 record by pulling values from ParseStringInput in a fixed sequence, so
        /// the file must list them in exactly this order. Any exception raised while reading the
        /// file or parsing its values is caught, and the method returns null instead of a partial
        /// object.
        /// </summary>
        public MYoungConcreteME2020 ReadMEFromFile(string filename, string name,
            string descr)
        {
            try
            {
                ParseStringInput ps = new ParseStringInput(File.ReadAllText(filename));
                // The first block is a count n followed by n pairs, T then E, which become the
                // first LinearFuncOfDouble; for example, n = 2 consumes one integer and four
                // doubles.
                int n = ps.GetInt();
                double[] data_in_T = new double[n];
                double[] data_in_E = new double[n];
                for (int i = 0; i < n; i++)
                {
                    data_in_T[i] = ps.GetDouble(false);
                    data_in_E[i] = ps.GetDouble(false);
                }

                // Four scalars come next in fixed order, then exactly 23 coefficients; the 23 is
                // fixed in code and not read from the file.
                double _n = ps.GetDouble(false);
                double _wb = ps.GetDouble(false);
                double _fo = ps.GetDouble(false);
                double _te0 = ps.GetDouble(false);
                double[] aa = new double[23];
                for (int i = 0; i < 23; i++)
                    aa[i] = ps.GetDouble(false);

                // n is reused here as the length of theta1, and it also sizes the matrix blocks
                // that follow, at (n - 1) by (n - 1).
                n = ps.GetInt();
                double[] theta1 = new double[n];
                for (int i = 0; i < n; i++)
                    theta1[i] = ps.GetDouble(false);

                // sz1 blocks follow, each holding a delay, a duration and a row-by-row (n - 1) by
                // (n - 1) matrix; with n = 4 each block reads 2 + 9 = 11 values. If n is 0 and sz1
                // is positive, the array size is negative, the allocation throws, and the method
                // returns null.
                int sz1 = ps.GetInt();
                List<METimeBasedMatrix> theta2 = new List<METimeBasedMatrix>();
                for (int k = 0; k < sz1; k++)
                {
                    double delay = ps.GetDouble(false);
                    double dur = ps.GetDouble(false);
                    double[,] cij = new double[n - 1, n - 1];

                    for (int i = 0; i < n - 1; i++)
                        for (int j = 0; j < n - 1; j++)
                            cij[i, j] = ps.GetDouble(false);

                    // Only delay is scaled, by 24 * 3600, so a delay of 1.5 is stored as 129600;
                    // dur is passed on as read.
                    theta2.Add(new METimeBasedMatrix(delay * 24 * 3600, cij, dur));
                }

                // Uses the same layout as theta1 and theta2: n now counts the e0 values and sizes
                // the ee matrices, independent of the theta1 length.
                n = ps.GetInt();
                double[] e0 = new double[n];
                for (int i = 0; i < n; i++)
                    e0[i] = ps.GetDouble(false);

                sz1 = ps.GetInt();
                List<METimeBasedMatrix> ee = new List<METimeBasedMatrix>();
                for (int k = 0; k < sz1; k++)
                {
                    double delay = ps.GetDouble(false);
                    double dur = ps.GetDouble(false);
                    double[,] cij = new double[n - 1, n - 1];

                    for (int i = 0; i < n - 1; i++)
                        for (int j = 0; j < n - 1; j++)
                            cij[i, j] = ps.GetDouble(false);

                    ee.Add(new METimeBasedMatrix(delay * 24 * 3600, cij, dur));
                }

                // The last block is n pairs for the second LinearFuncOfDouble; anything after it
                // in the file is not read.
                n = ps.GetInt();
                double[] data_uz_T = new double[n];
                double[] data_uz_th = new double[n];
                for (int i = 0; i < n; i++)
                {
                    data_uz_T[i] = ps.GetDouble(false);
                    data_uz_th[i] = ps.GetDouble(false);
                }

                MYoungConcreteME2020 yc = new MYoungConcreteME2020(name, descr,
                    new LinearFuncOfDouble(data_in_T, data_in_E, true), _n, _wb, _fo, _te0, aa,
                    theta1, theta2, e0, ee, new LinearFuncOfDouble(data_uz_T, data_uz_th, true));

                return yc;
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Appends seven ME2020 records read from fixed file names under path, then sets the
        /// properties that the files do not supply. Each file must exist and parse, because
        /// ReadMEFromFile returns null otherwise and yc is used right after each call. All seven
        /// share the same Name and FileName and differ only in Fcc28d and StrengthClass, which rise
        /// from 45 to 70.
        /// </summary>
        public void ReadMEFromFiles(string path)
        {
            MYoungConcreteME2020 yc = ReadMEFromFile(Path.Combine(path, "ycme055n.txt"), "Selvavia Bascement (fukt)", "");
            yc.Binder = new MBinderClass(MCementClassCol.Get("CEM II/A-V"), false);
            yc.Fcc28d = 45;
            yc.StrengthClass = MStrengthClassCol.Get("C 35/45");
            yc.ConClass = MConsistenceClassCol.Get("S4");
            yc.Dmax = 16;
            // Vct is not assigned in this method, so ExpClass is derived from whatever Vct the
            // newly built ME2020 object holds.
            yc.ExpClass = new MExpClassComb(yc.Vct);
            yc.FileName = "Selvavia Bascement (fukt)";
            // Every record gets RecipeTypeWannaBe General, Dmax 16 and consistence class S4.
            yc.RecipeTypeWannaBe = MAbsYoungConcrete.MConcreteRecipeTypeEnum.General;
            // Every record is marked signed with the same fixed signer and date; the date text is
            // parsed by VariableHandler.ParseDateTimeYYYYMMDD.
            yc.SetSigned("JDO", VariableHandler.ParseDateTimeYYYYMMDD("2021-06-07"), true);
            Objects.Add(new SecCapsule<MAbsYoungConcrete>(yc));
            // Reassigning yc leaves the previous object alone, since that object is already held
            // in its own capsule.
            yc = ReadMEFromFile(Path.Combine(path, "ycme050n.txt"), "Selvavia Bascement (fukt)", "");
            yc.Binder = new MBinderClass(MCementClassCol.Get("CEM II/A-V"), false);
            yc.Fcc28d = 50;
            yc.StrengthClass = MStrengthClassCol.Get("C 40/50");
            yc.ConClass = MConsistenceClassCol.Get("S4");
            yc.Dmax = 16;
            yc.ExpClass = new MExpClassComb(yc.Vct);
            yc.FileName = "Selvavia Bascement (fukt)";
            yc.RecipeTypeWannaBe = MAbsYoungConcrete.MConcreteRecipeTypeEnum.General;
            yc.SetSigned("JDO", VariableHandler.ParseDateTimeYYYYMMDD("2021-06-07"), true);
            Objects.Add(new SecCapsule<MAbsYoungConcrete>(yc));
            yc = ReadMEFromFile(Path.Combine(path, "ycme045n.txt"), "Selvavia Bascement (fukt)", "");
            yc.Binder = new MBinderClass(MCementClassCol.Get("CEM II/A-V"), false);
            yc.Fcc28d = 55;
            yc.StrengthClass = MStrengthClassCol.Get("C 45/55");
            yc.ConClass = MConsistenceClassCol.Get("S4");
            yc.Dmax = 16;
            yc.ExpClass = new MExpClassComb(yc.Vct);
            yc.FileName = "Selvavia Bascement (fukt)";
            yc.RecipeTypeWannaBe = MAbsYoungConcrete.MConcreteRecipeTypeEnum.General;
            yc.SetSigned("JDO", VariableHandler.ParseDateTimeYYYYMMDD("2021-06-07"), true);
            Objects.Add(new SecCapsule<MAbsYoungConcrete>(yc));
            yc = ReadMEFromFile(Path.Combine(path, "ycme040n.txt"), "Selvavia Bascement (fukt)", "");
            yc.Binder = new MBinderClass(MCementClassCol.Get("CEM II/A-V"), false);
            yc.Fcc28d = 60;
            yc.StrengthClass = MStrengthClassCol.Get("C 50/60");
            yc.ConClass = MConsistenceClassCol.Get("S4");
            yc.Dmax = 16;
            yc.ExpClass = new MExpClassComb(yc.Vct);
            yc.FileName = "Selvavia Bascement (fukt)";
            yc.RecipeTypeWannaBe = MAbsYoungConcrete.MConcreteRecipeTypeEnum.General;
            yc.SetSigned("JDO", VariableHandler.ParseDateTimeYYYYMMDD("2021-06-07"), true);
            Objects.Add(new SecCapsule<MAbsYoungConcrete>(yc));
            yc = ReadMEFromFile(Path.Combine(path, "ycme038n.txt"), "Selvavia Bascement (fukt)", "");
            yc.Binder = new MBinderClass(MCementClassCol.Get("CEM II/A-V"), false);
            yc.Fcc28d = 65;
            yc.StrengthClass = MStrengthClassCol.Get("C 54/65");
            yc.ConClass = MConsistenceClassCol.Get("S4");
            yc.Dmax = 16;
            yc.ExpClass = new MExpClassComb(yc.Vct);
            yc.FileName = "Selvavia Bascement (fukt)";
            yc.RecipeTypeWannaBe = MAbsYoungConcrete.MConcreteRecipeTypeEnum.General;
            yc.SetSigned("JDO", VariableHandler.ParseDateTimeYYYYMMDD("2021-06-07"), true);
            Objects.Add(new SecCapsule<MAbsYoungConcrete>(yc));
            yc = ReadMEFromFile(Path.Combine(path, "ycme035n.txt"), "Selvavia Bascement (fukt)", "");
            yc.Binder = new MBinderClass(MCementClassCol.Get("CEM II/A-V"), false);
            yc.Fcc28d = 67;
            yc.StrengthClass = MStrengthClassCol.Get("C 55/67");
            yc.ConClass = MConsistenceClassCol.Get("S4");
            yc.Dmax = 16;
            yc.ExpClass = new MExpClassComb(yc.Vct);
            yc.FileName = "Selvavia Bascement (fukt)";
            yc.RecipeTypeWannaBe = MAbsYoungConcrete.MConcreteRecipeTypeEnum.General;
            yc.SetSigned("JDO", VariableHandler.ParseDateTimeYYYYMMDD("2021-06-07"), true);
            Objects.Add(new SecCapsule<MAbsYoungConcrete>(yc));
            // The last record gets Fcc28d 70 with strength class C 58/70.
            yc = ReadMEFromFile(Path.Combine(path, "ycme032n.txt"), "Selvavia Bascement (fukt)", "");
            yc.Binder = new MBinderClass(MCementClassCol.Get("CEM II/A-V"), false);
            yc.Fcc28d = 70;
            yc.StrengthClass = MStrengthClassCol.Get("C 58/70");
            yc.ConClass = MConsistenceClassCol.Get("S4");
            yc.Dmax = 16;
            yc.ExpClass = new MExpClassComb(yc.Vct);
            yc.FileName = "Selvavia Bascement (fukt)";
            yc.RecipeTypeWannaBe = MAbsYoungConcrete.MConcreteRecipeTypeEnum.General;
            yc.SetSigned("JDO", VariableHandler.ParseDateTimeYYYYMMDD("2021-06-07"), true);
            Objects.Add(new SecCapsule<MAbsYoungConcrete>(yc));
        }
    }
}
