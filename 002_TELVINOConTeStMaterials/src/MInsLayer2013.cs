using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Materials
{
  // 2013-12-16
  [CanonicalTarget("7C9F875D-10B4-4C32-AD4C-09B496D16EB4", Scope.UserAndBag)]
	public class MInsLayer2013 : MAbsInsLayer
	{
		#region public properties

    /// <summary>
    /// The thickness is the divisor in ResultingHTC, so a value of zero gives infinity or NaN
    /// whenever HTCOnly is false.
    /// </summary>
    double layerThickness = 1.0;
		/// <summary>
		/// Gets or sets thickness of layer.
		/// </summary>
    /// <exception cref="TELVINO.ConTeSt.MiscNoSer.ChangingWriteProtectedException">Thrown when CanChange is false.</exception>
		public double LayerThickness	{
      get {
        return layerThickness;
      }
      set {
        if (CanChange) layerThickness = value;
        else throw new MiscNoSer.ChangingWriteProtectedException();
      }
		} // end LayerThickness

    
    double heatConductivity = 1.0;
    /// <summary>
		/// Gets or sets heat conductivity of layer.
		/// </summary>
    /// <exception cref="TELVINO.ConTeSt.MiscNoSer.ChangingWriteProtectedException">Thrown when CanChange is false.</exception>
		public double HeatConductivity {
      get {
        return heatConductivity;
      }
      set {
        if (CanChange) heatConductivity = value;
        else throw new MiscNoSer.ChangingWriteProtectedException();
      }
		} // end HeatConductivity
    
		double heatTransferCoefficient = 1.0;
		/// <summary>
		/// Gets or sets heat transfer coefficient of layer.
		/// </summary>
    /// <exception cref="TELVINO.ConTeSt.MiscNoSer.ChangingWriteProtectedException">Thrown when CanChange is false.</exception>
		public double HeatTransferCoefficient	{
      get {
        return heatTransferCoefficient;
      }
      set {
        if (CanChange) heatTransferCoefficient = value;
        else throw new MiscNoSer.ChangingWriteProtectedException();
      }
		} // end HeatTransferCoefficient

		/// <summary>
		/// Selects the mode. When true, only heatTransferCoefficient is used; when false, only
		/// thickness and conductivity are used. The fields for the inactive mode keep their old
		/// values.
		/// </summary>
		bool htcOnly;
    /// <summary>
		/// Gets or sets heat transfer coefficient only for layer.
		/// </summary>
    /// <exception cref="TELVINO.ConTeSt.MiscNoSer.ChangingWriteProtectedException">Thrown when CanChange is false.</exception>
		public bool HTCOnly	{
      get {
        return htcOnly;
      }
      set {
        if (CanChange) htcOnly = value;
        else throw new MiscNoSer.ChangingWriteProtectedException();
      }
		} // end HTCOnly

    /// <summary>
    /// Gets resulting heat transfer coefficient.
    /// </summary>
    public override double ResultingHTC {
			get {
				// For example, a thickness of 0.05 and a conductivity of 0.036 give 0.72.
				return HTCOnly ? HeatTransferCoefficient : HeatConductivity/LayerThickness;
			} // end get
		} // end ResultingHTC

    #endregion

    #region constructor / destructor

    protected MInsLayer2013 (CanonicalTargetAttribute ct) : base(ct) { }

    /// <summary>
    /// Empty parameterless constructor.
    /// </summary>
    public MInsLayer2013 () : base("", "") {
      // The default is HTC mode with a coefficient of 30. The thickness and conductivity values of
      // 1.0 are only used if the mode is later switched.
      htcOnly = true;
      layerThickness = 1.0;
      heatConductivity = 1.0;
      heatTransferCoefficient = 30.0;
    }

		/// <summary>
		/// Standard constructor.
		/// </summary>
    /// <param name="name">Name of MInsLayer.</param>
    /// <param name="descr">Description.</param>
    /// <param name="thick">Thickness.</param>
    /// <param name="cond">Heat conductivity.</param>
		public MInsLayer2013 (String name, String descr, double thick, double cond)
      : base(name, descr) {
      htcOnly = false;
      layerThickness = thick;
      heatConductivity = cond;
		}

    /// <summary>
    /// Constructor with heat transport coefficient as a parameter.
    /// </summary>
    /// <param name="name">Name of MInsLayer.</param>
    /// <param name="descr">Description.</param>
    /// <param name="htc">Heat transport coefficient.</param>
    public MInsLayer2013(String name, String descr, double htc)
      : base(name, descr) {
      htcOnly = true;
      heatTransferCoefficient = htc;
    }

		/// <summary>
		/// Copy constructor.
		/// </summary>
    /// <param name="il">MInsLayer source object.</param>
    public MInsLayer2013 (MInsLayer2013 il) : base (il.Name, il.Description) {
      SetTo(il);
		}

    #endregion

    #region prog IF

    /// <summary>
    /// Writes the fields directly, bypassing CanChange, so copying works even into a
    /// write-protected instance. All four fields are copied, including those of the inactive mode.
    /// </summary>
    public void SetTo(MInsLayer2013 il) {
      base.SetTo(il);
      htcOnly = il.htcOnly;
      layerThickness = il.layerThickness;
      heatConductivity = il.heatConductivity;
      heatTransferCoefficient = il.heatTransferCoefficient;
    }

		/// <summary>
		/// Sets by thickness and conductivity.
		/// </summary>
		/// <param name="thickness">Thickness.</param>
    /// <param name="conductivity">Heat conductivity.</param>
    /// <exception cref="TELVINO.ConTeSt.MiscNoSer.ChangingWriteProtectedException">Thrown when CanChange is false.</exception>
		public void Set ( double thickness, double conductivity)
		{
      // The check runs before any field changes, so a refused call leaves the layer unchanged.
      if (!CanChange) throw new MiscNoSer.ChangingWriteProtectedException();

			htcOnly = false;
			layerThickness = thickness;
			heatConductivity = conductivity;
		} // end Set

		/// <summary>
		/// Sets by HTC.
		/// </summary>
		/// <param name="htc">Heat transport coefficient.</param>
    /// <exception cref="TELVINO.ConTeSt.MiscNoSer.ChangingWriteProtectedException">Thrown when CanChange is false.</exception>
		public void Set (double htc)
		{
      if (!CanChange) throw new MiscNoSer.ChangingWriteProtectedException();
      
			htcOnly = true;
			heatTransferCoefficient = htc;
		} // end Set

		#endregion

    #region from MAbsMaterial

    /// <summary>
    /// Gets clone.
    /// </summary>
    /// <returns>Cloned MAbsMaterial instance.</returns>
    public override MAbsMaterial GetClone()
    {
      return new MInsLayer2013(this);
    } // end GetClone

    /// <summary>
    /// Checks equality with another instance of MAbsMaterial.
    /// </summary>
    /// <param name="obj">Another instance of MAbsMaterial.</param>
    /// <returns>True if parameters are the same.</returns>
    public override Boolean HasSameParameters(MAbsMaterial obj)
    {
      if (obj is MInsLayer2013)
      {
        MInsLayer2013 mobj = (MInsLayer2013)obj;
        // The modes must match; then only the parameters of that mode are compared, so
        // stale fields of the inactive mode are ignored.
        if (HTCOnly != mobj.HTCOnly) return false;
        if (HTCOnly) return HeatTransferCoefficient == mobj.HeatTransferCoefficient;
        else return (LayerThickness == mobj.LayerThickness) && (HeatConductivity == mobj.HeatConductivity);
      }
      else return false;
    } // end HasSameParameters

    /// <summary>
    /// Gets hashed instance code.
    /// </summary>
    /// <returns>Hash code.</returns>
    public override Int32 GetHashCode()
    {
      // The hash uses the same per-mode fields as HasSameParameters, so the values of the inactive
      // mode do not affect it.
      if (HTCOnly) return base.GetHashCode() ^ HeatTransferCoefficient.GetHashCode();
      else return base.GetHashCode() ^ layerThickness.GetHashCode() ^ heatConductivity.GetHashCode();
    } // end GetHashCode

    #endregion

    #region specific imlementation of MAbsMaterial

    public override String Name {
      get {
        // In thickness mode the formatted thickness is appended, for example "Trä 50 mm", so
        // same-named layers of different thickness can be told apart in lists.
        if (HTCOnly) return base.Name;
        else return string.Format ("{0} {1}", base.Name,VariableHandler.Thickness.FormatWithUnit(layerThickness));
      }
    }

    protected override void PrepareRepDescrOpen(List<MIReportTextRow> listrows, int curtab) {
      if (HTCOnly) {
        listrows.Add (MIReportTextRow.GetTextParagraph (
          String.Format ("{0} : {1}", VariableHandler.HTC.Name, VariableHandler.HTC.FormatWithUnit (heatTransferCoefficient)), curtab));
      }
      else {
        listrows.Add (MIReportTextRow.GetTextParagraph (
          String.Format (Xlator.XI ("095c3915-4fa0-44f4-a5fb-d10d62f78f79","{0} : {1} och {2} : {3}"),   
            VariableHandler.Thickness.Name, VariableHandler.Thickness.FormatWithUnit (layerThickness),
            VariableHandler.HeatCond.Name, VariableHandler.HeatCond.FormatWithUnit (heatConductivity)), curtab));
      }
    } // end PrepareRepDescrOpen

    protected override void PrepareRepDescrOpen(List<MIReportTextRow> listrows, int curtab, MAbsMaterial edited) {
      PrepareRepDescrOpen (listrows, curtab);

      // When the edited material differs, its own description is written one tab level deeper
      // under an "ändrad till:" line.
      if (!this.Equals(edited)) {
        listrows.Add (MIReportTextRow.GetTextParagraph (Xlator.XI ("19753b28-de52-4867-8caa-b72a796e3c3a","ändrad till:"), curtab));
        
        edited.GetRepDescr (listrows, curtab + 1, false, false);
      }
    }

    #endregion
	} // end of class MInsLayer2013 

}
