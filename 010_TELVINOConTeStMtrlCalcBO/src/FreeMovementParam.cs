using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.Misc;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
    [Serialization.CanonicalTarget("6E7E861A-2976-480F-9C08-BBD13AD7CDCD")]
    public class FreeMovementParam
    {
        public double TimeS0 { get; private set; }
        public double TimeS1 { get; private set; }
        public double EthaSH { get; private set; }
        public double EpsSU { get; private set; }
        public double AlfaH { get; private set; }
        public double AlfaC { get; private set; }


        protected FreeMovementParam(Serialization.CanonicalTargetAttribute ct)
        {
        }

        public FreeMovementParam(double ts0, double ts1, double ethash, double epssu, double alfah, double alfac)
        {
            TimeS0 = ts0;
            TimeS1 = ts1;
            EthaSH = ethash;
            EpsSU = epssu;
            AlfaH = alfah;
            AlfaC = alfac;
        }

        public FreeMovementParam(FreeMovementParam p)
        {
            TimeS0 = p.TimeS0;
            TimeS1 = p.TimeS1;
            EthaSH = p.EthaSH;
            EpsSU = p.EpsSU;
            AlfaH = p.AlfaH;
            AlfaC = p.AlfaC;
        }

        public void SetTo(FreeMovementParam p)
        {
            TimeS0 = p.TimeS0;
            TimeS1 = p.TimeS1;
            EthaSH = p.EthaSH;
            EpsSU = p.EpsSU;
            AlfaH = p.AlfaH;
            AlfaC = p.AlfaC;
        }

        public override string ToString()
        {
            return String.Format("t_s0={0} t_s1={1} etha_sh={2} eps_su={3} alfa_h={4} alfa_c={5}",
                VariableHandler.TimeSHR1.FormatWithUnit(TimeS0),
                VariableHandler.ThetaSHR.FormatWithUnit(TimeS1),
                VariableHandler.EthaSH.FormatWithUnit(EthaSH),
                VariableHandler.EpsSUu.FormatWithUnit(EpsSU),
                VariableHandler.AlfaHu.FormatWithUnit(AlfaH),
                VariableHandler.AlfaCu.FormatWithUnit(AlfaC));
        }

        public static String FormatShort(double[] x, bool alfasame = false)
        {
            return String.Format("t_s1={0} etha_sh={1} eps_su={2} alfa_h={3} alfa_c={4}",
                VariableHandler.ThetaSHR.FormatWithUnit(x[0]),
                VariableHandler.EthaSH.FormatWithUnit(x[1]),
                VariableHandler.EpsSUu.FormatWithUnit(x[2]),
                VariableHandler.AlfaHu.FormatWithUnit(x[3]),
                VariableHandler.AlfaCu.FormatWithUnit(alfasame ? x[3] : x[4]));
        }

        public void GetStrings(List<string> ls)
        {
            ls.Add(String.Format("AlphaHeat={0}", VariableHandler.AlfaH.FormatWithUnit(AlfaH*1.0e-6)));
            ls.Add(String.Format("AlphaCool={0}", VariableHandler.AlfaC.FormatWithUnit(AlfaC*1.0e-6)));
            ls.Add("KFi=2");
            ls.Add(String.Format("Eps1={0}", VariableHandler.EpsSU.FormatWithUnit(0)));
            ls.Add(String.Format("TimeS1={0}", VariableHandler.TimeSHR1.FormatWithUnit(TimeS0 / 2)));
            ls.Add(String.Format("Eps2={0}", VariableHandler.EpsSU.FormatWithUnit(EpsSU*1.0e-6)));
            ls.Add(String.Format("TimeS2={0}", VariableHandler.TimeSHR1.FormatWithUnit(TimeS0)));
            ls.Add(String.Format("ThetaSH={0}", VariableHandler.ThetaSHR.FormatWithUnit(TimeS1)));
            ls.Add(String.Format("EthaSH={0}", VariableHandler.EthaSH.FormatWithUnit(EthaSH)));
        }

        public double EpsFi(double te)
        {
            return te <= TimeS0 ? 0 : EpsSU * Math.Exp(-Math.Pow(TimeS1 / (te-TimeS0), EthaSH));
        }

        public double DEpsT(double dT, bool heating = true)
        {
            return dT*(heating ? AlfaH : AlfaC);
        }

        /// <summary>
        /// The shrinkage strain due to this set of parameters. Note. Global!
        /// </summary>
        /// <param name="p">The point (time and temp)</param>
        /// <param name="te0">The start time</param>
        public double EpsRel(Point3DofD p, double te0)
        {
            return EpsFi(p.X) - EpsFi(te0) + AlfaH*p.Y2 + AlfaC*p.Y3;
        }

        /// <summary>
        /// h1 for debugging only, Verify with GraphArray
        /// </summary>
        public double DEpsDTimeS1(double te)
        {
            return te <= TimeS0 ? 0 : - EpsSU * Math.Exp(-Math.Pow(TimeS1 / (te - TimeS0), EthaSH)) * EthaSH *Math.Pow(TimeS1 / (te - TimeS0), EthaSH-1) / (te - TimeS0);
        }

        /// <summary>
        /// h2 for debugging only, Verify with GraphArray
        /// </summary>
        public double DEpsDEthaSH(double te)
        {
            return te <= TimeS0 ? 0 : -EpsSU * Math.Exp(-Math.Pow(TimeS1 / (te-TimeS0), EthaSH)) * Math.Pow(TimeS1 / (te-TimeS0), EthaSH) * Math.Log(TimeS1 / (te-TimeS0));
        }

        /// <summary>
        /// h3 for debugging only, Verify with GraphArray
        /// </summary>
        public double DEpsDEpsSU(double te)
        {
            return te <= TimeS0 ? 0 : Math.Exp(-Math.Pow(TimeS1 / (te - TimeS0), EthaSH));
        }

        public double DEpsRelDTimeS1(Point3DofD p, double te0)
        {
            return DEpsDTimeS1(p.X) - DEpsDTimeS1(te0);
        }

        public double DEpsRelDEthaSH(Point3DofD p, double te0)
        {
            return DEpsDEthaSH(p.X) - DEpsDEthaSH(te0);
        }

        public double DEpsRelDEpsSU(Point3DofD p, double te0)
        {
            return DEpsDEpsSU(p.X) - DEpsDEpsSU(te0);
        }

        public double DEpsRelAAlfaH(Point3DofD p, double te0)
        {
            return p.Y2;
        }

        public double DEpsRelDAlfaC(Point3DofD p, double te0)
        {
            return p.Y3;
        }
    }
}

