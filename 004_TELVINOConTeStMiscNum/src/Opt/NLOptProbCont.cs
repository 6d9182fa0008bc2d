using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.Serialization;
namespace TELVINO.ConTeSt.MiscNum.Opt {
  /// <summary>
  /// Pool of problem clones shared by the parallel searches. The master itself is never handed out;
  /// clones are numbered from 1.
  /// </summary>
  class NLOptProbCont {
    INLOptProbCloneable Master;

    List<INLOptProbCloneable> Available;
    int MaxCnr;

    public NLOptProbCont(INLOptProbCloneable master) {
      Master = master;
      Available = new List<INLOptProbCloneable>();
      MaxCnr = 0;
    }

    /// <summary>
    /// Reuses a returned clone when one is free, and otherwise creates a new one. The lock keeps
    /// MaxCnr numbering unique.
    /// </summary>
    public INLOptProbCloneable GetProb() {
      lock (this) {
        if (Available.Any()) {
          INLOptProbCloneable p = Available[0];
          Available.RemoveAt(0);
          return p;
        }
        return Master.GetClone(++MaxCnr);
      }
    }
    /// <summary>
    /// Callers must return each clone after use, or the pool keeps growing.
    /// </summary>
    public void ReturnProb(INLOptProbCloneable prob) {
      lock (this) {
        Available.Add(prob);
      }
    }

  }

  [CanonicalTarget("B5A5F124-EA9F-4DDF-8513-3BFFC90A4406", Scope.General)]
  public class NLOptSimpleAnswer : IComparable<NLOptSimpleAnswer> {
    public double[] X { get; private set; }
    public double Error { get; private set; }

    protected NLOptSimpleAnswer(CanonicalTargetAttribute ct) {
    }

    internal NLOptSimpleAnswer() {
    }

    public NLOptSimpleAnswer(double[] x, double error) {
      X = x;
      Error = error;
    }

    public NLOptSimpleAnswer(NLOptSimpleSearch search) {
      X = search.ResX;
      Error = search.ResError;
    }

    public NLOptSimpleAnswer(NLOptSimpleAnswer a) {
      X = (double[])a.X.Clone();
      Error = a.Error;
    }

    public bool IsNaN {
      get {
        if (Double.IsNaN(Error))
          return true;
        foreach (double d in X)
          if (Double.IsNaN(d))
            return true;
        return false;
      }
    }
    /// <summary>
    /// Orders by Error, then lexicographically by X. Two answers comparing equal count as a
    /// duplicate key, and SortedList.Add throws on them.
    /// </summary>
    public int CompareTo(NLOptSimpleAnswer other) {
      int ret = Error.CompareTo(other.Error);
      if (ret != 0)
        return ret;
      for (int i = 0; i < X.Length; i++) {
        ret = X[i].CompareTo(other.X[i]);
        if (ret != 0)
          return ret;
      }
      return 0;
    }
    /// <summary>
    /// Every coordinate must be within its own tolerance. tol must be at least as long as X.
    /// </summary>
    public bool IsSameEnough(NLOptSimpleAnswer other, double[] tol) {
      for (int i = 0; i < X.Length; i++) {
        if (Math.Abs(X[i] - other.X[i]) > tol[i])
          return false;
      }
      return true;
    }
    public void AddParamToX(double p) {
      double[] nx = new double[X.Length + 1];
      for (int i = 0; i < X.Length; i++)
        nx[i] = X[i];
      nx[X.Length] = p;
      X = nx;
    }
  }
  /// <summary>
  /// One bounded quasi-Newton descent in normalized coordinates. Problem must be an
  /// NLOptParamNormProxy, because the code casts to it.
  /// </summary>
  public class NLOptSimpleSearch/*faz a busca*/ {
    // solução
    public double[] ResX { get; private set; }
    public double ResError { get; private set; }

    // problema a ser acessado, calcula erro, setta x
    // gradiente do erro
    INLOptProb Problem;

    // primeiro chute
    // começa a busca a partir deste X
    double[] StartX;
    // extremos do cubo Dim-dimensional
    // [Min,Max]
    double[] MinX; 
    double[] MaxX;

