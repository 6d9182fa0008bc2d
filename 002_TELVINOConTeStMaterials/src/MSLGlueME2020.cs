/*
 * Describes a glue material by its density, dry-contents percentage and usage area per liter. From
 * these it derives the water amount per area and exposes it as ResultingWaterAmount. Setters check
 * the material's CanChange and throw ChangingWriteProtectedException when it is false. Copying
 * runs through SetTo and comparison through HasSameParameters. The two PrepareRepDescrOpen
 * overrides write the three inputs as report rows, either alone or next to an edited material's
 * values.
 */
using System.Collections.Generic;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.Materials
{
    [CanonicalTargetAttribute(
        "75781083-341C-45AB-863B-4DBA266432A6",
        Scope.CSharp)]
    public class MSLGlueME2020 : MAbsSLGlueME
    {
        private double density;
        private double dryContentsPercent;
        private double usageAreaPerLiter;

        public double Density
        {
            get
            {
                return density;
            }
            set
            {
                // Same guard as the other two setters: the value is stored only while CanChange is
                // true.
                if (CanChange)
                    density = value;
                else
                    throw new ChangingWriteProtectedException();
            }
        }

        public double DryContentsPercent
        {
            get
            {
                return dryContentsPercent;
            }
            set
            {
                if (CanChange)
                    dryContentsPercent = value;
                else
                    throw new ChangingWriteProtectedException();
            }
        }

        public double UsageAreaPerLiter
        {
            get
            {
                return usageAreaPerLiter;
            }
            set
            {
                if (CanChange)
                    usageAreaPerLiter = value;
                else
                    throw new ChangingWriteProtectedException();
            }
        }

        /// <summary>
        /// Density over 1000 gives mass per liter, dividing by area per liter gives mass per area,
        /// and that is multiplied by the non-dry share. With the defaults: 1200 / 1000 = 1.2, then
        /// / 3 = 0.4, times (100 - 77) / 100 = 0.23 gives 0.092. A UsageAreaPerLiter of zero makes
        /// the result infinite, or NaN if the density is also zero.
        /// </summary>
        public double WaterAmountPerArea
        {
            get
            {
                return (Density / 1000.0 / UsageAreaPerLiter) *
                    (100.0 - DryContentsPercent) / 100.0;
            }
        }

        /// <summary>
        /// Recomputed on every read, so it reflects any later change to the three inputs.
        /// </summary>
        public override double ResultingWaterAmount
        {
            get
            {
                return WaterAmountPerArea;
            }
        }

        protected MSLGlueME2020(CanonicalTargetAttribute ct)
            : base(ct)
        {
        }

        /// <summary>
        /// Both public constructors start from density 1200, 77 percent dry contents and a usage
        /// area of 3 per liter.
        /// </summary>
        public MSLGlueME2020()
            : base("", "")
        {
            density = 1200;
            dryContentsPercent = 77;
            usageAreaPerLiter = 3;
        }

        public MSLGlueME2020(string name, string descr)
            : base(name, descr)
        {
            density = 1200;
            dryContentsPercent = 77;
            usageAreaPerLiter = 3;
        }

        /// <summary>
        /// Starts the base with empty name and description, then SetTo copies m's base state and
        /// its three fields.
        /// </summary>
        public MSLGlueME2020(MSLGlueME2020 m)
            : base("", "")
        {
            SetTo(m);
        }

        public void SetTo(MSLGlueME2020 m)
        {
            // The base part is copied first; the three fields are then assigned directly, without
            // the CanChange check the setters make.
            base.SetTo(m);
            density = m.density;
            dryContentsPercent = m.dryContentsPercent;
            usageAreaPerLiter = m.usageAreaPerLiter;
        }

        /// <summary>
        /// True only for another MSLGlueME2020 with exactly equal density, dry contents and usage
        /// area; base data such as the name is not compared here.
        /// </summary>
        public override bool HasSameParameters(MAbsMaterial obj)
        {
#pragma warning disable IDE0038 // Använd mönster för matchning
            if (obj is MSLGlueME2020)
#pragma warning restore IDE0038 // Använd mönster för matchning
            {
                MSLGlueME2020 m = (MSLGlueME2020)obj;
                if (Density != m.Density)
                    return false;
                if (DryContentsPercent != m.DryContentsPercent)
                    return false;
                if (UsageAreaPerLiter != m.UsageAreaPerLiter)
                    return false;
                return true;
            }
            else
                return false;
        }

        public override int GetHashCode()
        {
            // Uses only the base hash and the density; dry contents and usage area do not affect
            // the hash.
            return base.GetHashCode() ^ Density.GetHashCode();
        }

        public override MAbsMaterial GetClone()
        {
            return new MSLGlueME2020(this);
        }

        /// <summary>
        /// Writes one RepOut row per input, in the order density, dry contents, usage area.
        /// </summary>
        protected override void PrepareRepDescrOpen
            (List<MIReportTextRow> listrows, int curtab)
        {
            RepOut<double>(VariableHandler.Density, Density, listrows, curtab);
            RepOut<double>(
                VariableHandler.DryContentsPercent,
                DryContentsPercent,
                listrows,
                curtab);
            RepOut<double>(
                VariableHandler.UsageAreaPerLiter,
                UsageAreaPerLiter,
                listrows,
                curtab);
        }

        protected override void PrepareRepDescrOpen
            (List<MIReportTextRow> listrows, int curtab, MAbsMaterial edited)
        {
#pragma warning disable IDE0038 // Använd mönster för matchning
            // For an edited material of another type, this writes its own rows. If the two are not
            // Equal, it then adds a "changed to:" heading and the edited material's own
            // description one tab deeper.
            if (!(edited is MSLGlueME2020))
            {
                PrepareRepDescrOpen(listrows, curtab);
                if (!Equals(edited))
                {
                    listrows.Add(MIReportTextRow.GetTextParagraph(
                        Xlator.X("ändrad till:"), curtab));
                    edited.GetRepDescr(listrows, curtab + 1, false, false);
                }
                return;
            }

            MSLGlueME2020 edite = (MSLGlueME2020)edited;
#pragma warning restore IDE0038 // Använd mönster för matchning
            // For the same type, each row shows this material's value alongside the edited one.
            RepOut<double>(VariableHandler.Density, Density, edite.Density, listrows, curtab);
            RepOut<double>(VariableHandler.DryContentsPercent, DryContentsPercent, edite.DryContentsPercent,
                listrows, curtab);
            RepOut<double>(VariableHandler.UsageAreaPerLiter, UsageAreaPerLiter, edite.UsageAreaPerLiter,
                listrows, curtab);
        }
    }
}
