/*
 * Reshapes the geometry's first block into a regular polygon whose vertex count and radius come
 * from the SizeManager entries "c" and "r". The vertex changes are bracketed by the geometry's
 * SetEditMode and CommitEdit. The count is truncated to an integer by the cast.
 */
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.Serialization;
using System;

namespace TELVINO.ConTeSt.StructureGeometry
{
    [CanonicalTarget("F7FCC3AB-D280-4B24-BD52-B443546F8329", Scope.Structure)]
    public class SGGeneratorColumn01 : SGGeneratorAbs
    {
        public override void Generate(SGGeometry geo)
        {
            int cnt = (int)geo.SizeManager["c"];
            double rad = geo.SizeManager["r"];

            SGBlock theBlock = geo.Blocks[0];
            geo.SetEditMode();
            int i = 0;
            // Surplus vertices are dropped from the end and missing ones are appended as new base
            // points at the origin, so exactly cnt remain.
            while (theBlock.Count > cnt)
                theBlock.VertexPoints.RemoveAt(theBlock.Count-1);
            while (theBlock.Count < cnt)
                theBlock.VertexPoints.Add(geo.AddBasePointInEdit(new GPoint(0, 0)));
            double alpha = 0.0;

            double delta = System.Math.PI * 2 / cnt;

            // Vertex i sits at angle i·2π/cnt from the positive X axis. For cnt = 4 and r = 1 this
            // gives (1,0), (0,1), (-1,0) and (0,-1), up to rounding.
            for(i=0;i<cnt;++i)
            {
                theBlock.VertexPoints[i].X = rad * System.Math.Cos(alpha);
                theBlock.VertexPoints[i].Y = rad * System.Math.Sin(alpha);
                alpha += delta;
            }

            geo.CommitEdit();
        }

        protected SGGeneratorColumn01(CanonicalTargetAttribute ct) : base(ct) { }

        public SGGeneratorColumn01() { }

    }

    [CanonicalTarget("27307A61-71B0-4FAA-86AD-524C7955E0C0",Scope.Structure)]
    public abstract class SGGeneratorAbs
    {

        public abstract void Generate(SGGeometry geo);

        protected SGGeneratorAbs(CanonicalTargetAttribute ct) { }

        public SGGeneratorAbs() { }
    }

}