    // constantes referentes ao comportamento do algoritmo
    NLOptCtrlParams CParams;

    // numero de variáveis do problema
    public int Dim { get; private set; }


    #region "Funcoes auxiliares do SimpleSearch"

    // res[size] = a*v1[size]+b*v2[size]
    private void aV1bV2(double[] res, int size, double a, double[] v1, double b, double[] v2) {
      for (int i = 0; i < size; i++)
        res[i] = a * v1[i] + b * v2[i];
    }
    // res[size] = v[size]
    private void AssV(double[] res, int size, double[] v) {
      for (int i = 0; i < size; i++)
        res[i] = v[i];
    }
    // res[r],m[r][c],v[c]
    private void aMV(double[] res, int r, int c, double a, double[] m, double[] v) {
      for (int i = 0; i < r; i++) {
        res[i] = 0;
        for (int j = 0; j < c; j++)
          res[i] += a * m[i * c + j] * v[j];
      }
    }
    // res[r][c],m1[r][c],m2[r][c]
    private void aM1bM2(double[] res, int r, int c, double a,
      double[] m1, double b, double[] m2) {
      for (int i = 0; i < r; i++)
        for (int j = 0; j < c; j++)
          res[i * c + j] = a * m1[i * c + j] + b * m2[i * c + j];
    }
    // retorna o scalar v1*v2
    private double scalarV1V2(int size, double[] v1, double[] v2) {
      double ret = 0;
      for (int i = 0; i < size; i++)
        ret += v1[i] * v2[i];
      return ret;
    }
    //r[r][c],v1[r],v2[c]
    private void MmulV1V2(double[] res, int r, int c, double[] v1, double[] v2) {
      for (int i = 0; i < r; i++)
        for (int j = 0; j < c; j++)
          res[i * c + j] = v1[i] * v2[j];
    }
    // norma do vetor 2: sqrt(v[dim]*v[dim])
    private double V2Norm(double[] d) {
      double d_norm = 0;
      foreach (double di in d)
        d_norm += (di * di);
      d_norm = Math.Sqrt(d_norm);
      return d_norm;
    }
    // normaliza d, lança exceção se a norma for zero
    private double[] Norm(double[] d) {
      double d_norm = 0;
      foreach (double di in d)
        d_norm += (di * di);
      d_norm = Math.Sqrt(d_norm);
      if (d_norm == 0)
        throw new Exception("Zero Length");
      double[] norm_d = new double[d.Length];
      for (int i = 0; i < d.Length; i++)
        norm_d[i] = d[i] / d_norm;
      return norm_d;
    }
    // busca min/max de erro ao longo da reta f(a) = x+ad errror(x+ad)
    double LineSearch(double[] x, double[] d) {
      // fronteiras de busca, alfamin e alfamax
      double amin = 0, amax = 0;
      // calcula os extremos dentro dos limites do cubo
      CheckAlfa(ref amin, ref amax, d, x);

      // passo e alfa inicial da busca
      int iter = 0;
      double alfa = 0.0;
      double step = CParams.LineSearchStartStep;
      // buffer intermediario
      double[] ibuff = new double[Dim];

      // escreve y = x+0d, avaliar erro y
      // x não pode se mover
      aV1bV2(ibuff, Dim, 1.0, x, alfa, d);
      Problem.SetX(ibuff);
      double f = Problem.Error; // f(alfa)
      double fo = f; // f(alfa-1)
      double alfao = alfa;
      double maxerror = 1000.0 * CParams.LineSearchMaxErrDiff;
      bool gottin = false; // para reduzir o passo

      while (maxerror > CParams.LineSearchMaxErrDiff && iter < CParams.LineSearchMaxIter
        && Math.Abs(step) >= CParams.LineSearchMinStep) {
        iter++;
        if (gottin) { // reduz o passo
          step /= CParams.LineSearchStepDiv;
          gottin = false;
        }
        alfa = alfao + step; // avança um passo
        // Hitting a cube wall counts as overshooting, so the next step reverses and shrinks.
        if (alfa < amin) {
          alfa = amin;
          gottin = true;
        }
        if (alfa > amax) {
          alfa = amax;
          gottin = true;
        }
        aV1bV2(ibuff, Dim, 1.0, x, alfa, d); // walk
        Problem.SetX(ibuff);
        f = Problem.Error;
        maxerror = Math.Abs(f - fo); // check convergence
        if ((f > fo))
          gottin = true;
        // If the last step overshot and the step is already minimal, the search keeps the previous
        // alfa so the error never ends higher.
        if (gottin && (Math.Abs(step) < CParams.LineSearchMinStep)) {
          alfa = alfao;
          break;
        }
        fo = f;
        alfao = alfa;
      }
      return alfa;
    }
    // limita extremos da faixa de x
    private void CheckPos(double[] x) {
      for (int i = 0; i < Dim; i++) {
        if (x[i] < MinX[i])
          x[i] = MinX[i];
        if (x[i] > MaxX[i])
          x[i] = MaxX[i];
      }
    }
    // restringe direções para não sair do cubo
    private void CheckDir(double[] d, double[] x) {
      for (int i = 0; i < Dim; i++) {
        if ((x[i] <= MinX[i]) && (d[i] < 0))
          d[i] = 0.0;
        if ((x[i] >= MaxX[i]) && (d[i] > 0))
          d[i] = 0.0;
      }
    }
    // limita os extremos alfamin e alfamax da função de minimização
    // função
    private void CheckAlfa(ref double amin, ref double amax, double[] d, double[] x) {
      double[,] alfas = new double[Dim, 2];
      for (int i = 0; i < Dim; i++) {
        if (d[i] != 0) {
          // calcula os alfas de encontro com da reta com os planos de contorno do cubo
          // no proprio cubo, ocorrendo duas situacoes de maximos e minimos
          alfas[i, 0] = (MinX[i] - x[i]) / d[i];
          alfas[i, 1] = (MaxX[i] - x[i]) / d[i];
        } else {
          alfas[i, 0] = -1e30;
          alfas[i, 1] = 1e30;
        }
      }
      // seleciona os menores e os maiores dependendo da orientação da reta no encontro com os limites do cubo
      // isso se repete iterativamente em cada dimensao
      double[] aIMin = new double[Dim];
      double[] aIMax = new double[Dim];
      for (int i = 0; i < Dim; i++) {
        aIMin[i] = (alfas[i, 0] < alfas[i, 1]) ? alfas[i, 0] : alfas[i, 1];
        aIMax[i] = (alfas[i, 0] > alfas[i, 1]) ? alfas[i, 0] : alfas[i, 1];
      }
      // procura o menor e maior de menores e maiores respectivamente
      // em todas as dimensões
      amin = aIMin[0];
      amax = aIMax[0];
      for (int i = 1; i < Dim; i++) {
        if (amin < aIMin[i])
          amin = aIMin[i];
        if (amax > aIMax[i])
          amax = aIMax[i];
      }
    }
    #endregion

