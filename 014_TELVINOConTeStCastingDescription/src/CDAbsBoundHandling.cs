/*
 * Contains two boundary handling kinds built on CDAbsBoundHandling. CDAbsBoundHandlingRefWeather
 * is an abstract base for handlings tied to a CDWeather, with an optional weather protection flag
 * and temperature difference. It also holds an optional CDAbsHandlingRefWeatherME moisture object
 * that exists only when requested at construction. Its validation and report methods delegate to
 * that moisture object when present. CDBdHConstantNonAir holds a fixed temperature and a heat
 * transfer object, returns true for CanYC, CanNonYC and CanMoving and false for both Uses flags,
 * and validates only the heat transfer object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;


namespace TELVINO.ConTeSt.CastingDescription
{
    #region CDAbsBoundHandlingRefWeather
    [CanonicalTargetAttribute("CA15D995-8BD4-4B34-BE6F-5551E395C03D", Scope.All)]
    public abstract class CDAbsBoundHandlingRefWeather : CDAbsBoundHandling
    {
        /// <summary>
        /// The linked weather; Detach unregisters this handling from the weather's reference
        /// manager before clearing the link.
        /// </summary>
        CDWeather theWeather;
        bool weatherProtection;
        double wpTempDiff;

        #region Properties
        public CDWeather Weather { get { return this.theWeather; } set { this.theWeather = value; } }

        public bool IsWeatherProtected { get { return this.weatherProtection; } set { this.weatherProtection = value; } }

        public double WPTempDiff { get { return this.wpTempDiff; } set { this.wpTempDiff = value; } }

        public CDAbsHandlingRefWeatherME Moist { get; set; }
        #endregion Properties


        /// <summary>
        /// Sets Moist to null; the other fields keep their language defaults (null, false, 0.0)
        /// rather than the values the string constructor sets.
        /// </summary>
        protected CDAbsBoundHandlingRefWeather(CanonicalTargetAttribute ct) : base(ct)
        {
            this.Moist = null;
        }

        /// <summary>
        /// Starts unprotected with wpTempDiff 5.0. Moist is created only when moist is true and
        /// stays null otherwise, which changes what CheckForComputation and GetRepDescr do.
        /// </summary>
        public CDAbsBoundHandlingRefWeather(string name, bool moist)
            : base(name)
        {
            this.weatherProtection = false;
            this.wpTempDiff = 5.0;

            if (moist)
            {
                this.Moist = new CDAbsHandlingRefWeatherME();
            }
        }


        #region Hanteringen
        /// <summary>
        /// Removes this handling from the weather's reference list first, then drops the link, so
        /// the weather no longer tracks it; does nothing when no weather is selected.
        /// </summary>
        public override void Detach()
        {
            if (this.Weather != null)
            {
                this.Weather.RefManager.Detach(this);
                this.Weather = null;
            }
        }

        /// <summary>
        /// Appends messages instead of throwing, so one pass can report both a missing weather and
        /// every moisture timing problem, each prefixed with the handling name.
        /// </summary>
        public override void CheckForComputation(List<string> errors)
        {
            if (this.Weather == null)
            {
                errors.Add(String.Format("{0} : {1}", this.Name.Name, Xlator.XI("64c6683c-d424-4677-a79a-3a6fee6e46b2", "Väderlek ej vald")));
            }


            if (this.Moist != null)
            {
                this.Moist.CheckForComputation(errors, this.Name.Name);
            }


        }
        #endregion Hanteringen


        public override void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
        {
            if (this.Weather != null)
            {
                listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.XI("fe8cd23f-2bc1-4fc9-a23f-fa28c0cdcedb", "Väder: ") + this.Weather.Name.Name, curtab));
            }

            // The protection rows appear only without moisture settings; when Moist exists,
            // weatherProtection and wpTempDiff are not reported even if set.
            if (this.weatherProtection == true && this.Moist == null)
            {
                listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.XI("9b20b66d-4d5e-4277-a2fb-1a272abc6965", "Väderskydd använt."), curtab));
                listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.XI("238be0c4-753e-4097-aa0d-95340bce09ae", "Temperaturdifferens : {0}"), VariableHandler.AirTemp.FormatWithUnit(wpTempDiff)), curtab));
            }

            // Moisture rows are added last, at the same indent as the weather row.
            if (this.Moist != null)
            {
                this.Moist.GetRepDescr(listrows, curtab);
            }

        
        }
    }
    #endregion CDAbsBoundHandlingRefWeather

    #region CDBdHConstantNonAir
    [CanonicalTargetAttribute("CDFF7E34-3ADB-4B66-92B4-5A9CB39C4935", Scope.All)]
    public class CDBdHConstantNonAir : CDAbsBoundHandling
    {
        /// <summary>
        /// Fixed temperature of the boundary, set to 15.0 by the string constructor.
        /// </summary>
        private double theTemp;
        private HTCObject theHTC;

        #region Properties
        public override bool CanYC { get { return true; } }

        public override bool CanNonYC { get { return true; } }

        public override bool CanMoving { get { return true; } }

        public override bool UsesFinStrength { get { return false; } }

        public override bool UsesBdClass { get { return false; } }



        public double Temp { get { return this.theTemp; } set { this.theTemp = value; } }

        public HTCObject HTC { get { return this.theHTC; } set { this.theHTC = value; } }
        #endregion Properties

        /// <summary>
        /// Leaves theTemp at 0.0 and theHTC null, unlike the string constructor.
        /// </summary>
        protected CDBdHConstantNonAir(CanonicalTargetAttribute ct) : base(ct)
        {
        }


        /// <summary>
        /// Defaults to 15.0 and a new HTCObject, so CheckForComputation can read theHTC.IsValid
        /// without a null check on this path.
        /// </summary>
        public CDBdHConstantNonAir(string name)
            : base(name)
        {
            this.theTemp = 15.0;
            this.theHTC = new HTCObject();
        }


        #region Hanteringen
        /// <summary>
        /// Only the heat transfer object is validated; the temperature itself is accepted as is.
        /// </summary>
        public override void CheckForComputation(List<string> errors)
        {
            if (this.theHTC.IsValid == false)
            {
                errors.Add(String.Format(Xlator.XI("0b241e4e-2527-47a1-a04a-869ce0611915", "Randtyp {0} har ogiltigt övergångstal."), this.ToString()));
            }

        }
        #endregion Hanteringen

        /// <summary>
        /// Writes the temperature row, then lets the HTCObject append its own rows at the same
        /// indent.
        /// </summary>
        public override void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
        {
            listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.XI("86b9b67f-4a21-4a7e-83de-5bd423d510fa", "Temperatur: {0}"), VariableHandler.T.FormatWithUnit(this.Temp)), curtab));
            this.theHTC.GetRepDescr(listrows, curtab);
        }
    }
    #endregion CDBdHConstantNonAir
}
