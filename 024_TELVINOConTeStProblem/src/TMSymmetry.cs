using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Serialization;
using System.Collections.Generic;

namespace TELVINO.ConTeSt.Problem
{
  /// <summary>
  /// TMSymmetry is used to transform target boundaries to their symmetric counterparts.
  /// A target boundary symmetrical description is given by the handling
  /// </summary>
  [CanonicalTarget("83C00F9D-7F39-41F5-8766-556CD13605DF")]
  public class TMSymmetry
  {
    /// <summary>
    /// The three lists are parallel: index i of listSym and listASym holds the two handlings for
    /// listTarget[i]. Add is the only place that grows them, keeping the counts equal.
    /// </summary>
    private List<CDAbsBound> listTarget;
    private List<CDAbsBoundHandling> listSym;
    private List<CDAbsBoundHandling> listASym;

    protected bool isSymmetrical;

    public bool IsSymmetrical
    {
      get { return isSymmetrical; }
    }

    //Serialization constructor
    protected TMSymmetry(CanonicalTargetAttribute ct) { }

    /// <summary>
    /// Set all targets a symmetrical, if this has not been done, earlier
    /// Call is likely to be repeated several times, dependent on changing
    /// GUI selections and additions of new targets.
    /// </summary>
    public virtual void SetChecked()
    {
      // Detaching the old handling before attaching the new one keeps each handling's reference
      // list in step with the targets that use it, so repeated calls never leave a target attached
      // twice.
      isSymmetrical = true;

      for (int i = 0; i < listTarget.Count; i++)
      {
        if (listTarget[i].Handling != null)
          listTarget[i].Handling.RefManager.Detach(listTarget[i]);

        listTarget[i].Handling = listSym[i];
        listTarget[i].Handling.RefManager.Attach(listTarget[i]);
      }
    }

    public virtual void SetUnChecked()
    {
      isSymmetrical = false;

      for (int i = 0; i < listTarget.Count; i++)
      {
        if (listTarget[i].Handling != null)
          listTarget[i].Handling.RefManager.Detach(listTarget[i]);

        listTarget[i].Handling = listASym[i];
        listTarget[i].Handling.RefManager.Attach(listTarget[i]);
      }
    }

    /// <summary>
    /// New instances start non-symmetric.
    /// </summary>
    public TMSymmetry()
    {
      isSymmetrical = false;

      listTarget = new List<CDAbsBound>();
      listSym = new List<CDAbsBoundHandling>();
      listASym = new List<CDAbsBoundHandling>();
    }

    public void Add(CDAbsBound target, CDAbsBoundHandling sym, CDAbsBoundHandling asym)
    {
      listTarget.Add(target);
      listSym.Add(sym);
      listASym.Add(asym);
    }
  }
}