    /// <summary>
    /// A holds an inverse-Hessian estimate, starting from the identity, so the first step follows
    /// the gradient.
    /// </summary>
    public void Optimize() {
      int liter = 0;
      int maxparams = Dim * Dim;
      double[] x = new double[Dim];
      AssV(x, Dim, StartX);
      CheckPos(x); // mantem dentro do cubo

      double[] y = new double[Dim];
      double fo, f;
      // avalia função erro y = StartX
      AssV(y, Dim, x);
      Problem.SetX(y);
      fo = Problem.Error;
      f = fo;

      double maxerrdif = 1000.0 * CParams.GenOptMaxErrDiff;
      ResX = ((NLOptParamNormProxy)Problem).Norm2X(y);
      // Reported error is sqrt(Error / ErrorSizefactor). For example, Error 8 with factor 2
      // reports 2.
      ResError = Math.Sqrt(fo / Problem.ErrorSizefactor);
      // gradiente da função no pointo StartX
      double[] df = Problem.GradError;
      double[] ldf = new double[Dim];
      AssV(ldf, Dim, df);

      //comeco a matriz com identidade
      double[] A = new double[maxparams];
      for (int i = 0; i < Dim; i++)
        for (int j = 0; j < Dim; j++)
          if (i == j)
            A[i * Dim + j] = 1.0;
          else
            A[i * Dim + j] = 0.0;
      double[] Aold = new double[maxparams];
      AssV(Aold, maxparams, A);

      // d = A * df
      double[] d = new double[Dim];
      aMV(d, Dim, Dim, 1.0, Aold, ldf);
      // calcula uma martiz A nova a partir, de x = 0, do gradiente, y = A * grad
      double[] newparam = new double[Dim];
      AssV(newparam, Dim, d);
      CheckDir(newparam, y);
      try {
        newparam = Norm(newparam);
      } catch (Exception) {
        //ficou travado porque deu norma zero, retorna a resposta
        ResX = ((NLOptParamNormProxy)Problem).Norm2X(y);
        ResError = Math.Sqrt(fo / Problem.ErrorSizefactor);
        return;
      }
      // Busca a melhor solução ao longo da matriz A, procura no eixo, f(x+amin(A*gradientX)) < f(x+0(A*gradientX))
      double alfa = LineSearch(y, newparam);
      AssV(x, Dim, y);
      aV1bV2(y, Dim, 1.0, y, alfa, newparam);
      f = fo;
      Problem.SetX(y);
      fo = Problem.Error;
      ResX = ((NLOptParamNormProxy)Problem).Norm2X(y);
      ResError = Math.Sqrt(fo / Problem.ErrorSizefactor);
      maxerrdif = Math.Abs(fo - f);

      // calcula quantidades para o Passo 2
      // gama = x(k+1)-x(k)
      double[] gama = new double[Dim];
      // delta = g(k+1)-g(k)
      double[] delta = new double[Dim];
      // gamadelta0 = gama * gama
      double[] gamadelta0 = new double[maxparams];
      // A * delta
      double[] Gama0 = new double[Dim];
      // Gama0tgama0 = Gama0 * Gama0t
      double[] Gama0tgama0 = new double[maxparams];

      while ((maxerrdif > CParams.GenOptMaxErrDiff) && (liter < CParams.GenOptMaxIter)
        && (Math.Abs(alfa) > CParams.LineSearchMinStep * 10)) {
        // Passo 2 - Calcula gamma, delta e A
        aV1bV2(gama, Dim, 1.0, y, -1.0, x);
        AssV(df, Dim, ldf);
        ldf = Problem.GradError;
        aV1bV2(delta, Dim, 1.0, ldf, -1.0, df);

        AssV(A, maxparams, Aold);
        MmulV1V2(gamadelta0, Dim, Dim, gama, gama);
        double gammaSdelta = scalarV1V2(Dim, gama, delta);
        aMV(Gama0, Dim, Dim, 1.0, A, delta);
        MmulV1V2(Gama0tgama0, Dim, Dim, Gama0, Gama0);
        double delTgamaSdelta = scalarV1V2(Dim, delta, Gama0);

        // Quasi-Newton update: A + γγᵀ/(γᵀδ) - (Aδ)(Aδ)ᵀ/(δᵀAδ). Aold receives the new matrix.
        aM1bM2(Aold, Dim, Dim, 1.0, A, 1.0 / gammaSdelta, gamadelta0);
        aM1bM2(Aold, Dim, Dim, 1.0, Aold, -1.0 / delTgamaSdelta, Gama0tgama0);
        liter++;

        // Repete Passo 1 - Dir S = A*d
        aMV(d, Dim, Dim, 1.0, Aold, ldf);
        AssV(newparam, Dim, d);
        CheckDir(newparam, y);
        try {
          newparam = Norm(newparam);
        } catch (Exception) {
          break;
        }
        alfa = LineSearch(y, newparam);
        // soma com o ponto da iteracao anterior
        AssV(x, Dim, y);
        aV1bV2(y, Dim, 1.0, y, alfa, newparam);
        // escreve resposta
        f = fo;
        Problem.SetX(y);
        fo = Problem.Error;
        ResX = ((NLOptParamNormProxy)Problem).Norm2X(y);
        ResError = Math.Sqrt(fo / Problem.ErrorSizefactor);
        maxerrdif = Math.Abs(fo - f);
      }
    }
    /// <summary>
    /// Evaluates StartX without optimizing. StartX is already normalized in the constructor.
    /// </summary>
    public void CalcCurX() {
      Problem.SetX(StartX);
      double fo = Problem.Error;
      ResX = ((NLOptParamNormProxy)Problem).Norm2X(StartX);
      ResError = Math.Sqrt(fo / Problem.ErrorSizefactor);
    }

