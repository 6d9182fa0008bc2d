using System;
using System.Linq;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.MiscNoSer;


namespace TELVINO.ConTeSt.Materials
{
// 2013-12-16
  [CanonicalTarget("DA5DA96B-CBEA-4E28-B3DF-B45B61D2C9E4", Scope.UserAndBag)]
  public class MNRFormworkDB : MAbsDatabase<MAbsInsLayer>
  {
    #region constructor / destructor

    protected MNRFormworkDB (CanonicalTargetAttribute ct) : base(ct) { }

    /// <summary>
    /// Creates empty framework instance with default name.
    /// </summary>
    public MNRFormworkDB() : base(MDBTypeEnum.NonremovableFormwork) {}

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="db">Object to copy from.</param>
    public MNRFormworkDB (MNRFormworkDB db): base(db) {}

    #endregion

    #region initialization

		/// <summary>
    /// Clones this instance.
		/// </summary>
    /// <returns>Cloned instance.</returns>
    public override Object Clone ()
    {
      return new MNRFormworkDB(this);
    }

    /// <summary>
    /// Default initialization.
    /// </summary>
    public void DefInit ()
    {
      // The thickness is in metres, so 0.72E-3 is 0.72 mm. For example, 45/0.00072 gives an HTC of
      // 62500.
      Objects.Add (new Misc.Security.SecCapsule<MAbsInsLayer> (
        new MInsLayer2013 ("Stål 0.72mm","", 0.72E-3, 45)));
      Objects.Add (new Misc.Security.SecCapsule<MAbsInsLayer> (
        new MInsLayer2013 ("Stål 0.85mm","", 0.85E-3, 45)));
      Objects.Add (new Misc.Security.SecCapsule<MAbsInsLayer> (
        new MInsLayer2013 ("Stål 1.00mm","", 1.0E-3, 45)));
      Objects.Add (new Misc.Security.SecCapsule<MAbsInsLayer> (
        new MInsLayer2013 ("Stål 1.25mm","", 1.25E-3, 45)));
      Objects.Add (new Misc.Security.SecCapsule<MAbsInsLayer> (
        new MInsLayer2013 ("Stål 1.50mm","", 1.5E-3, 45)));
    } // end DefInit
		#endregion
	} // end of class MNRFormworkDB 
}
