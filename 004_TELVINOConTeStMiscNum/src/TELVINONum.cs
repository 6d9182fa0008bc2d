/*
 * Small numeric helpers: a square, a power that returns 0 for non-positive bases instead of NaN,
 * and a linear solver.
 */
using TELVINO.ConTeSt.Serialization;
using System;

namespace TELVINO.ConTeSt.MiscNum {
  public class TELVINONum /* functions */{
    public static double Sqr(double x) {
      return x * x;
    }
    /// <summary>
    /// Example: Pow(-8, 1/3.0) returns 0, where Math.Pow would give NaN.
    /// </summary>
    public static double Pow(double x, double e) {
      if (x <= 0) return 0;
      else return Math.Pow(x, e);
    }
    // LU-dec partial pivoting
    public static double[] GaussPartPiv(double[,] a, double[] b) {
      int n = b.Length;
      int[] indx = new int[n];

      for (int k = 0; k < n - 1; k++) {
        indx[k] = k;
        // Chooses the row with the largest magnitude at or below the diagonal in column k and
        // records it in indx[k] for replaying on b.
        double p = Math.Abs(a[k, k]);
        for (int i = k + 1; i < n; i++) {
          if (p < Math.Abs(a[i, k])) {
            p = Math.Abs(a[i, k]);
            indx[k] = i; // Largest in column under diagonal i
          }
        }

        if (indx[k] > k) { // swap rows
          for (int o = k; o < n; o++) {
            double temp = a[k, o];
            a[k, o] = a[indx[k], o];
            a[indx[k], o] = temp;
          }
        }
        for (int i = k + 1; i < n; i++) {
          // The negated multiplier is stored in the eliminated cell, so the forward pass can add
          // a[i,k]*b[k].
          a[i, k] = -a[i, k] / a[k, k]; // Decomposes into the multipliers
          for (int j = k + 1; j < n; j++) { // row reduces
            a[i, j] += (a[i, k] * a[k, j]);
          }
        }
      }
      // done

      // forward solution b
      for (int k = 0; k < n - 1; k++) {
        // Replays the row swaps recorded during elimination, in the same order, before applying
        // each column's multipliers to b.
        if (indx[k] > k) {// swap rows
          double temp = b[k];
          b[k] = b[indx[k]];
          b[indx[k]] = temp;
        }
        for (int i = k + 1; i < n; i++) {
          b[i] +=
              a[i, k] * b[k];
        }
      }

      // done
      // backwards solution

      b[n - 1] /= a[n - 1, n - 1];
      // Back substitution on the upper triangle left in a.
      for (int i = n - 2; i >= 0; i--) {
        double sum = 0;
        for (int j = i + 1; j < n; j++) {
          sum +=
              a[i, j] * b[j];
        }
        b[i] = (b[i] - sum) / a[i, i];
      }
      // done
      return b;

    }
  }
}
