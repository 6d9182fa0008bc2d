/*
 * Defines the insulation-material database, a MAbsDatabase of non-hydrating materials typed
 * MDBTypeEnum.Insulation. DefInit adds one default MNonHydratingMaterial2013 entry wrapped in a
 * SecCapsule.
 */
using System;
using System.Linq;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Materials
{
// 2013-12-16

  [CanonicalTarget("5D61F034-31AF-4426-B018-4D5F2CE88D29", Scope.UserAndBag)]
  public class MInsMtrlDB : MAbsDatabase<MAbsNonHydratingMaterial>
  {
    #region constructor / destructor

    protected MInsMtrlDB (CanonicalTargetAttribute ct) : base(ct) { }

    /// <summary>
    /// Creates empty instance.
    /// </summary>
    public MInsMtrlDB() : base (MDBTypeEnum.Insulation) {}

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="db">Object to copy from.</param>
    public MInsMtrlDB (MInsMtrlDB db) : base(db) {}

    #endregion

    #region initialization

    public override Object Clone ()
		{
			// Builds a new database through the copy constructor, which hands the source to the
			// base.
			return new MInsMtrlDB(this);
		}

    /// <summary>
    /// Default initialization.
    /// </summary>
		public void DefInit ()
		{
      MNonHydratingMaterial2013 mnh = new MNonHydratingMaterial2013
        (Xlator.XI ("13368143-f809-482c-aa31-9d64b6211754","Cellplast"), "");
      // Each setter throws ChangingWriteProtectedException if CanChange is false, so the values
      // are set before the material is wrapped and stored.
      mnh.Density = 25; mnh.HeatCapacitivity = 1500; mnh.HeatConductivity = 0.036;
      Objects.Add (new Misc.Security.SecCapsule<MAbsNonHydratingMaterial>(mnh));
		} // end DefInit
		#endregion
	} // end class MInsMtrlDB
}
