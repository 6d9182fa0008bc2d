/*
 * Holds a relaxation spectrum: one relaxation time per unit in Tau, the ages in Ages, and the
 * moduli in Emu[unit, age]. EEff interpolates the moduli at an age and weights each unit by its
 * decay over a time step, returning the effective stiffness. GetRelaxCurve samples the relaxation
 * sum for one age column over log-spaced times. Four scratch arrays sized by Tau are shared by
 * EEff and GetRelaxValue, and every call overwrites them. These arrays are not serialized and are
 * rebuilt after deserialization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
    [CanonicalTarget("8F3B964A-6559-49F4-BD21-E0D82ACF04E4", Scope.Public)]
    public class RelaxData: IPostRealize
    {
        public int NumberOfAges
        {
            get
            {
                return Ages.Length;
            }
        }
        public double[] Ages { get; private set; }
        public int NumberOfMu
        {
            get
            {
                return Tau.Length;
            }
        }
        public double[] Tau { get; private set; }
        public double[,] Emu { get; private set; }

        [CanonicalExclude]
        private double[] Dx;
        [CanonicalExclude]
        private double[] Ex;
        [CanonicalExclude]
        private double[] Fkapp;
        [CanonicalExclude]
        private double[] Flam;

        /// <summary>
        /// Rebuilds the non-serialized scratch arrays. It reads Tau.Length, so Tau must already be
        /// filled when this runs.
        /// </summary>
        public void PostRealizeAction()
        {
            Dx = new double[NumberOfMu];
            Ex = new double[NumberOfMu];
            Fkapp = new double[NumberOfMu];
            Flam = new double[NumberOfMu];
        }

        /// <summary>
        /// Used for canonical deserialization. All arrays stay null until they are filled and
        /// PostRealizeAction runs.
        /// </summary>
        protected RelaxData(CanonicalTargetAttribute ct)
        {
        }

        public RelaxData(double[] ages, double[] tau, double[,] emu)
        {
            // The caller's arrays are kept by reference, not copied, so later changes to them show
            // up here. Emu's first index is the unit and its second index is the age.
            Ages = ages;
            Tau = tau;
            Emu = emu;

            Dx = new double[NumberOfMu];
            Ex = new double[NumberOfMu];
            Fkapp = new double[NumberOfMu];
            Flam = new double[NumberOfMu];
        }

        public RelaxData(RelaxData r)
        {
            // Cloning gives the copy independent data, since the elements are plain doubles.
            Ages = (double[])r.Ages.Clone();
            Tau = (double[])r.Tau.Clone();
            Emu = (double[,])r.Emu.Clone();

            Dx = new double[NumberOfMu];
            Ex = new double[NumberOfMu];
            Fkapp = new double[NumberOfMu];
            Flam = new double[NumberOfMu];
        }

        /// <summary>
        /// Interpolates linearly in log10(age) between the two surrounding age columns. Outside the
        /// table it holds the first or last column. For example, with Ages[i]=1, Ages[i+1]=100 and
        /// age=10, both weights are 0.5. Ages must be non-empty, ascending and positive for the
        /// logarithms.
        /// </summary>
        private double[] E(double age)
        {
            double[] v = new double[NumberOfMu];

            if (age < Ages[0])
            {
                for (int i = 0; i < NumberOfMu; i++)
                {
                    v[i] = Emu[i, 0];
                }
                return v;
            }

            for (int i = 0; i < NumberOfAges - 1; i++)
            {
                if ((Ages[i] <= age) && (age <= Ages[i + 1]))
                {
                    for (int j = 0; j < NumberOfMu; j++)
                    {
                         v[j] = Emu[j, i + 1] * Math.Log10(age / Ages[i])
                             / Math.Log10(Ages[i + 1] / Ages[i])
                             + Emu[j, i] * Math.Log10(Ages[i + 1] / age)
                             / Math.Log10(Ages[i + 1] / Ages[i]);
                    }  
                    return v;
                }
            }

            for (int j = 0; j < NumberOfMu; j++)
            {
                v[j] = Emu[j, NumberOfAges - 1];
            }
            return v;
        }

        /// <summary>
        /// eemu and exptau are filled in place and must hold at least NumberOfMu elements. For each
        /// unit it computes x=dt/tau, exptau=e^-x and eemu=E*(1-e^-x)/x, then returns the sum of
        /// eemu. With dt=tau, x=1 gives exptau≈0.368 and a weight of ≈0.632.
        /// </summary>
        public double EEff(double age, double dt, ref double[] eemu, ref double[] exptau)
        {
            double[] e;
            double eeff;

            for (int i = 0; i < NumberOfMu; i++)
            {
                Dx[i] = dt / Tau[i];
            }

            for (int i = 0; i < NumberOfMu; i++)
            {
                Ex[i] = Math.Exp(-Dx[i]);
                Fkapp[i] = 1.0 - Ex[i];
            }

            for (int i = 0; i < NumberOfMu; i++)
            {
                Flam[i] =  Fkapp[i] / Dx[i];
            }

            for (int i = 0; i < NumberOfMu; i++)
            {
                // When x is below 1e-20, (1-e^-x)/x loses precision and becomes 0/0 at dt=0, so a
                // series replaces it. At x=0 the weight is 1, the decayed part is 0 and exptau is
                // 1.
                if (Dx[i] < 1.0e-20)
                {
                    Flam[i] = 1.0 - Dx[i] / 2.0 + Dx[i] * Dx[i] / 6.0 - Dx[i] * Dx[i] * Dx[i] / 24.0 + Dx[i] * Dx[i] * Dx[i] * Dx[i] / 120.0;
                    Fkapp[i] = Dx[i] * Flam[i];
                    Ex[i] = 1.0 - Fkapp[i];
                }
            }

            for (int i = 0; i < NumberOfMu; i++)
            {
                exptau[i] = Ex[i];
            }

            // The moduli are interpolated at the given age, and the decay factors above are
            // applied per unit.
            e = E(age);

            for (int i = 0; i < NumberOfMu; i++)
            {
                eemu[i] = e[i] * Flam[i];
            }

            eeff = 0.0;

            for (int i = 0; i < NumberOfMu; i++)
            {
                eeff += eemu[i];
            }

            return eeff;
        }

        /// <summary>
        /// Returns the sum over units of Emu[unit, ai]*e^(-time/tau). ai must be a valid age column
        /// index.
        /// </summary>
        private double GetRelaxValue(double time, int ai)
        {
            double etmu;
            double er;

            for (int i = 0; i < NumberOfMu; i++)
            {
                Dx[i] = time / Tau[i];
            }

            for (int i = 0; i < NumberOfMu; i++)
            {
                Ex[i] = Math.Exp(-Dx[i]);
            }

            for (int i = 0; i < NumberOfMu; i++)
            {
                Fkapp[i] = 1.0 - Ex[i];
            }

            for (int i = 0; i < NumberOfMu; i++)
            {
                Flam[i] = Fkapp[i] / Dx[i];
            }

            for (int i = 0; i < NumberOfMu; i++)
            {
                // This is the same small-x series guard as in EEff. It keeps Ex at or near 1 for
                // tiny times.
                if (Dx[i] < 1.0e-20)
                {
                    Flam[i] = 1.0 - Dx[i] / 2.0 + Dx[i] * Dx[i] / 6.0 - Dx[i] * Dx[i] * Dx[i] / 24.0 + Dx[i] * Dx[i] * Dx[i] * Dx[i] / 120.0;
                    Fkapp[i] = Dx[i] * Flam[i];
                    Ex[i] = 1.0 - Fkapp[i];
                }
            }

            etmu = 0.0;
            for (int i = 0; i < NumberOfMu; i++)
            {
                etmu += Emu[i, ai] * Ex[i];
            }
            er = etmu;

            return er;
        }

        public LinearFuncOfDouble GetRelaxCurve(int ai )
        {

            double trmax = 10000.0;
            double tr0 = 0.001;
            // The ratio 1e7 is spread over 1000 steps, so each step multiplies time by about
            // 1.0163. The loop then gives roughly a thousand samples from 0.001 up to 10000.
            double dt = Math.Exp(Math.Log(trmax / tr0)/1000.0);

            double tr = tr0;

            LinearFuncOfDouble p = new LinearFuncOfDouble(true);

            double y;

            while (tr <= trmax)
            {
                y = GetRelaxValue(tr, ai);
                p.AddChange(tr, y);
                tr *= dt;
            }

            return p;

        }

        /// <summary>
        /// Appends the two counts, the first relaxation time with its unit, and the ages. It then
        /// adds one line per age column listing each unit's modulus. Tau must have at least one
        /// element.
        /// </summary>
        public void GetStrings(List<string> ls)
        {
            VarDefDG vd = new VarDefDG("", "", x => true, "", 5);
            ls.Add(string.Format("Antal åldrar={0}", Ages.Length));
            ls.Add(string.Format("Antal enheter={0}", Tau.Length));
           
            ls.Add(string.Format("RelTime1={0}", VariableHandler.Tau.FormatWithUnit(Tau[0])));

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < Ages.Length; i++)
                sb.Append(vd.Format(Ages[i]) + " ");
            ls.Add(string.Format("Ages ({0}): {1}", VariableHandler.Age.Unit, sb.ToString()));

            ls.Add(string.Format("Relaxation:"));
            for (int itype = 0; itype < NumberOfAges; itype++)
            {
                sb.Clear();
                for (int iedel = 0; iedel < NumberOfMu; iedel++)
                    sb.Append(vd.Format(Emu[iedel,itype]) + " ");
                ls.Add(sb.ToString());
            }
        }

    }
}
