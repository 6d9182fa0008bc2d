using TELVINO.ConTeSt.Misc;
using System.Collections.Generic;
using System.Linq;

namespace TELVINO.ConTeSt.HeatMoistComputation {

  /// <summary>
  /// Records sorption hysteresis as a stack of turning points. Steps alternate between desorption
  /// and absorption, and the first step is always desorption.
  /// </summary>
  public class HMCSorpHistory {
    public class SorpStep {
      public bool Des { get; private set; }
      public double Kr { get; set; }
      public SorpStep(double kr, bool des) {
        Kr = kr;
        Des = des;
      }

      public SorpStep(SorpStep s) {
        Kr = s.Kr;
        Des = s.Des;
      }
    }
    public List<SorpStep> Steps { get; private set; }
    public double CurTemp { get; private set; }
    // berechnete Feuchtesättigung

    public double CurV { get; private set; }

    public double CurFi { get; private set; }


    /// <summary>
    /// An empty history counts as desorption, matching the initial saturated state (CurFi = 1).
    /// </summary>
    public bool IsDes { get { if (Steps.Count > 0) return Steps.Last().Des; else return true; } }

    public HMCSorpHistory() {
      Steps = new List<SorpStep>();
      CurTemp = 20;
      CurV = NonIsoThermal.Vs(20);
      CurFi = 1;
    }

    public HMCSorpHistory(HMCSorpHistory h) {
      Steps = new List<SorpStep>();
      h.Steps.ForEach(s => Steps.Add(new SorpStep(s)));
      CurTemp = h.CurTemp;
      CurV = h.CurV;
      CurFi = h.CurFi;
    }

    public double[] GetAllKr() {
      double[] res = new double[Steps.Count];
      for (int i = 0; i < Steps.Count; i++) 
        res[i] = Steps[i].Kr;
      return res;
    }

    public double CurKr {
      get {
        if (Steps.Count <= 0)
          return 0;
        else
          return Steps.Last().Kr;
      }
    }

    /// <summary>
    /// The step update uses the Kr derived from humidity and temperature. The state values are then
    /// updated to match.
    /// </summary>
    public void MoveToFiT(double fi, double T) {
      MoveToKr(NonIsoThermal.KrOfFiT(fi, T));
      CurTemp = T;
      CurFi = fi;
      CurV = NonIsoThermal.VOfFiT(fi, T);
    }

    public void MoveToKr(double newkr) {
      // A non-positive Kr erases the whole hysteresis memory.
      if (newkr <= 0) {
        Steps.Clear();
        return;
      }
      if (Steps.Count == 0) {
        Steps.Add(new SorpStep(newkr, true));
        return;
      }
      double oldkr = Steps.Last().Kr;
      if (newkr == oldkr)
        return;
      // Only the last step changes, or a new step of opposite direction is appended, so the
      // alternation is kept.
      if (newkr > oldkr) { // Hinzufügen/Ändern nur auf letzter Stufe möglich
        if (Steps.Last().Des)  {// letzte Stufe ist "Desorption" wird abgeändert
          Steps.Last().Kr = newkr;
        } else // letzte Stufe ist "Sorption": es wird eine neue Desorptions-Stufe eingefügt
          Steps.Add(new SorpStep(newkr, true));
      }
      else { // newkr < oldkr
        if (Steps.Last().Des)
          Steps.Add(new SorpStep(newkr, false));
        else Steps.Last().Kr = newkr;
      }
      int older = Steps.Count;
      if (newkr > oldkr) {
        // Every older step in the same direction that the new value reaches or passes is wiped
        // out, together with its branch. For example, steps Des 0.8, Abs 0.5, Des 0.6 followed by
        // MoveToKr(0.9) collapse to a single Des 0.9.
        for (int newer = older - 3; newer >= 0; newer -= 2) { // gibt es in dominanter Richtung Stufen, die von der neuen Stufe  voll überdeckt werden?
          if (newkr >= Steps[newer].Kr) { // entferne den gesamten ganz letzten 'old-Ast' und setze die Stufen 'newer' und 'newer+1' einander gleich
            Steps.RemoveRange(newer + 1, 2);
            Steps[newer].Kr = newkr;
          }
          else  // keine volle Überdeckung -->  wir brechen ab.
            return;
        }
      }
      else { // newkr < old  
        // This is the mirror case for decreasing Kr. Steps at or above the new value are removed
        // two at a time, stopping at the first step that is not covered.
        for (int newer = older - 3; newer >= 0; newer -= 2) { // gibt es in dominanter Richtung Stufen, die von der neuen Stufe  voll überdeckt werden?
          if (newkr <= Steps[newer].Kr) { // entferne den gesamten ganz letzten 'old-Ast' und setze die Stufen 'newer' und 'newer+1' einander gleich
            Steps.RemoveRange(newer + 1, 2);
            Steps[newer].Kr = newkr;
          }
          else  // keine volle Überdeckung -->  wir brechen ab.
            return;
        }
      }
    }
  }
}
