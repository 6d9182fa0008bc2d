/*
 * Defines the ground-material database, a MAbsDatabase of non-hydrating materials tagged with
 * MDBTypeEnum.Ground. DefInit seeds it with three MNonHydratingMaterial2013 entries, each wrapped
 * in a SecCapsule, and Clone copies it through the copy constructor.
 */
using System;
using System.Linq;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc.Security;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Materials
{
// 2013-12-16
  [CanonicalTarget("AA3C3525-6D8C-4BF1-8365-0679C7A72908", Scope.UserAndBag)]
  public class MGroundDB : MAbsDatabase<MAbsNonHydratingMaterial>
  {
    #region constructor / destructor

    protected MGroundDB (CanonicalTargetAttribute ct) : base (ct) { }

    /// <summary>
    /// Creates empty MGroundDB instance with default name.
    /// </summary>
    public MGroundDB() : base (MDBTypeEnum.Ground) {}

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="db">Object to copy from.</param>
    public MGroundDB (MGroundDB db) : base(db) {}

    #endregion

    #region initialization

    /// <summary>
    /// Clones this instance.
    /// </summary>
    /// <returns>Cloned instance.</returns>
    public override Object Clone ()
		{
			return new MGroundDB(this);
		}

    /// <summary>
    /// Default initialization.
    /// </summary>
    public void DefInit()
    {
      // One variable is reused, but each entry gets a new instance, so the three capsules never
      // share a material object.
      MNonHydratingMaterial2013 mnh = new MNonHydratingMaterial2013 (Xlator.XI ("533e2f8d-27da-4d75-bf57-615a3e3db709","Berg"), "");
      // The values are set before the material is wrapped, because these setters throw
      // ChangingWriteProtectedException when CanChange is false.
      mnh.Density = 2650; mnh.HeatCapacitivity = 850; mnh.HeatConductivity = 3.7;
      // Entries are appended to whatever Objects already holds; nothing is cleared first.
      Objects.Add (new SecCapsule<MAbsNonHydratingMaterial> (mnh));

      mnh = new MNonHydratingMaterial2013 (Xlator.XI ("6e6dfefa-5b68-45d1-a518-8113e177cb5b","Morän/grus"), "");
      mnh.Density = 2200; mnh.HeatCapacitivity = 1400; mnh.HeatConductivity = 2.1;
      Objects.Add (new SecCapsule<MAbsNonHydratingMaterial> (mnh));

      mnh = new MNonHydratingMaterial2013 (Xlator.XI ("db679a44-e995-4d8c-b1cf-5c63ded48e29","Silt/lera"), "");
      mnh.Density = 1700; mnh.HeatCapacitivity = 1950; mnh.HeatConductivity = 1.4;
      Objects.Add (new SecCapsule<MAbsNonHydratingMaterial> (mnh));
    } // end DefInit
    #endregion
  } // end of class MGroundDB 

}
