/*
 * Describes a surface layer by a moisture value ZMoist and a heat transfer value HTC. It exposes
 * HTC unchanged as ResultingHTC and the reciprocal of ZMoist as ResultingMTC. Setters check
 * CanChange and throw ChangingWriteProtectedException when it is false. SetTo, HasSameParameters
 * and the PrepareRepDescrOpen overrides handle copying, exact comparison and report rows for these
 * two values.
 */
using System.Collections.Generic;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.Materials
{
    [CanonicalTargetAttribute(
        "946E2064-FDEA-4E42-8998-2433A9B1E3B5",
        Scope.CSharp)]
    public class MSurfaceLayerME2020 : MAbsSurfaceLayerME
    {
        private double theZMoist;
        private double hTC;

        public double ZMoist
        {
            get
            {
                return theZMoist;
            }
            set
            {
                // Same guard as the HTC setter: the value is stored only while CanChange is true.
                if (CanChange)
                    theZMoist = value;
                else
                    throw new ChangingWriteProtectedException();
            }
        }

        public double HTC
        {
            get
            {
                return hTC;
            }
            set
            {
                if (CanChange)
                    hTC = value;
                else
                    throw new ChangingWriteProtectedException();
            }
        }

        public override double ResultingHTC
        {
            get
            {
                return HTC;
            }
        }

        /// <summary>
        /// Computed as the reciprocal on every read: the default ZMoist of 2000000 gives 1 /
        /// 2000000 = 5E-7, and a ZMoist of zero gives positive infinity.
        /// </summary>
        public override double ResultingMTC
        {
            get
            {
                return 1.0 / ZMoist;
            }
        }

        protected MSurfaceLayerME2020(CanonicalTargetAttribute ct)
            : base(ct)
        {
        }

        /// <summary>
        /// Both public constructors start from ZMoist 2000000 and HTC 10.
        /// </summary>
        public MSurfaceLayerME2020()
            : base("", "")
        {
            theZMoist = 2000000;
            hTC = 10;
        }

        public MSurfaceLayerME2020(string name, string descr)
            : base(name, descr)
        {
            theZMoist = 2000000;
            hTC = 10;
        }

        public MSurfaceLayerME2020(MSurfaceLayerME2020 m)
            : base("", "")
        {
            SetTo(m);
        }

        public void SetTo(MSurfaceLayerME2020 m)
        {
            // This copies through the setters, so it throws ChangingWriteProtectedException if
            // this layer's CanChange is false once the base part has been copied.
            base.SetTo(m);
            ZMoist = m.ZMoist;
            HTC = m.HTC;
        }

        /// <summary>
        /// True only for another MSurfaceLayerME2020 with exactly equal ZMoist and HTC.
        /// </summary>
        public override bool HasSameParameters(MAbsMaterial obj)
        {
#pragma warning disable IDE0038 // Använd mönster för matchning
            if (obj is MSurfaceLayerME2020)
#pragma warning restore IDE0038 // Använd mönster för matchning
            {
                MSurfaceLayerME2020 m = (MSurfaceLayerME2020)obj;
                if (ZMoist != m.ZMoist)
                    return false;
                if (HTC != m.HTC)
                    return false;
                return true;
            }
            else
                return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode() ^ theZMoist.GetHashCode() ^ hTC.GetHashCode();
        }

        public override MAbsMaterial GetClone()
        {
            return new MSurfaceLayerME2020(this);
        }

        protected override void PrepareRepDescrOpen
            (List<MIReportTextRow> listrows, int curtab)
        {
            RepOut<double>(VariableHandler.ZMoist, ZMoist, listrows, curtab);
            // The HTC value is reported under the HeatCond variable's name, unit and format.
            RepOut<double>(VariableHandler.HeatCond, hTC, listrows, curtab);
        }

        protected override void PrepareRepDescrOpen
            (List<MIReportTextRow> listrows, int curtab, MAbsMaterial edited)
        {
#pragma warning disable IDE0038 // Använd mönster för matchning
            // For an edited material of another type, this writes its own rows. If the two are not
            // Equal, it then adds a "changed to:" heading and the edited material's description
            // one tab deeper.
            if (!(edited is MSurfaceLayerME2020))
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

            MSurfaceLayerME2020 edite = (MSurfaceLayerME2020)edited;
#pragma warning restore IDE0038 // Använd mönster för matchning
            // For the same type, each row pairs this layer's value with the edited one.
            RepOut<double>(
                VariableHandler.ZMoist,
                ZMoist,
                edite.ZMoist,
                listrows,
                curtab);
            RepOut<double>(
                VariableHandler.HeatCond,
                hTC,
                edite.hTC,
                listrows, curtab);
        }
    }
}
