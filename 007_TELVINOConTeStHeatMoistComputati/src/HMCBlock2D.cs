/*
 * Builds a block from 2D elements: each mesh element becomes an HMCElement2D, and the block's top
 * temperature is taken from the element with the greatest TopY.
 */
using System.Linq;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Mesh;

namespace TELVINO.ConTeSt.HeatMoistComputation
{
    public class HMCBlock2D : HMCBlock
    {
        public HMCBlock2D(MHMBlock mb, CDBlock cdb, HMCHeatMoistComp hc)
            : base(mb, cdb, hc)
        {
        }

        /// <summary>
        /// Temperature at the block's highest node.
        /// </summary>
        public override double TopTemp
        {
            get { return ListElements.Cast<HMCElement2D>().OrderByDescending(x => x.TopY).First().TopTemp; }
        }

        protected override HMCElement GetNewElement(MHMElement mel)
        {
            return new HMCElement2D(this, mel);
        }
    }
}
