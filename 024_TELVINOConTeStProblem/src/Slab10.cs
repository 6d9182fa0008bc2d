/*
 * Fills a problem's description with handling objects, lays out named points and polygon blocks
 * through an SGSMSlab10 size manager, places measurement channels, names block boundaries and
 * binds handlings to them, then registers result diagrams. Handlings are created first and kept in
 * locals so that several blocks and boundaries can share one instance. Each assignment of a
 * handling is paired with an Attach on that handling's RefManager. A TMSymmetry stored on the
 * problem collects pairs of boundary handlings along the way. Filling, visibility and mesh
 * analysis run once everything is configured, and diagrams come last because they refer to those
 * blocks and channels.
 */
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.StructureGeometry;
using System.Collections.Generic;

namespace TELVINO.ConTeSt.Problem
{
  /// <summary>
  /// Static class with no fields: nothing is kept between calls, and all configuration lands on the
  /// problem object passed to Init.
  /// </summary>
  public static class Slab10
  {
    #region Public Methods

    /// <summary>
    /// Expects p to arrive with Descr, Geo, Results and MeshSize ready to receive data. The
    /// weather-aware handlings below read ListWeather[0] instead of the local weather object. The
    /// weather created here is the one they use only if ListWeather was empty on entry.
    /// </summary>
    public static void Init(TELVINOProblem2D p)
    {
      // The symmetry object is stored on the problem before any pair is added. Each later
      // tmSymmetry.Add call goes through this local and passes a configured boundary together with
      // the two handlings of a pair.
      TMSymmetry tmSymmetry = new TMSymmetry();
      p.tmSymmetry = tmSymmetry;

      // Description

      // Cable handling
      p.Descr.ListCableHandling.Add(new CDCableHandling(Xlator.XI("df1b3177-5ec3-433f-b364-de4eef59619d", "Kabelhantering1")));

      // Hole handling
      p.Descr.ListHoleHandling.Add(new CDHoleHandling(Xlator.XI("1041b602-62f3-4dc5-ae3b-b7a70dd6bf4a", "Rörhantering1")));

      // Weather  
      p.Descr.ListWeather.Add(new CDWeather(Xlator.XI("bf552366-5d53-4bab-8baf-6e01af1470aa", "Vädret"), p.IsMoist));

      // Bound handling
      CDBdHMoving bdh = new CDBdHMoving(Xlator.XI("8c0a1a68-3181-4b17-8559-090cbaab208b", "Rörlig gjutrand"));
      // bdh is the only boundary handling here that is not given the weather. It is used solely
      // for the MovingBound of the two young-concrete blocks near the end.
      bdh.TempDiff = 5;
      p.Descr.ListBoundHandling.Add(bdh);

      // Each weather-aware boundary handling follows the same three steps: set its Weather to
      // ListWeather[0], attach it to that weather's RefManager, then add it to ListBoundHandling.
      // bdh3 and bdh4 end up on lower faces of Slab, PbV and PbH and are registered as a symmetry
      // pair.
      CDBdHBottom bdh3 = new CDBdHBottom(Xlator.XI("c679c0d7-a6fa-4890-8989-6d49c38c905f", "Undersida vänster gammal betong"), false);
      bdh3.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(bdh3);
      p.Descr.ListBoundHandling.Add(bdh3);

      CDBdHBottom bdh4 = new CDBdHBottom(Xlator.XI("2550c222-e7b4-495b-9b21-176dcd421b57", "Undersida höger gammal betong"), false);
      bdh4.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(bdh4);
      p.Descr.ListBoundHandling.Add(bdh4);

      // bdh1b serves only the ab–ac edge of Ung2, while bdh1 serves only the f–h edge of Ung1.
      // This lets the two young blocks carry different handling types on those edges.
      CDBdHTopYCGlatt bdh1b = new CDBdHTopYCGlatt(Xlator.XI("6b5bd187-cfbb-4376-a470-48247c96a693", "Ovansida ung betong glättning"), false);
      bdh1b.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(bdh1b);
      p.Descr.ListBoundHandling.Add(bdh1b);

      CDBdHTopYC bdh1 = new CDBdHTopYC(Xlator.XI("f4f62dc4-a0a9-40b8-abc2-8b1184ade5ed", "Ovansida ung betong"), false);
      bdh1.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(bdh1);
      p.Descr.ListBoundHandling.Add(bdh1);

      // bdh6 and bdh7 are each used on two faces. bdh6 goes on Beam's L–O edge and SkalmurVä's V–j
      // edge; bdh7 goes on Beam's M–P edge and SkalmurHö's Y–o edge.
      CDBdHVertical bdh6 = new CDBdHVertical(Xlator.XI("a7f53a07-fafd-4e09-8e7a-bd47438ef7b3", "Vänster sida gammal betong"), false);
      bdh6.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(bdh6);
      p.Descr.ListBoundHandling.Add(bdh6);

      CDBdHVertical bdh7 = new CDBdHVertical(Xlator.XI("bbc3f201-369b-42bf-b7ca-c2901d50f130", "Höger sida gammal betong"), false);
      bdh7.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(bdh7);
      p.Descr.ListBoundHandling.Add(bdh7);

      // bdh8 covers the four Skalmur faces that border the young blocks. W–f and X–h border Ung1,
      // while f–l and h–m border Ung2.
      CDBdHVertical bdh8 = new CDBdHVertical(Xlator.XI("e148b33b-f867-4ab0-89b0-922c5453a59c", "Insida gammal betong"), false);
      bdh8.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(bdh8);
      p.Descr.ListBoundHandling.Add(bdh8);

      // bdh11 and bdh12 are used once each, on Slab's U–V and Y–Z segments, and are registered as
      // a symmetry pair.
      CDBdHTopYC bdh11 = new CDBdHTopYC(Xlator.XI("2a3b1ec5-1d74-4a5f-9c33-fc07958ad1be", "Ovansida vänster gammal betong"), false);
      bdh11.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(bdh11);
      p.Descr.ListBoundHandling.Add(bdh11);

      CDBdHTopYC bdh12 = new CDBdHTopYC(Xlator.XI("eb63c442-aa05-48e1-aea2-43b8588ad2bb", "Ovansida höger gammal betong"), false);
      bdh12.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(bdh12);
      p.Descr.ListBoundHandling.Add(bdh12);

      // bdh13 is the most shared boundary handling, used by seven boundaries. They are Slab's W–X
      // segment, SkalmurVä's k–l edge, SkalmurHö's m–n edge, PbV's k–v and u–v edges, and PbH's
      // n–z and z–aa edges.
      CDBdHTopYC bdh13 = new CDBdHTopYC(Xlator.XI("065dad77-75ff-4ecd-9788-315d68771e0c", "Ovansida gammal betong"), false);
      bdh13.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(bdh13);
      p.Descr.ListBoundHandling.Add(bdh13);

      // Three old-concrete block handlings and one young-concrete handling are created, all for
      // CDSimTypeEnum.Temp. Each is shared by two blocks below: bhOld by Beam and Slab, bhlHOldB
      // by the two Skalmur blocks, bhlHOldC by PbV and PbH, and bhlHYoung by Ung1 and Ung2.
      CDBlHOldConcrete bhOld = new CDBlHOldConcrete(
        Xlator.XI("0300090b-8719-49c1-8e5c-2ba162e6e05a", "Gammal betong vägg/nedre bjälklag"),
        CDSimTypeEnum.Temp
        );

      CDBlHOldConcrete bhlHOldB = new CDBlHOldConcrete(
        Xlator.XI("0f163ef7-95fb-40dd-9a45-07fcc89668cb", "Gammal betong skalmur"),
        CDSimTypeEnum.Temp
        );

      CDBlHOldConcrete bhlHOldC = new CDBlHOldConcrete(
        Xlator.XI("71153c58-0ae8-4fd5-b9e2-eda4415465df", "Gammal betong plattbärlag"),
        CDSimTypeEnum.Temp
        );

      CDBlHYoungConcrete bhlHYoung = new CDBlHYoungConcrete(
        Xlator.XI("afd585ec-4217-429c-b2ec-166db731beea", "Ung betong"),
        CDSimTypeEnum.Temp
        );

      // The block handlings are registered in the description before any block refers to them.
      p.Descr.ListBlockHandling.Add(bhOld);
      p.Descr.ListBlockHandling.Add(bhlHOldB);
      p.Descr.ListBlockHandling.Add(bhlHOldC);
      p.Descr.ListBlockHandling.Add(bhlHYoung);

      // Geometry
      p.Geo.SizeManager = new SGSMSlab10();

      // Each base point is given by the names of an x and a y coordinate. SizeManager must be set
      // before this point, because every AddBasePoint call reads p.Geo.SizeManager. The trailing
      // comments repeat the variable name as the point label.
      SGPoint L = p.Geo.AddBasePoint("x2", "y1", p.Geo.SizeManager); // L
      SGPoint M = p.Geo.AddBasePoint("x3", "y1", p.Geo.SizeManager); // M

      SGPoint N = p.Geo.AddBasePoint("x1", "y2", p.Geo.SizeManager); // N
      SGPoint O = p.Geo.AddBasePoint("x2", "y2", p.Geo.SizeManager); // O
      SGPoint P = p.Geo.AddBasePoint("x3", "y2", p.Geo.SizeManager); // P
      SGPoint Q = p.Geo.AddBasePoint("x4", "y2", p.Geo.SizeManager); // Q

      // From here on, points use the xx/yy coordinate names. The six x/y points above are used
      // only by Beam and Slab.
      SGPoint U = p.Geo.AddBasePoint("xx1", "yy3", p.Geo.SizeManager); // U
      SGPoint V = p.Geo.AddBasePoint("xx2", "yy3", p.Geo.SizeManager); // V
      SGPoint W = p.Geo.AddBasePoint("xx3", "yy3", p.Geo.SizeManager); // W
      SGPoint X = p.Geo.AddBasePoint("xx4", "yy3", p.Geo.SizeManager); // X
      SGPoint Y = p.Geo.AddBasePoint("xx5", "yy3", p.Geo.SizeManager); // Y
      SGPoint Z = p.Geo.AddBasePoint("xx6", "yy3", p.Geo.SizeManager); // Z

      SGPoint f = p.Geo.AddBasePoint("xx3", "yy4", p.Geo.SizeManager); // f
      SGPoint h = p.Geo.AddBasePoint("xx4", "yy4", p.Geo.SizeManager); // h

      SGPoint i = p.Geo.AddBasePoint("xx1", "yy5", p.Geo.SizeManager); // i
      SGPoint j = p.Geo.AddBasePoint("xx2", "yy5", p.Geo.SizeManager); // j
      SGPoint k = p.Geo.AddBasePoint("xx2s", "yy5", p.Geo.SizeManager); // k
      SGPoint l = p.Geo.AddBasePoint("xx3", "yy5", p.Geo.SizeManager); // l
      SGPoint m = p.Geo.AddBasePoint("xx4", "yy5", p.Geo.SizeManager); // m
      SGPoint n = p.Geo.AddBasePoint("xx5s", "yy5", p.Geo.SizeManager); // n
      SGPoint o = p.Geo.AddBasePoint("xx5", "yy5", p.Geo.SizeManager); // o
      // Named pp because p is already the method parameter; the label it stands for is p.
      SGPoint pp = p.Geo.AddBasePoint("xx6", "yy5", p.Geo.SizeManager); // p

      // u, v, z and aa are shared between Ung2 and the Pb blocks. u–v belongs to PbV and Ung2, and
      // z–aa belongs to PbH and Ung2.
      SGPoint u = p.Geo.AddBasePoint("xx1", "yy5s", p.Geo.SizeManager); // u
      SGPoint v = p.Geo.AddBasePoint("xx2s", "yy5s", p.Geo.SizeManager); // v
      SGPoint z = p.Geo.AddBasePoint("xx5s", "yy5s", p.Geo.SizeManager); // z
      SGPoint aa = p.Geo.AddBasePoint("xx6", "yy5s", p.Geo.SizeManager); // aa

      // ab and ac appear only in Ung2, as the ends of its ab–ac edge.
      SGPoint ab = p.Geo.AddBasePoint("xx1", "yy6", p.Geo.SizeManager); // ab
      SGPoint ac = p.Geo.AddBasePoint("xx6", "yy6", p.Geo.SizeManager); // ac

      // Blocks
      SGBlock Beam = p.AddBlock(new List<SGPoint> { L, M, P, O });
      // Every block below follows one pattern. Add it as a closed polygon of points and set its
      // given name. Then configure its BlockMapping entry: set IsYoungConcrete, assign the shared
      // block handling, and attach the entry to that handling's RefManager. Six blocks get false
      // and only Ung1 and Ung2 get true.
      Beam.Name.GivenName = Xlator.XI("38bc11ed-c5f8-4d98-b41f-56ee25439dba", "Vägg");
      p.Descr.BlockMapping[Beam].IsYoungConcrete = false;
      p.Descr.BlockMapping[Beam].Handling = bhOld;
      // Attach receives the BlockMapping entry, not the SGBlock itself, matching the boundary code
      // below where the BoundMapping entry is attached.
      p.Descr.BlockMapping[Beam].Handling.RefManager.Attach(p.Descr.BlockMapping[Beam]);

      // Slab's ten-point outline includes the O–P edge also used by Beam, and the X–W stretch that
      // is also Ung1's base.
      SGBlock Slab = p.AddBlock(new List<SGPoint> { N, O, P, Q, Z, Y, X, W, V, U });
      Slab.Name.GivenName = Xlator.XI("4c22f4bd-bc01-49cd-9f24-27c46d512196", "Nedre bjälklag");
      p.Descr.BlockMapping[Slab].IsYoungConcrete = false;
      p.Descr.BlockMapping[Slab].Handling = bhOld;
      p.Descr.BlockMapping[Slab].Handling.RefManager.Attach(p.Descr.BlockMapping[Slab]);

      // Skalmur
      SGBlock SkalmurVä = p.AddBlock(new List<SGPoint> { V, W, f, l, k, j });
      // SkalmurVä and SkalmurHö share bhlHOldB and are both marked as not young.
      SkalmurVä.Name.GivenName = Xlator.XI("0e9c7336-63eb-4eac-b47b-4cd78b1491c2", "Skalmur, vänster skal");
      p.Descr.BlockMapping[SkalmurVä].IsYoungConcrete = false;
      p.Descr.BlockMapping[SkalmurVä].Handling = bhlHOldB;
      p.Descr.BlockMapping[SkalmurVä].Handling.RefManager.Attach(p.Descr.BlockMapping[SkalmurVä]);

      SGBlock SkalmurHö = p.AddBlock(new List<SGPoint> { X, Y, o, n, m, h });
      SkalmurHö.Name.GivenName = Xlator.XI("133c9d6f-e5c5-44a1-a511-8d0150b5a2ca", "Skalmur, höger skal");
      p.Descr.BlockMapping[SkalmurHö].IsYoungConcrete = false;
      p.Descr.BlockMapping[SkalmurHö].Handling = bhlHOldB;
      p.Descr.BlockMapping[SkalmurHö].Handling.RefManager.Attach(p.Descr.BlockMapping[SkalmurHö]);

      // Plattbärlag
      SGBlock PbV = p.AddBlock(new List<SGPoint> { i, j, k, v, u });
      // PbV and PbH use bhlHOldC. Each has five points and shares one edge with a Skalmur block:
      // j–k with SkalmurVä and n–o with SkalmurHö.
      PbV.Name.GivenName = Xlator.XI("1a0e35b2-8908-4716-a244-1de0b8040fc4", "Plattbärlag vänstra");
      p.Descr.BlockMapping[PbV].IsYoungConcrete = false;
      p.Descr.BlockMapping[PbV].Handling = bhlHOldC;
      p.Descr.BlockMapping[PbV].Handling.RefManager.Attach(p.Descr.BlockMapping[PbV]);

      SGBlock PbH = p.AddBlock(new List<SGPoint> { n, o, pp, aa, z });
      PbH.Name.GivenName = Xlator.XI("57c750e6-7621-488d-8a8c-a6bcae871018", "Plattbärlag högra");
      p.Descr.BlockMapping[PbH].IsYoungConcrete = false;
      p.Descr.BlockMapping[PbH].Handling = bhlHOldC;
      p.Descr.BlockMapping[PbH].Handling.RefManager.Attach(p.Descr.BlockMapping[PbH]);

      // Ung betong      
      SGBlock Ung1 = p.AddBlock(new List<SGPoint> { W, X, h, f });
      // Ung1 is the four-point block W–X–h–f. Its W–X edge lies on Slab, its W–f and X–h edges on
      // the Skalmur blocks, and its f–h edge on Ung2.
      Ung1.Name.GivenName = Xlator.XI("56168009-17f4-4bdc-978a-a2f33bc3c778", "Pågjutning del 1");
      p.Descr.BlockMapping[Ung1].IsYoungConcrete = true;
      p.Descr.BlockMapping[Ung1].Handling = bhlHYoung;
      p.Descr.BlockMapping[Ung1].Handling.RefManager.Attach(p.Descr.BlockMapping[Ung1]);

      // Ung2's twelve-point outline shares nine edges with PbV, the two Skalmur blocks, Ung1 and
      // PbH. Only aa–ac, ac–ab and ab–u belong to it alone.
      SGBlock Ung2 = p.AddBlock(new List<SGPoint> { u, v, k, l, f, h, m, n, z, aa, ac, ab });
      Ung2.Name.GivenName = Xlator.XI("735806bf-9af6-4d33-843c-8c637f2e345f", "Pågjutning del 2");
      p.Descr.BlockMapping[Ung2].IsYoungConcrete = true;
      p.Descr.BlockMapping[Ung2].Handling = bhlHYoung;
      p.Descr.BlockMapping[Ung2].Handling.RefManager.Attach(p.Descr.BlockMapping[Ung2]);

      // Measurement channels
      SGMeasurementChannel m0_1 = p.AddChannel("mx3", "my1", Xlator.XI("9255d785-d11e-44f2-9377-53b2e881ce99", "Nedre vänster del 1 ung betong"));
      // Channels are placed by pairs of named coordinates, like the points. m0_1 to m0_9 form a
      // three-by-three grid over columns mx3–mx5 and rows my1–my3.
      SGMeasurementChannel m0_2 = p.AddChannel("mx4", "my1", Xlator.XI("b5a0b3af-ee71-40a4-b422-6949707cd44e", "Nedre mitten del 1 ung betong"));
      SGMeasurementChannel m0_3 = p.AddChannel("mx5", "my1", Xlator.XI("40505f34-cb7a-4943-bc49-a86377a61162", "Nedre höger del 1 ung betong"));
      SGMeasurementChannel m0_4 = p.AddChannel("mx3", "my2", Xlator.XI("0dc9ebdf-ff3b-45df-aeb5-92f1aa1e9498", "Mitten vänstra del 1 ung betong"));
      SGMeasurementChannel m0_5 = p.AddChannel("mx4", "my2", Xlator.XI("f1065c93-5103-423b-8342-503312374fc6", "Mitten mitten del 1 ung betong"));
      SGMeasurementChannel m0_6 = p.AddChannel("mx5", "my2", Xlator.XI("d9678e57-f8e8-48f0-b462-f38a03b106e6", "Mitten högra del 1 ung betong"));
      SGMeasurementChannel m0_7 = p.AddChannel("mx3", "my3", Xlator.XI("794b505c-a581-4336-9aab-ad3e9dc5cee3", "Övre vänster del 1 ung betong"));
      SGMeasurementChannel m0_8 = p.AddChannel("mx4", "my3", Xlator.XI("c614c466-8439-4d42-84f6-df3b4ef0f933", "Övre mitten del 1 ung betong"));
      SGMeasurementChannel m0_9 = p.AddChannel("mx5", "my3", Xlator.XI("407d5301-6962-4c6e-a4a3-cafbde44f1ba", "Övre höger del 1 ung betong"));
      // m1_0 to m1_2 continue the mx3–mx5 columns on row my4.
      SGMeasurementChannel m1_0 = p.AddChannel("mx3", "my4", Xlator.XI("9f58c0c4-e185-45c0-8b17-52211388649e", "Nedre snitt vänster del 2 ung betong"));
      SGMeasurementChannel m1_1 = p.AddChannel("mx4", "my4", Xlator.XI("d5ba5aa1-8f97-4380-8b5f-a0b3fd12c39a", "Nedre snitt mitten del 2 ung betong"));
      SGMeasurementChannel m1_2 = p.AddChannel("mx5", "my4", Xlator.XI("1e00459d-d829-4490-9fb8-e4f63010bc6d", "Nedre snitt höger del 2 ung betong"));
      // m1_3 and m1_7 sit on row my5 at mx2 and mx6, while m1_4 to m1_6 stack on column mx4 at
      // my6, my8 and my9.
      SGMeasurementChannel m1_3 = p.AddChannel("mx2", "my5", Xlator.XI("762d091c-f139-48cd-bf58-f0b701fb90ce", "Ovanför vägg vänster hörn ung betong"));
      SGMeasurementChannel m1_4 = p.AddChannel("mx4", "my6", Xlator.XI("4c1d95a5-6262-4847-a273-e89c31dd23be", "Ovanför vägg mitten undre ung betong"));
      SGMeasurementChannel m1_5 = p.AddChannel("mx4", "my8", Xlator.XI("59233e0e-d51d-42fa-a36d-2faf097d835b", "Ovanför vägg mitten mitten ung betong"));
      SGMeasurementChannel m1_6 = p.AddChannel("mx4", "my9", Xlator.XI("1fa36b44-987c-41e7-a49f-3940066f4753", "Ovanför vägg mitten övre ung betong"));
      SGMeasurementChannel m1_7 = p.AddChannel("mx6", "my5", Xlator.XI("3de8550e-4146-4dea-a5d9-0e07a9cf0e51", "Ovanför vägg höger hörn ung betong"));
      // m1_8 to m1_a stand on column mx7, and m1_b to m1_d stand on column mx1, each at rows my7,
      // my8 and my9.
      SGMeasurementChannel m1_8 = p.AddChannel("mx7", "my7", Xlator.XI("7024c1d5-9496-4953-827d-5dc386443f61", "Högra snitt undre del 2 ung betong"));
      SGMeasurementChannel m1_9 = p.AddChannel("mx7", "my8", Xlator.XI("ff383737-63a9-4a66-9bbd-93a33c98f8f8", "Högra snitt mitten del 2 ung betong"));
      SGMeasurementChannel m1_a = p.AddChannel("mx7", "my9", Xlator.XI("87396fd9-83ab-405c-877f-092b9f015c8b", "Högra snitt övre del 2 ung betong"));
      SGMeasurementChannel m1_b = p.AddChannel("mx1", "my7", Xlator.XI("6fd8d7a1-1e42-46de-8b40-44626add80b4", "Vänstra snitt undre del 2 ung betong"));
      SGMeasurementChannel m1_c = p.AddChannel("mx1", "my8", Xlator.XI("77053e7a-85d0-4ec1-a342-ee70cd883450", "Vänstra snitt mitten del 2 ung betong"));
      SGMeasurementChannel m1_d = p.AddChannel("mx1", "my9", Xlator.XI("aa8dce48-c154-4074-a879-037e64970cf6", "Vänstra snitt övre del 2 ung betong"));
      // m1_e is the only channel built from a type (TypeEnum.Air) instead of coordinates, making
      // 24 channels in all.
      SGMeasurementChannel m1_e = p.AddChannel(SGMeasurementChannel.TypeEnum.Air, Xlator.XI("aec637f6-4406-4ee8-8d41-53a291447c63", "Luft"));

      // Boundaries
      SGBlockBound datb = Beam.FindBound((L + M) / 2, 0.0005);
      // Each boundary is found by the midpoint of two adjacent outline points, with a tolerance of
      // 0.0005. A midpoint lies on one edge only, whereas a vertex is shared by two. For example,
      // (L + M) / 2 selects Beam's L–M edge, which is only named here.
      datb.Name.GivenName = Xlator.XI("59913a7a-ab5f-4310-a39a-6ee6571b7838", "Undersida");
      datb = Beam.FindBound((L + O) / 2, 0.0005);
      datb.Name.GivenName = Xlator.XI("29c00e3a-3341-46d9-9011-f6ffe704982e", "Vänster sida");

      // The description entry for a boundary is reached through the block's BoundMapping, keyed by
      // the SGBlockBound just found. For that reason datb must be reassigned before each lookup;
      // here it holds the L–O edge.
      CDBlockBound cDBlockBound = p.Descr.BlockMapping[Beam].BoundMapping[datb];
      cDBlockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cDBlockBound.Handling = bdh6;
      bdh6.RefManager.Attach(cDBlockBound);

      datb = Beam.FindBound((M + P) / 2, 0.0005);
      datb.Name.GivenName = Xlator.XI("184c801a-01f0-415f-959b-5de905738d51", "Höger sida");

      // Beam's M–P edge takes bdh7, completing the first side-by-side use of the bdh6/bdh7 pair.
      cDBlockBound = p.Descr.BlockMapping[Beam].BoundMapping[datb];
      cDBlockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cDBlockBound.Handling = bdh7;
      bdh7.RefManager.Attach(cDBlockBound);
      // A symmetry pair is added after the second boundary of the pair is configured, passing that
      // boundary and both handlings. The same (bdh6, bdh7) pair is added again for SkalmurHö, and
      // (bdh3, bdh4) is added for both Slab and PbH.
      tmSymmetry.Add(cDBlockBound, bdh6, bdh7);

      // Nedre bjälklag
      datb = Slab.FindBound((N + U) / 2, 0.0005);
      // The N–U and Q–Z edges are named but keep their default BoundType and handling. The same
      // holds later for i–u, pp–aa, u–ab and aa–ac.
      datb.Name.GivenName = Xlator.XI("b1618710-4b0a-4fa0-9a68-b155768222b7", "Vänster snitt");

      datb = Slab.FindBound((Q + Z) / 2, 0.0005);
      datb.Name.GivenName = Xlator.XI("91e4915d-d822-49f1-afd2-4e9348445dcd", "Höger snitt");

      datb = Slab.FindBound((N + O) / 2, 0.0005);
      datb.Name.GivenName = Xlator.XI("d0018664-3dc8-4c67-8203-b60b48baacfa", "Undersida vänster");

      // Each configured boundary gets three steps in order: BoundType NORMAL, a boundary handling,
      // and an Attach of the boundary entry to that handling's RefManager.
      cDBlockBound = p.Descr.BlockMapping[Slab].BoundMapping[datb];
      cDBlockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cDBlockBound.Handling = bdh3;
      bdh3.RefManager.Attach(cDBlockBound);

      // N–O and P–Q, on either side of the O–P edge shared with Beam, take bdh3 and bdh4
      // respectively.
      datb = Slab.FindBound((P + Q) / 2, 0.0005);
      datb.Name.GivenName = Xlator.XI("4e5b7d8e-82c6-4514-889c-8cd7e415b629", "Undersida höger");

      cDBlockBound = p.Descr.BlockMapping[Slab].BoundMapping[datb];
      cDBlockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cDBlockBound.Handling = bdh4;
      bdh4.RefManager.Attach(cDBlockBound);
      tmSymmetry.Add(cDBlockBound, bdh3, bdh4);

      datb = Slab.FindBound((U + V) / 2, 0.0005);
      datb.Name.GivenName = Xlator.XI("a1cfe2e9-b562-4fc3-8306-df5280a4e659", "Ovansida vänster");

      cDBlockBound = p.Descr.BlockMapping[Slab].BoundMapping[datb];
      cDBlockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cDBlockBound.Handling = bdh11;
      bdh11.RefManager.Attach(cDBlockBound);

      // W–X is the stretch of Slab's outline that also forms Ung1's base; on Slab's side it
      // receives bdh13.
      datb = Slab.FindBound((W + X) / 2, 0.0005);
      datb.Name.GivenName = Xlator.XI("d4b3dd29-d266-4780-8cbc-fe6c239703fe", "Ovansida inre");

      cDBlockBound = p.Descr.BlockMapping[Slab].BoundMapping[datb];
      cDBlockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cDBlockBound.Handling = bdh13;
      bdh13.RefManager.Attach(cDBlockBound);

      datb = Slab.FindBound((Y + Z) / 2, 0.0005);
      datb.Name.GivenName = Xlator.XI("dc4ccbeb-6999-449c-9303-53ceea8e85a1", "Ovansida höger");

      cDBlockBound = p.Descr.BlockMapping[Slab].BoundMapping[datb];
      cDBlockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cDBlockBound.Handling = bdh12;
      bdh12.RefManager.Attach(cDBlockBound);
      // bdh11 and bdh12 form the third symmetry pair, which is added only once.
      tmSymmetry.Add(cDBlockBound, bdh11, bdh12);

      // Skalmur
      datb = SkalmurVä.FindBound((V + j) / 2, 0.0005);
      // Each Skalmur block gets one outer face (bdh6 or bdh7), two faces bordering young concrete
      // (bdh8) and a k–l or m–n edge (bdh13). Their edges shared with Slab (V–W, X–Y) and with the
      // Pb blocks (j–k, n–o) are not looked up here.
      datb.Name.GivenName = Xlator.XI("6c1aab84-5a5c-4c8b-98c0-542166fd48d7", "Vänster sida");

      cDBlockBound = p.Descr.BlockMapping[SkalmurVä].BoundMapping[datb];
      cDBlockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cDBlockBound.Handling = bdh6;
      bdh6.RefManager.Attach(cDBlockBound);

      datb = SkalmurVä.FindBound((W + f) / 2, 0.0005);
      datb.Name.GivenName = Xlator.XI("7c7487b4-f3a7-4cdf-a306-02b013956e3a", "Höger sida nedre");

      cDBlockBound = p.Descr.BlockMapping[SkalmurVä].BoundMapping[datb];
      cDBlockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cDBlockBound.Handling = bdh8;
      bdh8.RefManager.Attach(cDBlockBound);

      datb = SkalmurVä.FindBound((f + l) / 2, 0.0005);
      datb.Name.GivenName = Xlator.XI("80b9dcab-1a53-4def-98fd-d8c71bd0da78", "Höger sida övre");

      cDBlockBound = p.Descr.BlockMapping[SkalmurVä].BoundMapping[datb];
      cDBlockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cDBlockBound.Handling = bdh8;
      bdh8.RefManager.Attach(cDBlockBound);

      datb = SkalmurVä.FindBound((k + l) / 2, 0.0005);
      datb.Name.GivenName = Xlator.XI("33487cb6-3569-495d-bbdd-a35645a87b10", "Ovansida");

      cDBlockBound = p.Descr.BlockMapping[SkalmurVä].BoundMapping[datb];
      cDBlockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cDBlockBound.Handling = bdh13;
      bdh13.RefManager.Attach(cDBlockBound);

      datb = SkalmurHö.FindBound((X + h) / 2, 0.0005);
      datb.Name.GivenName = Xlator.XI("95157247-9780-4d21-9cc0-635f4360e3a2", "Vänster sida nedre del");

      cDBlockBound = p.Descr.BlockMapping[SkalmurHö].BoundMapping[datb];
      cDBlockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cDBlockBound.Handling = bdh8;
      bdh8.RefManager.Attach(cDBlockBound);

      datb = SkalmurHö.FindBound((h + m) / 2, 0.0005);
      datb.Name.GivenName = Xlator.XI("19844793-77c5-4f23-b971-f3f1c3624af9", "Vänster sida övre del");

      cDBlockBound = p.Descr.BlockMapping[SkalmurHö].BoundMapping[datb];
      cDBlockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cDBlockBound.Handling = bdh8;
      bdh8.RefManager.Attach(cDBlockBound);

      datb = SkalmurHö.FindBound((m + n) / 2, 0.0005);
      datb.Name.GivenName = Xlator.XI("ca042bbd-ccb9-4772-9b95-c94e862d9f5e", "Ovansida");

      cDBlockBound = p.Descr.BlockMapping[SkalmurHö].BoundMapping[datb];
      cDBlockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cDBlockBound.Handling = bdh13;
      bdh13.RefManager.Attach(cDBlockBound);

      // SkalmurHö's Y–o face takes bdh7, the same handling as Beam's M–P face, and the pair is
      // added to the symmetry object again.
      datb = SkalmurHö.FindBound((Y + o) / 2, 0.0005);
      datb.Name.GivenName = Xlator.XI("796d788e-eeb8-4638-88de-85a3803d8e20", "Höger sida");

      cDBlockBound = p.Descr.BlockMapping[SkalmurHö].BoundMapping[datb];
      cDBlockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cDBlockBound.Handling = bdh7;
      bdh7.RefManager.Attach(cDBlockBound);
      tmSymmetry.Add(cDBlockBound, bdh6, bdh7);

      // Plattbärlag
      datb = PbV.FindBound((i + u) / 2, 0.0005);
      datb.Name.GivenName = Xlator.XI("e12f1fbd-83c5-45c5-bc71-9621c5ee9cf1", "Vänster snitt");

      // PbV's k–v and u–v edges, both shared with Ung2, take bdh13, and its i–j edge takes bdh3.
      datb = PbV.FindBound((k + v) / 2, 0.0005);
      datb.Name.GivenName = Xlator.XI("09a4691c-20e8-4596-8346-54bc67d38470", "Höger sida");

      cDBlockBound = p.Descr.BlockMapping[PbV].BoundMapping[datb];
      cDBlockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cDBlockBound.Handling = bdh13;
      bdh13.RefManager.Attach(cDBlockBound);

      datb = PbV.FindBound((u + v) / 2, 0.0005);
      datb.Name.GivenName = Xlator.XI("0448bea3-f4cd-46bc-9798-3af752657b11", "Ovansida");

      cDBlockBound = p.Descr.BlockMapping[PbV].BoundMapping[datb];
      cDBlockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cDBlockBound.Handling = bdh13;
      bdh13.RefManager.Attach(cDBlockBound);

      datb = PbV.FindBound((i + j) / 2, 0.0005);
      datb.Name.GivenName = Xlator.XI("17d01720-9bff-42a5-a856-522891ddd67c", "Undersida");

      cDBlockBound = p.Descr.BlockMapping[PbV].BoundMapping[datb];
      cDBlockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cDBlockBound.Handling = bdh3;
      bdh3.RefManager.Attach(cDBlockBound);

      // PbH matches PbV. n–z and z–aa take bdh13 and o–pp takes bdh4, after which (bdh3, bdh4) is
      // added to the symmetry object a second time.
      datb = PbH.FindBound((pp + aa) / 2, 0.0005);
      datb.Name.GivenName = Xlator.XI("7c201f26-d4c8-4603-b616-ea39e5233f24", "Höger snitt");

      datb = PbH.FindBound((n + z) / 2, 0.0005);
      datb.Name.GivenName = Xlator.XI("45a38025-c302-4009-a5d8-481c4eaf5597", "Vänster sida");

      cDBlockBound = p.Descr.BlockMapping[PbH].BoundMapping[datb];
      cDBlockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cDBlockBound.Handling = bdh13;
      bdh13.RefManager.Attach(cDBlockBound);

      datb = PbH.FindBound((z + aa) / 2, 0.0005);
      datb.Name.GivenName = Xlator.XI("9685c7e2-adf1-4abb-b29e-f394cfe73d6b", "Ovansida");

      cDBlockBound = p.Descr.BlockMapping[PbH].BoundMapping[datb];
      cDBlockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cDBlockBound.Handling = bdh13;
      bdh13.RefManager.Attach(cDBlockBound);

      datb = PbH.FindBound((o + pp) / 2, 0.0005);
      datb.Name.GivenName = Xlator.XI("1229b56c-8f3d-483f-aeb2-df7131853439", "Undersida");

      cDBlockBound = p.Descr.BlockMapping[PbH].BoundMapping[datb];
      cDBlockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cDBlockBound.Handling = bdh4;
      bdh4.RefManager.Attach(cDBlockBound);
      tmSymmetry.Add(cDBlockBound, bdh3, bdh4);

      // Ung betong
      datb = Ung1.FindBound((f + h) / 2, 0.0005);
      // Ung1's f–h edge, which Ung2 also uses, gets bdh1. Its MovingBound is reached through the
      // block entry instead of FindBound; it receives bdh and is attached to it.
      datb.Name.GivenName = Xlator.XI("9525ef45-0457-4a7b-90b3-b70df194ad21", "Ovansida ung betong");

      cDBlockBound = p.Descr.BlockMapping[Ung1].BoundMapping[datb];
      cDBlockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cDBlockBound.Handling = bdh1;
      bdh1.RefManager.Attach(cDBlockBound);
      p.Descr.BlockMapping[Ung1].MovingBound.Handling = bdh;
      bdh.RefManager.Attach(p.Descr.BlockMapping[Ung1].MovingBound);

      // Ung2's u–ab and aa–ac edges are only named. Its ab–ac edge gets bdh1b, and its MovingBound
      // gets the same bdh instance as Ung1's.
      datb = Ung2.FindBound((u + ab) / 2, 0.0005);
      datb.Name.GivenName = Xlator.XI("d546b629-fc3c-456a-9b06-15a1457d2394", "Vänster snitt");

      datb = Ung2.FindBound((aa + ac) / 2, 0.0005);
      datb.Name.GivenName = Xlator.XI("383bc171-87a7-47bd-b400-19ce43bace98", "Höger snitt");

      datb = Ung2.FindBound((ab + ac) / 2, 0.0005);
      datb.Name.GivenName = Xlator.XI("ba466cce-f7ad-4117-a70a-d66be6056377", "Ovansida ung betong");

      cDBlockBound = p.Descr.BlockMapping[Ung2].BoundMapping[datb];
      cDBlockBound.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cDBlockBound.Handling = bdh1b;
      bdh1b.RefManager.Attach(cDBlockBound);
      p.Descr.BlockMapping[Ung2].MovingBound.Handling = bdh;
      bdh.RefManager.Attach(p.Descr.BlockMapping[Ung2].MovingBound);

      // RecalcFilling and CheckBoundVisibility(false) run only after every BlockMapping and
      // BoundMapping entry is set. MeshSize.Analyze then reads the finished description, so new
      // blocks or boundaries belong above these calls.
      p.Descr.RecalcFilling();
      p.Descr.CheckBoundVisibility(false);

      // Define meshes
      p.MeshSize.Analyze(p.Descr);

      // RESULTS

      // Mesh
      p.Results.AddDiagDef(new RSMeshDiagDef());

      // Events
      p.Results.AddDiagDef(new RSEventListDef());
      // The mesh, event-list and two map definitions are registered without arguments, unlike the
      // titled diagrams that follow.
      p.Results.AddDiagDef(new RSEarlyFreezingMapDef());
      p.Results.AddDiagDef(new RSTMaxExceededMapDef());

      // Anim color maps
      p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("6dd54e49-7b5a-4beb-9c01-68286bc60a0f", "Animerad färgkarta")));
      // Three animated colour maps are registered: one with no value type and one each for
      // Temperature and Maturity. Each has its own Xlator key even though the default text is the
      // same.
      p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("864ca40c-b2cd-49e8-9b1e-764b6cc2794a", "Animerad färgkarta"), RSResultValueTypeEnum.Temperature));
      p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("579ea38e-2dd6-402c-a842-ce49c53808bf", "Animerad färgkarta"), RSResultValueTypeEnum.Maturity));

      // Curves      
      RSCurveDiagDef cd = new RSCurveDiagDef(Xlator.XI("4002ebd9-85d4-4a9d-ad6d-a6876334c177", "Blockens min/max/medel ung betong"));
      // Each block contributes three curve definitions: one built without an RSMinMaxAveEnum
      // argument, then Min, then Max.
      cd.ListDefs.Add(new RSBlockCurveDef(Ung1));
      cd.ListDefs.Add(new RSBlockCurveDef(Ung1, RSMinMaxAveEnum.Min));
      cd.ListDefs.Add(new RSBlockCurveDef(Ung1, RSMinMaxAveEnum.Max));
      cd.ListDefs.Add(new RSBlockCurveDef(Ung2));
      cd.ListDefs.Add(new RSBlockCurveDef(Ung2, RSMinMaxAveEnum.Min));
      cd.ListDefs.Add(new RSBlockCurveDef(Ung2, RSMinMaxAveEnum.Max));
      p.Results.AddDiagDef(cd);

      // This untyped diagram covers Slab, PbV and PbH. Beam and the Skalmur blocks get no block
      // curves, and the Temperature and Maturity block diagrams below list only Ung1 and Ung2.
      cd = new RSCurveDiagDef(Xlator.XI("15f0bdba-b88a-4d1f-9b5c-3b3bfeea7acb", "Blockens min/max/medel plattbärlag+undre bjälklag"));
      cd.ListDefs.Add(new RSBlockCurveDef(Slab));
      cd.ListDefs.Add(new RSBlockCurveDef(Slab, RSMinMaxAveEnum.Min));
      cd.ListDefs.Add(new RSBlockCurveDef(Slab, RSMinMaxAveEnum.Max));
      cd.ListDefs.Add(new RSBlockCurveDef(PbV));
      cd.ListDefs.Add(new RSBlockCurveDef(PbV, RSMinMaxAveEnum.Min));
      cd.ListDefs.Add(new RSBlockCurveDef(PbV, RSMinMaxAveEnum.Max));
      cd.ListDefs.Add(new RSBlockCurveDef(PbH));
      cd.ListDefs.Add(new RSBlockCurveDef(PbH, RSMinMaxAveEnum.Min));
      cd.ListDefs.Add(new RSBlockCurveDef(PbH, RSMinMaxAveEnum.Max));
      p.Results.AddDiagDef(cd);

      // Same six young-block curves as the first untyped diagram, but for
      // RSResultValueTypeEnum.Temperature.
      cd = new RSCurveDiagDef(Xlator.XI("5643c273-0530-4897-b940-9a6378b77af7", "Blockens min/max/medel"), RSResultValueTypeEnum.Temperature);
      cd.ListDefs.Add(new RSBlockCurveDef(Ung1));
      cd.ListDefs.Add(new RSBlockCurveDef(Ung1, RSMinMaxAveEnum.Min));
      cd.ListDefs.Add(new RSBlockCurveDef(Ung1, RSMinMaxAveEnum.Max));
      cd.ListDefs.Add(new RSBlockCurveDef(Ung2));
      cd.ListDefs.Add(new RSBlockCurveDef(Ung2, RSMinMaxAveEnum.Min));
      cd.ListDefs.Add(new RSBlockCurveDef(Ung2, RSMinMaxAveEnum.Max));
      p.Results.AddDiagDef(cd);

      // Same six young-block curves again, for RSResultValueTypeEnum.Maturity.
      cd = new RSCurveDiagDef(Xlator.XI("9360ed03-a964-4c74-9fc1-d871a3dee778", "Blockens min/max/medel"), RSResultValueTypeEnum.Maturity);
      cd.ListDefs.Add(new RSBlockCurveDef(Ung1));
      cd.ListDefs.Add(new RSBlockCurveDef(Ung1, RSMinMaxAveEnum.Min));
      cd.ListDefs.Add(new RSBlockCurveDef(Ung1, RSMinMaxAveEnum.Max));
      cd.ListDefs.Add(new RSBlockCurveDef(Ung2));
      cd.ListDefs.Add(new RSBlockCurveDef(Ung2, RSMinMaxAveEnum.Min));
      cd.ListDefs.Add(new RSBlockCurveDef(Ung2, RSMinMaxAveEnum.Max));
      p.Results.AddDiagDef(cd);

      // Channel diagrams list each channel twice, first with false and then with true. The three
      // untyped ones split the 23 positioned channels into m0_1–m0_9, m1_0–m1_7 and m1_8–m1_d.
      cd = new RSCurveDiagDef(Xlator.XI("2d9d7fb4-299b-449d-be0a-07e202712019", "Mätdata jmf. simulering del 1"));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_1, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_1, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_2, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_2, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_3, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_3, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_4, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_4, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_5, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_5, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_6, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_6, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_7, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_7, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_8, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_8, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_9, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_9, true));
      // The air channel is appended with false only, and only to the three untyped channel
      // diagrams.
      cd.ListDefs.Add(new RSChannelCurveDef(m1_e, false));
      p.Results.AddDiagDef(cd);

      cd = new RSCurveDiagDef(Xlator.XI("5c8417c7-1b44-40d6-9028-b9ee5eb2161f", "Mätdata jmf. simulering del 2 ovanför vägg"));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_0, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_0, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_1, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_1, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_2, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_2, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_3, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_3, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_4, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_4, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_5, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_5, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_6, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_6, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_7, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_7, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_e, false));
      p.Results.AddDiagDef(cd);

      // The third group covers both side columns: m1_8–m1_a on mx7 first, then m1_b–m1_d on mx1.
      cd = new RSCurveDiagDef(Xlator.XI("6cf011cf-78c0-4925-bb0f-c2632d783cff", "Mätdata jmf. simulering del 2 höger/vänster snitt"));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_8, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_8, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_9, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_9, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_a, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_a, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_b, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_b, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_c, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_c, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_d, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_d, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_e, false));
      p.Results.AddDiagDef(cd);

      // The Temperature and Maturity channel diagrams repeat the same three groups and false/true
      // pairs but leave out m1_e.
      cd = new RSCurveDiagDef(Xlator.XI("1fe5433f-98e6-466d-808f-a969fd873a84", "Mätdata jmf. simulering del 1"), RSResultValueTypeEnum.Temperature);
      cd.ListDefs.Add(new RSChannelCurveDef(m0_1, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_1, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_2, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_2, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_3, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_3, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_4, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_4, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_5, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_5, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_6, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_6, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_7, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_7, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_8, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_8, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_9, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_9, true));
      p.Results.AddDiagDef(cd);

      cd = new RSCurveDiagDef(Xlator.XI("5b0f60b5-c9a7-421c-9798-8ff96a6da5f0", "Mätdata jmf. simulering del 2 ovanför vägg"), RSResultValueTypeEnum.Temperature);
      cd.ListDefs.Add(new RSChannelCurveDef(m1_0, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_0, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_1, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_1, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_2, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_2, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_3, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_3, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_4, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_4, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_5, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_5, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_6, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_6, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_7, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_7, true));
      p.Results.AddDiagDef(cd);

      cd = new RSCurveDiagDef(Xlator.XI("de826ad5-35dc-4a45-8937-e48d1cdadcf2", "Mätdata jmf. simulering del 2 höger/vänster snitt"), RSResultValueTypeEnum.Temperature);
      cd.ListDefs.Add(new RSChannelCurveDef(m1_8, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_8, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_9, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_9, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_a, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_a, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_b, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_b, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_c, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_c, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_d, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_d, true));
      p.Results.AddDiagDef(cd);

      cd = new RSCurveDiagDef(Xlator.XI("aa87e644-84d3-4f33-b76b-192ee8bd2a72", "Mätdata jmf. simulering del 1"), RSResultValueTypeEnum.Maturity);
      cd.ListDefs.Add(new RSChannelCurveDef(m0_1, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_1, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_2, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_2, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_3, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_3, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_4, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_4, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_5, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_5, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_6, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_6, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_7, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_7, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_8, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_8, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_9, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m0_9, true));
      p.Results.AddDiagDef(cd);

      cd = new RSCurveDiagDef(Xlator.XI("eb249244-04a0-419a-a14b-901b5ffb149a", "Mätdata jmf. simulering del 2 ovanför vägg"), RSResultValueTypeEnum.Maturity);
      cd.ListDefs.Add(new RSChannelCurveDef(m1_0, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_0, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_1, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_1, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_2, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_2, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_3, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_3, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_4, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_4, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_5, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_5, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_6, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_6, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_7, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_7, true));
      p.Results.AddDiagDef(cd);

      cd = new RSCurveDiagDef(Xlator.XI("0d0e98a8-f5a5-477f-bdd7-a34ccfdb486f", "Mätdata jmf. simulering del 2 höger/vänster snitt"), RSResultValueTypeEnum.Maturity);
      cd.ListDefs.Add(new RSChannelCurveDef(m1_8, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_8, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_9, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_9, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_a, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_a, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_b, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_b, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_c, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_c, true));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_d, false));
      cd.ListDefs.Add(new RSChannelCurveDef(m1_d, true));
      // Nine channel diagrams are registered in total: three channel groups, each for the untyped,
      // Temperature and Maturity value types.
      p.Results.AddDiagDef(cd);
    }

    #endregion
  }
}