    public NLOptSimpleSearch(INLOptProb problem, double[] startx, double[] minx, double[] maxx,
      NLOptCtrlParams cparams) {
      CParams = cparams;
      Problem = problem;
      Dim = Problem.Dim;
      // Start and bounds are converted to unit-cube coordinates, so the bounds normally become 0
      // and 1.
      StartX = ((NLOptParamNormProxy)problem).X2Norm(startx);
      MinX = ((NLOptParamNormProxy)problem).X2Norm(minx);
      MaxX = ((NLOptParamNormProxy)problem).X2Norm(maxx);
    }
  }

  [CanonicalTarget("F2558E59-5C8E-45E6-894A-1781E2E2821A", Scope.General)]
  public class NLOptSimpleSearchParams {
    public double[] StartX { get; private set; } // interno, inicialização
    public double[] MinX { get; private set; } // requerida
    public double[] MaxX { get; private set; } // requerida

    protected NLOptSimpleSearchParams(CanonicalTargetAttribute ct) {
    }

    public NLOptSimpleSearchParams(double[] startx, double[] minx, double[] maxx) {
      StartX = startx;
      MinX = minx;
      MaxX = maxx;
    }
  }

  [CanonicalTarget("3F32CE2C-9D8C-45E7-89DA-C8C6DB7A9174", Scope.General)]
  public class NLOptCtrlParams {
    public double LineSearchStartStep { get; private set; } // passo incial de busca no gradiente, interno
    public double LineSearchMinStep { get; private set; } // passo de abandono da busca, interno
    public int LineSearchMaxIter { get; private set; } // iterações max na busca do gradiente, interno
    public double LineSearchMaxErrDiff { get; private set; } // diferença maxima p converg, interno
    /// <summary>
    /// A negative divisor makes each reduction also reverse the search direction.
    /// </summary>
    public double LineSearchStepDiv { get; private set; } // fat. reducao do pass numero maior q 2 / -4 funciona melhor

