/*
 * Represents a wind setting as a material carrying one velocity value, which also becomes part of
 * its displayed name and report output. The public velocity setter honours CanChange from the base
 * material and otherwise throws ChangingWriteProtectedException. The internal constructor and
 * SetTo assign the field directly. Copying goes through SetTo, which lets the base copy its own
 * state before the velocity.
 */
using System;
using System.Collections.Generic;

using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.Materials
{
    [CanonicalTargetAttribute("BFB35F0E-3047-4E8E-9757-0E1B1577BB0A")]
    public class MWind : MAbsMaterial
    {
        protected MWind(CanonicalTargetAttribute ct) : base(ct) { }

        /// <summary>
        /// Starts at 1.0 when the parameterless constructor is used.
        /// </summary>
        double windVelocity = 1.0;
        public double Velocity
        {
            get { return windVelocity; }
            set { if (CanChange) windVelocity = value; else throw new ChangingWriteProtectedException(); }
        }

        public MWind() { }
        internal MWind(string name, string descr, double velocity = 1.0)
            : base(name, descr)
        {
            windVelocity = velocity;
        }

        public MWind(MWind m)
        {
            SetTo(m);
        }
        public void SetTo(MWind m)
        {
            base.SetTo(m);
            windVelocity = m.windVelocity;
        }

        public override string Name
        {
            get
            {
                // Appends " [~", the velocity formatted with its unit, and "]" to the base name,
                // so Name changes whenever the velocity does.
                return base.Name + string.Format(" [~{0}]", VariableHandler.WindVelocity.FormatWithUnit(windVelocity));
            }
        }

        /// <summary>
        /// Kopiera aktuellt objekt
        /// </summary>
        /// <returns>Materialkopia med alla inställningar från original</returns>
        public override MAbsMaterial GetClone()
        {
            return new MWind(this);
        }

        /// <summary>
        /// Only velocity is compared; two winds with different names but the same velocity match.
        /// </summary>
        public override bool HasSameParameters(MAbsMaterial obj)
        {
            if (obj is MWind)
            {
                MWind wind = (MWind)obj;
                return (Velocity == wind.Velocity);
            }
            else
                return false;
        }

        public override int GetHashCode()
        {
            // Mixes the velocity's hash into the base hash.
            return base.GetHashCode() ^ windVelocity.GetHashCode();
        }

        protected override void PrepareRepDescrOpen(List<MIReportTextRow> listrows, int curtab)
        {
            listrows.Add(MIReportTextRow.GetTextParagraph(Name, curtab));
        }

        /// <summary>
        /// edited must be an MWind, since the cast throws InvalidCastException otherwise. The extra
        /// lines appear only when this.Equals(edited) is false.
        /// </summary>
        protected override void PrepareRepDescrOpen(List<MIReportTextRow> listrows, int curtab, MAbsMaterial edited)
        {
            PrepareRepDescrOpen(listrows, curtab);
            if (!this.Equals(edited))
            {
                listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.XI("6409cbff-e90d-4e5e-a2ef-eb550979d7d3", "ändrad till:"), curtab));
                ((MWind)edited).PrepareRepDescrOpen(listrows, curtab+1);
            }
        }
    }
}
