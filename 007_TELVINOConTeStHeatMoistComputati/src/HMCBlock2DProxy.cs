/*
 * Stands in for a 2D block with a 1D column of HMCElement1D laid along y, from the lower to the
 * upper edge of the block's bounding rectangle. SetUp puts each boundary that has a heat or
 * moisture condition on the lower end (index 0) or the upper end (index 1), depending on which
 * edge its middle is nearer. It then meshes the column and attaches those boundaries to the first
 * and last 1D elements. Porosity, top temperature, saturation and added top moisture are all
 * answered from the 1D list. SetUp must therefore run before any of those members are used, since
 * they read ListElements1D, Bound and BoundME.
 */
using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Mesh;
using TELVINO.ConTeSt.FloatGeometry2D;
using System.Linq;

namespace TELVINO.ConTeSt.HeatMoistComputation
{
    public class HMCBlock2DProxy : HMCBlock
    {
        // Plats för lösningsegenskap: Elementen i vektordimensionen
        public List<HMCElement1D> ListElements1D { get; private set; }
        // Lägre y-värdet för elementen
        public double MinY { get; private set; }
        // Högre y-värdet för elementen
        public double MaxY { get; private set; }
        /// <summary>
        /// Moisture boundaries at the lower end (0) and the upper end (1). They are filled only for
        /// moist blocks and stay null at an end that has none.
        /// </summary>
        private HMCBoundary[] BoundME;
        /// <summary>
        /// Heat boundaries at the lower end (0) and the upper end (1), or null where the end has no
        /// heat condition.
        /// </summary>
        private HMCAbsBoundary[] Bound;

        public override bool HasEnoughPorosity
        {
            get { return ListElements1D.All((m) => { return m.HasEnoughPorosity; }); }
        }

        public override double TopTemp
        {
            // The column is built upward from MinY, so the last element is the one at MaxY.
            get { return ListElements1D.Last().TopTemp; }
        }

        public HMCBlock2DProxy(MHMBlock mb, CDBlock cdb, HMCHeatMoistComp hc)
            : base(mb, cdb, hc)
        {
        }

        protected override HMCElement GetNewElement(MHMElement mel)
        {
            return new HMCElement2DProxy(this, mel);
        }

        public override void SetUp()
        {
            base.SetUp();

            GRect rr = MBlock.BoundRect;
            MinY = rr.EdgeLower.Middle.Y;
            MaxY = rr.EdgeUpper.Middle.Y;
            Bound = new HMCAbsBoundary[2];
            BoundME = new HMCBoundary[2];
            foreach (CDBlockBound cdbl in CBlock.Boundaries)
            {
                if (IsMoist && HeatComp.BoundaryMapping[cdbl.TheBoundary.Boundary].BCME != null)
                {
                    double y = cdbl.TheBoundary.Boundary.Middle.Y;
                    // Ties go to the upper end because the comparison is strict. Example: MinY 0
                    // and MaxY 0.3 with the boundary middle at 0.15 gives index 1. A later
                    // boundary on the same end overwrites an earlier one.
                    if (Math.Abs(y - MinY) < Math.Abs(MaxY - y))
                        BoundME[0] = HeatComp.BoundaryMapping[cdbl.TheBoundary.Boundary];
                    else
                        BoundME[1] = HeatComp.BoundaryMapping[cdbl.TheBoundary.Boundary];
                }
                if (HeatComp.BoundaryMapping[cdbl.TheBoundary.Boundary].BC != null)
                {
                    double y = cdbl.TheBoundary.Boundary.Middle.Y;
                    if (Math.Abs(y - MinY) < Math.Abs(MaxY - y))
                        Bound[0] = HeatComp.BoundaryMapping[cdbl.TheBoundary.Boundary];
                    else
                        Bound[1] = HeatComp.BoundaryMapping[cdbl.TheBoundary.Boundary];
                }
            }
            ListElements1D = new List<HMCElement1D>();
            double l = MaxY - MinY;
            // Layers up to 5 cm get uniform elements and no refinement at the ends. Example: l =
            // 0.012 gives (int)2.4 = 2, which is raised to 5 elements of 0.0024 each.
            if (l <= 0.05)
            {
                // Upp till 5cm tjocklek: 5mm elementlängd...
                int num = (int)(l / 0.005);
                // ...men minst 5 stycken
                num = Math.Max(num, 5);
                double d = l / num;
                double x = MinY;
                for (int i = 0; i < num; i++)
                {
                    ListElements1D.Add(new HMCElement1D(x, x + d, ListElements[0].MElement.WakeupTime, this));
                    x += d;
                }
            }
            else
            {
                // Each end that has a boundary reserves 0.02 for four 5 mm elements. The rest is
                // split into elements of about 1 cm. Example: l = 0.255 with both ends bound gives
                // a = 0.215, num = 21 and d ≈ 0.01024.
                double a = l;
                if (Bound[0] != null || BoundME[0] != null)
                    a -= 0.02;
                if (Bound[1] != null || BoundME[1] != null)
                    a -= 0.02;
                // Upp till 1cm elementlängd...
                int num = (int)(a / 0.01);
                // ...men minst 1 stycken
                num = Math.Max(num, 1);
                double d = a / num;
                double x = MinY;
                if (Bound[0] != null || BoundME[0] != null)
                {
                    // Four elements of 0.005 fill exactly the 0.02 reserved above.
                    for (int j = 0; j < 4; j++)
                    {
                        ListElements1D.Add(new HMCElement1D(x, x + 0.005, ListElements[0].MElement.WakeupTime, this));
                        x += 0.005;
                    }
                }
                for (int i = 0; i < num; i++)
                {
                    ListElements1D.Add(new HMCElement1D(x, x + d, ListElements[0].MElement.WakeupTime, this));
                    x += d;
                }
                if (Bound[1] != null || BoundME[1] != null)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        ListElements1D.Add(new HMCElement1D(x, x + 0.005, ListElements[0].MElement.WakeupTime, this));
                        x += 0.005;
                    }
                }
            }
            // Only the two end elements get boundary references. A null is stored where that end
            // has no condition.
            ListElements1D.First().Bounds[0] = Bound[0];
            ListElements1D.First().BoundsME[0] = BoundME[0];
            ListElements1D.Last().Bounds[1] = Bound[1];
            ListElements1D.Last().BoundsME[1] = BoundME[1];
        }

        public override bool IsIndoor
        {
            get 
            {
                // The block counts as indoor unless some end's heat condition reports that it is
                // not indoor. With no heat boundaries at all it is indoor.
                if (Bound[0] != null && Bound[0].BC != null &&
                    !Bound[0].BC.IsIndoor)
                    return false;
                if (Bound[1] != null && Bound[1].BC != null &&
                    !Bound[1].BC.IsIndoor)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Walks from the top element downward and adds up the water each one takes in Saturate. It
        /// stops once the sum reaches maxwaterperm2 and returns what is left, which can be
        /// negative. Example: max 2 with elements taking 1.5 and then 1.0 stops at 2.5 and returns
        /// -0.5.
        /// </summary>
        public override double SaturateFromAbove(double targetfi, double maxwaterperm2)
        {
            double retwater = 0;
            for (int i = ListElements1D.Count - 1; i >= 0; i--)
            {
                if (retwater >= maxwaterperm2)
                    break;
                retwater += ListElements1D[i].Saturate(targetfi);
            }

            return maxwaterperm2 - retwater;
        }

        public override void AddTopMostElementZMoist(double zmoist)
        {
            ListElements1D.Last().AdditionalZMoist += zmoist;
        }
    }
}
