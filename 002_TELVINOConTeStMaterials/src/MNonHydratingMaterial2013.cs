using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Materials
{
  [CanonicalTarget("3623BF2F-E714-4132-9702-15C3E95EE313", Scope.UserAndBag)]
	public class MNonHydratingMaterial2013 : MAbsNonHydratingMaterial
	{
    #region public properties

    /// <summary>
    /// The density, heat capacity and conductivity fields default to 0 until a constructor sets
    /// them. The public constructors set 1000, 1000 and 3.0.
    /// </summary>
    double theDensity;
    /// <summary>
    /// Gets or sets density of material.
    /// </summary>
    /// <exception cref="TELVINO.ConTeSt.MiscNoSer.ChangingWriteProtectedException">Thrown when CanChange is false.</exception>
    public double Density	{
      get { return theDensity;}
      set {if (CanChange) theDensity = value; else throw new MiscNoSer.ChangingWriteProtectedException();}
		} // end Density

    double heatCapacitivity;
    /// <summary>
    /// Gets or sets heat capacitivity of material.
    /// </summary>
    /// <exception cref="TELVINO.ConTeSt.MiscNoSer.ChangingWriteProtectedException">Thrown when CanChange is false.</exception>
    public double HeatCapacitivity {
			get { return heatCapacitivity;}
      set {if (CanChange) heatCapacitivity = value; else throw new MiscNoSer.ChangingWriteProtectedException();}
		} // end HeatCapacitivity

    double heatConductivity;
    /// <summary>
    /// Gets or sets heat conductivity of material.
    /// </summary>
    /// <exception cref="TELVINO.ConTeSt.MiscNoSer.ChangingWriteProtectedException">Thrown when CanChange is false.</exception>
    public double HeatConductivity {
      get { return heatConductivity;}
      set {if (CanChange) heatConductivity = value; else throw new MiscNoSer.ChangingWriteProtectedException();}
		} // end HeatConductivity

    bool hasMoistTransp;

    /// <summary>
    /// Gets or sets wether moisture transport is supported.
    /// </summary>
    public bool HasMoistTransp {
      get { return hasMoistTransp; }
      set {
        if (CanChange) hasMoistTransp = value;
        else throw new MiscNoSer.ChangingWriteProtectedException();
      }
    } // end HasMoistTransp

    /// <summary>
    /// This value is kept even when HasMoistTransp is false, and it is only compared or reported
    /// when that flag is true.
    /// </summary>
    double moistTransp = 2.5E-5;

    /// <summary>
    /// Gets or sets moisture transport.
    /// </summary>
    public Double MoistTransp {
      get { return moistTransp; }
      set {
        if (CanChange) moistTransp = value;
        else throw new MiscNoSer.ChangingWriteProtectedException();
      }
    } // end MoistTransp

    #endregion

    #region SupportMech / SupportHum

    /// <summary>
    /// True if this MAbsMaterial supports moisture transmission.
    /// </summary>
    public override Boolean SupportMoistTransp { get { return HasMoistTransp; } }

    #endregion

    #region constructor / destructor

    protected MNonHydratingMaterial2013 (CanonicalTargetAttribute ct) : base(ct) { }

		/// <summary>
    /// Default constructor (with empty name and description).
		/// </summary>
    public MNonHydratingMaterial2013 () : base("", "")
		{
      theDensity = 1000.0;
			heatCapacitivity = 1000.0;				
			heatConductivity = 3.0;				
		}

		/// <summary>
		/// Constructor with name and description.
		/// </summary>
    /// <param name="name">Name of material.</param>
    /// <param name="descr">Description of material.</param>
    public MNonHydratingMaterial2013 (String name, String descr)
      : base (name, descr)
		{
      theDensity = 1000.0;
			heatCapacitivity = 1000.0;				
			heatConductivity = 3.0;				
		}

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="m">Object to copy from.</param>
    public MNonHydratingMaterial2013 (MNonHydratingMaterial2013 m)
      : base("", "")
    {
      // Copies through the public setters, which throw ChangingWriteProtectedException if the new
      // instance's CanChange is false after base.SetTo.
      SetTo (m);
    }

    #endregion
    
    #region prog IF

    public void SetTo(MNonHydratingMaterial2013 m)
    {
      base.SetTo(m);
      Density = m.Density;
      HeatCapacitivity = m.HeatCapacitivity;
      HeatConductivity = m.HeatConductivity;
      HasMoistTransp = m.HasMoistTransp;
      MoistTransp = m.MoistTransp;  
    }

    #endregion

    #region SupportMech / SupportHum

    /// <summary>
    /// True if this MAbsMaterial supports mechanical parameters.
    /// </summary>
    public override bool SupportMech { get { return false; } }


    /// <summary>
    /// True if this MAbsMaterial supports humidity parameters.
    /// </summary>
    public override Boolean SupportHum { get { return false; } }


    #endregion

    #region from MAbsMaterial

    /// <summary>
    /// Checks equality with another instance of MAbsMaterial.
    /// </summary>
    /// <param name="obj">Another instance of MAbsMaterial.</param>
    /// <returns>True if parameters are the same.</returns>
    public override Boolean HasSameParameters(MAbsMaterial obj)
		{
      if (obj is MNonHydratingMaterial2013)
      {
        MNonHydratingMaterial2013 mobj = (MNonHydratingMaterial2013)obj;
        if (Density != mobj.Density) return false;
        if (HeatCapacitivity != mobj.HeatCapacitivity) return false;
        if (HeatConductivity != mobj.HeatConductivity) return false;
        if (HasMoistTransp != mobj.HasMoistTransp) return false;
        // The moisture value is compared only when transport is enabled, so a stale MoistTransp
        // does not make two materials differ.
        if (HasMoistTransp && MoistTransp != mobj.MoistTransp) return false;
        return true;
      }
      else return false;
		} // end HasSameParameters

    /// <summary>
    /// Overriden GetHashCode.
    /// </summary>
    /// <returns>Hash code.</returns>
    public override Int32 GetHashCode()
		{
			// MoistTransp and HasMoistTransp are left out of the hash. Materials that are equal
			// under HasSameParameters still hash alike, because these fields only narrow equality.
			return base.GetHashCode ()
				^ theDensity.GetHashCode ()
				^ heatCapacitivity.GetHashCode ()
        ^ heatConductivity.GetHashCode ();
		} // end GetHashCode

    /// <summary>
    /// Returns clone.
    /// </summary>
    /// <returns>Cloned instance.</returns>
    public override MAbsMaterial GetClone()
    {
      return new MNonHydratingMaterial2013(this);
    } // end GetClone

    protected override void PrepareRepDescrOpen(List<MIReportTextRow> listrows, int curtab) {

      this.RepOut(VariableHandler.Density, theDensity, listrows, curtab);
      this.RepOut(VariableHandler.HeatCap, heatCapacitivity, listrows, curtab);
      this.RepOut(VariableHandler.HeatCond, heatConductivity, listrows, curtab);

      // The moisture line appears only when transport is enabled, matching the equality rule.
      if (HasMoistTransp) {
        this.RepOut(VariableHandler.MoistTransp, moistTransp, listrows, curtab);
      }

    }

    protected override void PrepareRepDescrOpen(List<MIReportTextRow> listrows, int curtab, MAbsMaterial edited) {

      MNonHydratingMaterial2013 second = edited as MNonHydratingMaterial2013;

      // For the same type, each property is reported as an original and edited pair. For a
      // different type, the full own description is followed by the edited one.
      if (second != null) {
        // second is already of this type, so this cast always succeeds.
        MNonHydratingMaterial2013 secnh = (MNonHydratingMaterial2013)second;

        this.RepOut(VariableHandler.Density, theDensity, secnh.theDensity, listrows, curtab);
        this.RepOut(VariableHandler.HeatCap, heatCapacitivity,secnh.heatCapacitivity, listrows, curtab);
        this.RepOut(VariableHandler.HeatCond, heatConductivity, secnh.heatConductivity, listrows, curtab);

        if (HasMoistTransp) {
          this.RepOut(VariableHandler.MoistTransp, moistTransp, secnh.moistTransp, listrows, curtab);
        }

      }
      else {

        PrepareRepDescrOpen (listrows, curtab);

        if (!Equals (edited)) {
          listrows.Add (MIReportTextRow.GetTextParagraph (Xlator.XI ("43133a5f-f680-40e2-a86c-82f532b54746", "ändrad till:"), curtab));
          edited.GetRepDescr (listrows, curtab + 1, false, false);
        }
      }
    } // end PrepareRepDescrOpen

    #endregion
  } // end of class MNonHydratingMaterial2013 

}
