/*
 * Holds the latest one-dimensional result fields for queries at any coordinate. Node fields
 * (temperature, vapour content, humidity, vapour pressure) become linear functions over the node
 * coordinates. Element fields (equivalent time, strength, water contents) keep a left and a right
 * end value per element and are interpolated inside it. Prepare must set the coordinates and
 * element bounds before SetRes or any getter is used.
 */
using TELVINO.ConTeSt.Misc;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TELVINO.ConTeSt.HeatMoistComputation
{
    public class HMCTmpResults1D
    {
        private double[] X;
        private double[,] XWe;
        private LinearFuncOfDouble Temp;
        private double[,] TE;
        private double[,] Fcc;
        private LinearFuncOfDouble Fi;
        private LinearFuncOfDouble VC;
        private LinearFuncOfDouble VP;
        private double[,] We;
        private double[,] Wn;

        private int NodeCount;
        private int NodeCountME;
        private int ElementCount;
        private int TimeCount;

        public HMCTmpResults1D()
        {
        }

        internal void Invalidate()
        {
            X = null;
            Temp = null;
            Fi = null;
            VC = null;
            VP = null;
            XWe = null;
            TE = null;
            Fcc = null;
            We = null;
            Wn = null;
        }

        internal void Prepare(List<double> x, double[,] xwe, int elcount, int nodecountme)
        {
            X = x.ToArray();
            NodeCount = X.Length;
            XWe = xwe;
            ElementCount = elcount;
            NodeCountME = nodecountme;
        }

        /// <summary>
        /// Moisture values exist only for the last NodeCountME nodes, and vc is indexed from zero
        /// for them. Example: NodeCount 10 and NodeCountME 6 map nodes 4 to 9 onto vc[0] to vc[5],
        /// while nodes 0 to 3 keep vapour content, humidity and vapour pressure at 0.
        /// </summary>
        internal void SetRes(double[] temp, double[] vc)
        {
            double[] fi = new double[temp.Length];
            double[] vp = new double[temp.Length];
            double[] vc2 = new double[temp.Length];

            // Each iteration writes only its own index, so the nodes are computed independently of
            // one another.
            Parallel.For(NodeCount - NodeCountME, NodeCount, (i, state) =>
            {
                vc2[i] = vc[i - NodeCount + NodeCountME];
                fi[i] = NonIsoThermal.FiOfVT(vc2[i], temp[i]);
                vp[i] = NonIsoThermal.Ps(temp[i]) * fi[i];
            });

            Temp = new LinearFuncOfDouble(X, temp, true);
            VC = new LinearFuncOfDouble(X, vc2, true);
            VP = new LinearFuncOfDouble(X, vp, true);
            Fi = new LinearFuncOfDouble(X, fi, true);
        }

        internal void SetWeWn(double[,] te, double[,] fcc, double[,] we, double[,] wn)
        {
            We = we;
            Wn = wn;
            TE = te;
            Fcc = fcc;
        }

        internal double GetTemp(double x) => ((ConstFuncOfDouble<double>)Temp)[x];
        internal double GetFi(double x) => ((ConstFuncOfDouble<double>)Fi)[x];
        internal double GetVC(double x) => ((ConstFuncOfDouble<double>)VC)[x];
        internal double GetVP(double x) => ((ConstFuncOfDouble<double>)VP)[x];

        /// <summary>
        /// Outside the covered range, the nearest end value is returned, with NaN read as 0.
        /// Inside, the first element whose bounds hold x and whose ends are both not NaN is
        /// interpolated; e.g. bounds 0.1 and 0.3 at x 0.15 give 0.75 of the left value plus 0.25 of
        /// the right. With no such element the result is 0.
        /// </summary>
        internal double GetDiscFieldValueAtX(double x, double[,] field)
        {
            if (x < XWe[0, 0])
            {
                return double.IsNaN(field[0, 0]) ? 0 : field[0, 0];
            }
            else if (XWe[ElementCount - 1, 1] < x)
            {
                return double.IsNaN(field[ElementCount - 1, 1]) ? 0 : field[ElementCount - 1, 1];
            }

            for (int i = 0; i < ElementCount; i++)
            {
                if (XWe[i, 0] <= x && x <= XWe[i, 1] && !double.IsNaN(field[i, 0]) && !double.IsNaN(field[i, 1]))
                {
                    var x2 = (XWe[i, 1] - x) / (XWe[i, 1] - XWe[i, 0]);
                    var x1 = (x - XWe[i, 0]) / (XWe[i, 1] - XWe[i, 0]);

                    return x2 * field[i, 0] + x1 * field[i, 1];
                }
            }

            return 0;
        }

        internal double GetTE(double x) => GetDiscFieldValueAtX(x, TE);

        internal double GetFcc(double x) => GetDiscFieldValueAtX(x, Fcc);

        internal double GetWe(double x) => GetDiscFieldValueAtX (x, We);

        internal double GetWn(double x) => GetDiscFieldValueAtX(x, Wn);
    }
}