    public double GenOptMaxErrDiff { get; private set; } // diferenca maxima para convergencia do algoritmo, interno
    public int GenOptMaxIter { get; set; } // max iterações para convergencia do algortimo interno

    public double GenOptMaxErrDiffBase { get; private set; }
    protected NLOptCtrlParams(CanonicalTargetAttribute ct) {
    }

    public NLOptCtrlParams(double maxerrordiff) {
      LineSearchStartStep = -0.01;
      LineSearchMinStep = 0.00001;
      LineSearchMaxIter = 10000;
      LineSearchStepDiv = -4.0;
      GenOptMaxIter = 1000;
      GenOptMaxErrDiffBase = maxerrordiff;
      SetErrorSizeFactor(1.0);
    }
    /// <summary>
    /// The tolerance is on the squared-error scale, matching ResError = sqrt(Error / n). For
    /// example, base 0.01 with n 4 gives 0.0004 overall and 0.00004 for line searches.
    /// </summary>
    public void SetErrorSizeFactor(double n) {
      GenOptMaxErrDiff = n * GenOptMaxErrDiffBase * GenOptMaxErrDiffBase;
      LineSearchMaxErrDiff = GenOptMaxErrDiff / 10.0;
    }
  }

  public interface INLOptProb {
    int Dim { get; }
    void SetX(double[] x);
    double Error { get; }
    double ErrorSizefactor { get; }
    double[] GradError { get; }
  }

  public interface INLOptProbCloneable : INLOptProb {
    INLOptProbCloneable GetClone(int cnr = 0);
  }

  public delegate void OptSearchProgressDel(int cur, int max, double error);
}
