using System;
using System.Linq;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.Materials
{
  // 2013-12-16
  [CanonicalTarget("D2E566C0-1500-44C1-8E26-A51630D2F8FD", Scope.UserAndBag)]
  public class MGenInsLayersDB : MAbsDatabase<MAbsInsLayer>
  {
    #region constructor / destructor

    protected MGenInsLayersDB(CanonicalTargetAttribute ct) : base (ct) { }

    /// <summary>
    /// Creates empty framework instance with default name.
    /// </summary>
    public MGenInsLayersDB() : base(MDBTypeEnum.GenInsLayers) {}

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="db">Object to copy from.</param>
    public MGenInsLayersDB (MGenInsLayersDB db): base(db) {}

    #endregion

    #region initialization

    /// <summary>
    /// Clones this instance.
    /// </summary>
    /// <returns>Cloned instance.</returns>
    public override Object Clone ()
		{
			return new MGenInsLayersDB(this);
		}

		/// <summary>
		/// Default initialization.
		/// </summary>
		public void DefInit ()
		{
      // The arguments are thickness in metres and conductivity. For example, wood at 0.05 m and
      // 0.14 gives a resulting HTC of 0.14/0.05 = 2.8.
      Objects.Add (new Misc.Security.SecCapsule<MAbsInsLayer> (new MInsLayer2013 (
        "Trä","", 0.05, 0.14)));
      // Steel and aluminium are thin (0.003 m) but highly conductive, so their resulting HTC is
      // about 15000 and 67333. They act almost as no insulation at all.
      Objects.Add(new Misc.Security.SecCapsule<MAbsInsLayer>(new MInsLayer2013 (
        "Stål", "", 0.003, 45)));
      Objects.Add(new Misc.Security.SecCapsule<MAbsInsLayer>(new MInsLayer2013 (
        "Aluminium", "", 0.003, 202)));
      // The two 0.05 m insulating layers give an HTC of 0.72 and 1.1 respectively.
      Objects.Add(new Misc.Security.SecCapsule<MAbsInsLayer>(new MInsLayer2013 (
        "Expanderad polyetylen", "", 0.05, 0.036)));
      Objects.Add(new Misc.Security.SecCapsule<MAbsInsLayer>(new MInsLayer2013 (
        "Mineralull", "", 0.05, 0.055)));
		} // end DefInit

		#endregion

	} // end of class MGenInsLayersDB 

}
