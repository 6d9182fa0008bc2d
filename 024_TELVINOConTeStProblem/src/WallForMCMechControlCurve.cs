/*
 * Sets up and runs a two-dimensional temperature simulation of a freshly cast concrete wall, then
 * returns the average-temperature curve of its one block. The constructor creates a TempPLS
 * problem and passes it to Init. Init adds symmetry, one air boundary, one young-concrete block
 * handling, a rectangular block with named edges, mesh analysis and a curve diagram. Calc must run
 * before GetCurve reads the results.
 */
namespace TELVINO.ConTeSt.Problem
{
    using TELVINO.ConTeSt.CastingDescription;
    using TELVINO.ConTeSt.MiscNoSer;
    using TELVINO.ConTeSt.Results;
    using TELVINO.ConTeSt.StructureGeometry;

    public class WallForMCMechControlCurve
    {
        #region Available state
        public TELVINOProblem2D Problem { get; private set; }
        #endregion

        #region Public functions
        public WallForMCMechControlCurve(double width, double simlengthdays, 
            double castingtemp, double airtemp, double htc, Materials.MAbsYoungConcrete myc)
        {
            Problem = new TELVINOProblem2D(CDSimTypeEnum.TempPLS);
            Init(Problem, width, simlengthdays, castingtemp, airtemp, htc, myc);
        }
        public bool Calc()
             => Problem.ComputeWithoutFeedback();
        /// <summary>
        /// Reads the first curve of the first diagram, which is the min/max/average diagram Init
        /// adds when no other diagrams come before it.
        /// </summary>
        public Misc.LinearFuncOfDouble GetCurve()
             => (Problem.Results.ListDiags[0] as RSCurveDiagDef).Diag.ListCurves[0].Curve;
        public static void Init(TELVINOProblem2D p,
            double width = 0.7, double simlengthdays = 14, 
            double castingtemp = 20, double airtemp = 20, double htc = 4,
            Materials.MAbsYoungConcrete ycm = null)
        {
            p.tmSymmetry = new TMSymmetry();
            CDBdHConstantNonAir ba = new CDBdHConstantNonAir("hej");
            ba.Temp = airtemp;
            ba.HTC = new HTCObject();
            ba.HTC.HTC = htc;
            ba.HTC.UseLayers = false;
            p.Descr.ListBoundHandling.Add(ba);
            p.Descr.ListBlockHandling.Add(new CDBlHYoungConcrete(
                Xlator.XI("f6844c85-989b-4a3b-8a9c-0fd250d54331", "Ung betong"), CDSimTypeEnum.TempPLS));
            (p.Descr.ListBlockHandling[0] as CDBlHYoungConcrete).CastingTemp = castingtemp;
            // With a null ycm, the block handling keeps whatever material description it already
            // has.
            if (ycm != null)
            {
                (p.Descr.ListBlockHandling[0] as CDBlHYoungConcrete).MaterialDescr.SetObject(
                    new Misc.Security.SecCapsule<Materials.MAbsYoungConcrete>(ycm));
            }
            p.Geo.SizeManager = new SGSMWall01();
            SGPoint p1, p2, p3, p4;
            p1 = p.Geo.AddBasePoint("x1", "y1", p.Geo.SizeManager);
            p2 = p.Geo.AddBasePoint("x2", "y1", p.Geo.SizeManager);
            p3 = p.Geo.AddBasePoint("x1", "y2", p.Geo.SizeManager);
            p4 = p.Geo.AddBasePoint("x2", "y2", p.Geo.SizeManager);
            // The points go p1, p2, p4, p3 so the outline follows the rectangle's corners in turn
            // instead of crossing the diagonal.
            SGBlock b = p.AddBlock(new System.Collections.Generic.List<SGPoint> { p1, p2, p4, p3 });
            b.Name.GivenName = Xlator.XI("e0e542ee-3784-4127-8617-0f18d02f4cf5", "Vägg");
            p.Descr.BlockMapping[b].IsYoungConcrete = true;
            p.Descr.BlockMapping[b].Handling = p.Descr.ListBlockHandling[0];
            // The mapping gets the handling, and the handling's RefManager also registers the
            // mapping, so each side knows the other.
            p.Descr.BlockMapping[b].Handling.RefManager.Attach(p.Descr.BlockMapping[b]);
            p.Descr.BlockMapping[b].Filling.Type = CDFillingYC.FillingType.HeightSpeed;
            p.Descr.BlockMapping[b].MovingBound.Handling = ba;
            ba.RefManager.Attach(p.Descr.BlockMapping[b].MovingBound);
            // The midpoint of p1 and p3 lies on the x1 edge, which is found within a 0.0005
            // tolerance. Only this edge gets the air handling; the top and bottom edges just get
            // names.
            SGBlockBound bb = b.FindBound((p1 + p3) / 2, 0.0005);
            bb.Name.GivenName = Xlator.XI("1ebd6d2a-c419-4f48-a689-5d2736dd5084", "Vänster sida");
            CDBlockBound cdbb = p.Descr.BlockMapping[b].BoundMapping[bb];
            cdbb.BoundType = CDBlockBound.BoundTypeType.NORMAL;
            cdbb.Handling = ba;
            ba.RefManager.Attach(cdbb);
            bb = b.FindBound((p3 + p4) / 2, 0.0005);
            bb.Name.GivenName = Xlator.XI("2338f31a-4a73-4bdf-a400-c15cc876db0d", "Övre snitt");
            bb = b.FindBound((p1 + p2) / 2, 0.0005);
            bb.Name.GivenName = Xlator.XI("0118fe51-c805-452d-9bbb-7fe4462f0d54", "Nedre snitt");
            // Runs after the filling type and moving bound are set, so the filling is recomputed
            // from them.
            p.Descr.RecalcFilling();
            p.Descr.CheckBoundVisibility(false);
            p.MeshSize.Analyze(p.Descr);
            RSCurveDiagDef cdd = new RSCurveDiagDef(Xlator.XI("1726305d-0211-4aa8-8322-7f8c928d42ef", "Blockens min/max/medel"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
            cdd.ListDefs.Add(new RSBlockCurveDef(b, RSMinMaxAveEnum.Ave));
            p.Results.AddDiagDef(cdd);
            // The size manager stores half the width under w1, so 0.7 becomes 0.35.
            // UpdateBasePointPositions then moves the points accordingly.
            p.Geo.SizeManager["w1"] = width / 2;
            p.UpdateBasePointPositions();
            p.Time.TimeLength = simlengthdays;
        }
        #endregion
    }
}
