/*
 * Describes a screed primer by two stored values, ZMoist and WaterAmount, which it passes
 * unchanged to the base type as ResultingZMoist and ResultingWaterAmount. Both setters check
 * CanChange and throw ChangingWriteProtectedException when it is false. SetTo copies the base part
 * and then both values, HasSameParameters compares them exactly, and the PrepareRepDescrOpen
 * overrides write them as report rows, optionally next to an edited material's values.
 */
using System.Collections.Generic;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.Materials
{
    [CanonicalTargetAttribute(
        "5E0C156C-446D-4181-9DAC-03E89DEF599D",
        Scope.CSharp)]
    public class MScreedPrimerME2020 : MAbsScreedPrimerME
    {
        private double theZMoist;
        private double waterAmount;

        public double ZMoist
        {
            get
            {
                return theZMoist;
            }
            set
            {
                // Same guard as the WaterAmount setter: the value is stored only while CanChange
                // is true.
                if (CanChange)
                    theZMoist = value;
                else
                    throw new ChangingWriteProtectedException();
            }
        }

        public double WaterAmount
        {
            get
            {
                return waterAmount;
            }
            set
            {
                if (CanChange)
                    waterAmount = value;
                else
                    throw new ChangingWriteProtectedException();
            }
        }

        /// <summary>
        /// Both Resulting properties return the stored values as they are, with no derivation.
        /// </summary>
        public override double ResultingZMoist
        {
            get
            {
                return ZMoist;
            }
        }

        public override double ResultingWaterAmount
        {
            get
            {
                return WaterAmount;
            }
        }

        protected MScreedPrimerME2020(CanonicalTargetAttribute ct)
            : base(ct)
        {
        }

        /// <summary>
        /// Both public constructors start from ZMoist 2000 and a water amount of 0.35.
        /// </summary>
        public MScreedPrimerME2020()
            : base("", "")
        {
            theZMoist = 2000;
            waterAmount = 0.35;
        }

        public MScreedPrimerME2020(string name, string descr)
            : base(name, descr)
        {
            theZMoist = 2000;
            waterAmount = 0.35;
        }

        public MScreedPrimerME2020(MScreedPrimerME2020 m)
            : base("", "")
        {
            SetTo(m);
        }

        public void SetTo(MScreedPrimerME2020 m)
        {
            // This copies through the setters, so SetTo throws ChangingWriteProtectedException if
            // this material's CanChange is false once the base part has been copied.
            base.SetTo(m);
            ZMoist = m.ZMoist;
            WaterAmount = m.WaterAmount;
        }

        /// <summary>
        /// True only for another MScreedPrimerME2020 whose ZMoist and WaterAmount are exactly equal
        /// to this one's.
        /// </summary>
        public override bool HasSameParameters(MAbsMaterial obj)
        {
#pragma warning disable IDE0038 // Använd mönster för matchning
            if (obj is MScreedPrimerME2020)
#pragma warning restore IDE0038 // Använd mönster för matchning
            {
                MScreedPrimerME2020 m = (MScreedPrimerME2020)obj;
                if (ZMoist != m.ZMoist)
                    return false;
                if (WaterAmount != m.WaterAmount)
                    return false;
                return true;
            }
            else
                return false;
        }

        public override int GetHashCode()
        {
            // XORs the base hash with both values' hashes, so materials with equal parameters and
            // equal base hashes collide as required.
            return
                base.GetHashCode() ^
                theZMoist.GetHashCode() ^
                waterAmount.GetHashCode();
        }

        public override MAbsMaterial GetClone()
        {
            return new MScreedPrimerME2020(this);
        }

        protected override void PrepareRepDescrOpen
            (List<MIReportTextRow> listrows, int curtab)
        {
            RepOut<double>(VariableHandler.ZMoist, ZMoist, listrows, curtab);
            RepOut<double>(
                VariableHandler.WaterAmount,
                WaterAmount,
                listrows,
                curtab);
        }

        protected override void PrepareRepDescrOpen
            (List<MIReportTextRow> listrows, int curtab, MAbsMaterial edited)
        {
#pragma warning disable IDE0038 // Använd mönster för matchning
            // For an edited material of another type, this writes its own two rows. If the two are
            // not Equal, it then adds a "changed to:" heading and the edited material's
            // description one tab deeper.
            if (!(edited is MScreedPrimerME2020))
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

            MScreedPrimerME2020 edite = (MScreedPrimerME2020)edited;
#pragma warning restore IDE0038 // Använd mönster för matchning
            // For the same type, each row pairs this value with the edited one.
            RepOut<double>(
                VariableHandler.ZMoist,
                ZMoist,
                edite.ZMoist,
                listrows,
                curtab);
            RepOut<double>(
                VariableHandler.WaterAmount,
                WaterAmount,
                edite.WaterAmount,
                listrows,
                curtab);
        }
    }
}
