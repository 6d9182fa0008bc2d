using TELVINO.ConTeSt.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNum.Opt;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
  /// <summary>
  /// Implementerar resultat för A-anpassningen
  /// </summary>
  [CanonicalTarget("DD090A3A-20D9-4267-9FE8-C645885EDA2A", Scope.All)]
  public class AdaptAValues : ICMMEventHandler
  {
    /// <summary>
    /// Anropas vid ändring av materialen, då ska detta objekt invalideras.
    /// </summary>
    [CanonicalExclude]
    public Notifies.NotifyNoArgs NotifyInvalidated { get; set; }
    /// <summary>
    /// Förälder
    /// </summary>
    public Creep ACreep { get; private set; }
    /// <summary>
    /// Alla anpassningar
    /// </summary>
    public List<AdaptAVAge> ListAges { get; private set; }
    /// <summary>
    /// Canonical ctor
    /// </summary>
    /// <param name="ct"></param>
    protected AdaptAValues(CanonicalTargetAttribute ct)
    {
      // The canonical constructor sets neither ACreep nor ListAges, so both are null until they
      // are assigned some other way.
      TELVINOReleaseCheck.Control();
    }
    /// <summary>
    /// Skapar tom
    /// </summary>
    /// <param name="c"></param>
    public AdaptAValues(Creep c)
    {
      TELVINOReleaseCheck.Control();
      ACreep = c;
      ListAges = new List<AdaptAVAge>();
    }
    /// <summary>
    /// Skapar med data
    /// </summary>
    /// <param name="creep"></param>
    /// <param name="a"></param>
    public AdaptAValues(Creep creep, AdaptAValues a)
    {
      ACreep = creep;
      ListAges = new List<AdaptAVAge>();
      for (int i = 0; i < a.ListAges.Count; i++)
      {
        // Ages are paired by index, so creep.ListAges must hold at least as many entries as
        // a.ListAges, in the same order, or the indexer throws.
        ListAges.Add(new AdaptAVAge(a.ListAges[i], creep, creep.ListAges[i]));
      }
    }
    /// <summary>
    /// Hanterar events
    /// </summary>
    /// <param name="e"></param>
    /// <param name="source"></param>
    public void HandleCMMEvent(CMMEvent e, ICMMEventHandler source)
    {
      switch (e.Type)
      {
        case CMMEvent.EventType.CImportChanged:
        case CMMEvent.EventType.CEModulusAdaptChanged:
          InvalidateRes();
          break;
      }
      // Events are passed up to the parent unless the parent sent them, which stops the same event
      // bouncing back and forth between the two.
      if (source != ACreep) ACreep.HandleCMMEvent(e, this);
    }
    /// <summary>
    /// Ogiltigförklara
    /// </summary>
    public void InvalidateRes()
    {
      // An empty list is the "not computed" state that SearchNeeded and Valid test for.
      ListAges.Clear();
      if (NotifyInvalidated != null)
        NotifyInvalidated();
      Changed();
    }
    /// <summary>
    /// Anropas när något ändrats i datat
    /// </summary>
    public void Changed()
    {
      // The null source makes sure the event always reaches the parent.
      HandleCMMEvent(new CMMEvent(CMMEvent.EventType.CAxxAdaptChanged), null);
    }
    /// <summary>
    /// Är sökning behövlig?
    /// </summary>
    /// <returns></returns>
    public bool SearchNeeded()
    {
      return ListAges.Count == 0;
    }
    /// <summary>
    /// Kan sökning utföras
    /// </summary>
    /// <param name="errlist"></param>
    /// <returns></returns>
    public bool CanSearch(List<string> errlist)
    {
      return ACreep.AEmod.Valid(errlist);
    }
    /// <summary>
    /// Söker. En arbetstråd anropar detta anrop.
    /// </summary>
    public void Search()
    {
      // This appends to whatever is already in the list, so it relies on the list being empty when
      // the search starts, which is what SearchNeeded reports.
      ACreep.ListAges.ForEach(age => ListAges.Add(new AdaptAVAge(ACreep, age)));
      bool res = true;
      ListAges.ForEach(age => { if (!age.Adapt()) res = false; });
      // If any single age fails, every age is dropped, so the result is either complete for all
      // ages or empty.
      if (!res) ListAges.Clear();
    }
    /// <summary>
    /// Anropas för att kontrollera att angiven adaption är utförd
    /// </summary>
    /// <param name="errlist"></param>
    /// <returns></returns>
    public bool Valid(List<string> errlist)
    {
      if (SearchNeeded() && errlist != null) errlist.Add(Xlator.XI("54a8729b-49b0-49b1-8962-20c6e60abd02", "Beräkning av A-värden ej utförd."));
      return !SearchNeeded();
    }
  }
}
