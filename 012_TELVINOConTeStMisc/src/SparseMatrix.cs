using System.Collections.Generic;
using System.Threading.Tasks;
using TELVINO.ConTeSt.MiscNoSer;


namespace TELVINO.ConTeSt.Misc
{
    /// <summary>
    /// Square matrix that stores, per row, only the column indices set through SetIndexList.
    /// </summary>
    public class SparseMatrix
    {
        /// <summary>
        /// Class Row represents the rows of the matrix.
        /// </summary>
        public class Row
        {
            /// <summary>
            /// IndexArray has index of all non-null matrix elements.
            /// </summary>
            public int[] IndexArr { get; private set; }
            /// <summary>
            /// DataArray has the non-null matrix element values.
            /// </summary>
            public double[] DataArr { get; private set; }

            public Row() { }
            /// <summary>
            /// Deep copy, so the new row can be changed without touching the source.
            /// </summary>
            public Row(Row r)
            {
                IndexArr = (int[])r.IndexArr.Clone();
                DataArr = (double[])r.DataArr.Clone();
            }

            /// <summary>
            /// Row index index will defined using SetIndexList().
            /// </summary>
            /// <param name="indexlist"></param>
            public void SetIndexList(List<int> indexlist)
            {
                IndexArr = new int[indexlist.Count];
                DataArr = new double[indexlist.Count];
                for (int i = 0; i < IndexArr.Length; i++)
                {
                    IndexArr[i] = indexlist[i];
                    DataArr[i] = 0;
                }
            }
            public void ClearValues(double def = 0)
            {
                for (int i = 0; i < IndexArr.Length; i++)
                {
                    DataArr[i] = def;
                }
            }
            /// <summary>
            /// Give the row value av position i in the matrix representation. After index is set this will work.
            /// </summary>
            /// <param name="i"></param>
            /// <returns>data in position i</returns>
            public double this[int i]
            {
                get
                {
                    for (int k = 0; k < IndexArr.Length; k++)
                    {
                        if (IndexArr[k] == i) return DataArr[k];
                    }
                    throw new UnrecoverableException(Xlator.XI("109bd593-dd6d-47b7-b5dd-ba9f8cb5e9dc",
                        "Felakting indexering i huvudmatrisen"));
                }
                set
                {
                    for (int k = 0; k < IndexArr.Length; k++)
                    {
                        if (IndexArr[k] == i)
                        {
                            DataArr[k] = value;
                            return;
                        }
                    }
                    throw new UnrecoverableException(Xlator.XI("8c186287-a28e-4226-abe6-50366a2c9d01",
                        "Felakting indexering i huvudmatrisen"));
                }
            }
            /// <summary>
            /// Performs row except all null matrix elements in position i bigger than curdim.
            /// </summary>
            /// <param name="cVector"></param>
            /// <param name="curdim"></param>
            /// <returns></returns>
            public double Mul(double[] cVector, int curdim)
            {
                double sum = 0;
                // Entries at column >= curdim are skipped, so the product acts on the leading
                // curdim block only.
                for (int k = 0; k < IndexArr.Length; k++)
                {
                    if (IndexArr[k] < curdim)
                        sum += DataArr[k] * cVector[IndexArr[k]];
                }
                return sum;
            }
        }

        /// <summary>
        /// The matrix consists of an array of all rows.
        /// </summary>
        Row[] rows;

        /// <summary>
        /// Creates a dim x dim - matrix. All matrix element will not set yet.
        /// </summary>
        /// <param name="dim"></param>
        public SparseMatrix(int dim)
        {
            rows = new Row[dim];
            for (int i = 0; i < dim; i++)
            {
                rows[i] = new Row();
            }
        }
        public SparseMatrix(SparseMatrix s)
        {
            rows = new Row[s.Dim];
            // Each row is written by a single iteration, so the parallel copy does not race.
            Parallel.For(0, this.Dim, i =>
            {
                rows[i] = new Row(s.rows[i]);
            });
        }

        /// <summary>
        /// Return row i in the matrix. After index is set this will work.
        /// </summary>
        /// <param name="i"></param>
        /// <returns>row i</returns>
        public Row this[int i]
        {
            get { return rows[i]; }
        }

        /// <summary>
        /// Dim is the number of rows in the matrix.
        /// </summary>
        public int Dim
        {
            get { return rows.Length; }
        }

        public void ClearValues(double def = 0)
        {
            Parallel.For(0, this.Dim, i =>
            {
                rows[i].ClearValues(def);
            });
        }

        /// <summary>
        /// Returns the matric in the conventinal 2D representation for debug use.
        /// </summary>
        /// <param name="MM"></param>
        public void GetFullMatrix(double[,] MM)
        {
            // MM must be at least Dim x Dim; every row is zeroed before its stored entries are
            // written.
            Parallel.For(0, this.Dim, r =>
            {
                for (int i = 0; i < Dim; i++)
                    MM[r, i] = 0;
                for (int k = 0; k < rows[r].IndexArr.Length; k++)
                    MM[r, rows[r].IndexArr[k]] = rows[r].DataArr[k];
            });
        }
        /// <summary>
        /// Performs matrix * vector except all null matrix elements in position i bigger than curdim.
        /// In row i the Mul will not count if i < starti or i >= stopi
        /// </summary>
        /// <param name="C"></param>
        /// <param name="Res"></param>
        /// <param name="curdim"></param>
        public void MulWithCol(double[] C, double[] Res, int curdim, int starti = 0, int stopi = -1)
        {
            // A negative stopi means all rows up to curdim.
            if (stopi < 0) stopi = curdim;
            Parallel.For(starti, stopi, i =>
            {
                Res[i] = rows[i].Mul(C, curdim);
            });
        }



    }
}
