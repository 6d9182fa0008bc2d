/*
 * Builds a complete two-dimensional casting problem in one pass over the passed TELVINOProblem2D.
 * It registers a symmetry object, one weather, and the boundary and block handlings, then lays out
 * 30 named base points, eight blocks, 23 positioned measurement channels plus an air channel, and
 * 20 result diagram definitions. Handlings are created first and kept in locals, so later steps
 * can assign them to block mappings, single block bounds and moving bounds; every such assignment
 * is paired with an Attach call on the handling's RefManager. Bounds are looked up by the midpoint
 * of two corner points, so all points and blocks exist before any bound is configured. The
 * description is refreshed and the mesh analyzed only after every handling is in place, and the
 * diagrams come last because they refer to the blocks and channels built earlier.
 */
using System.Collections.Generic;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Problem
{
  /// <summary>
  /// Holds only the static Init entry point and keeps no state of its own, so every object it
  /// creates ends up owned by the problem passed in.
  /// </summary>
  public static class Slab13b
  {
    /// <summary>
    /// Expects a problem whose description lists hold nothing from an earlier setup. ListWeather[0]
    /// below is taken to be the weather added here, and a second call on the same problem would run
    /// every Add again, duplicating handlings, points and blocks. A null p fails at the first
    /// member access.
    /// </summary>
    public static void Init(TELVINOProblem2D p)
    {
      // symG is kept in a local as well as stored on the problem, because the left/right handling
      // pairs are registered on it later, once the matching bounds have been configured.
      TMSymmetry symG = new TMSymmetry();
      p.tmSymmetry = symG;

      // Adds one cable handling, one hole handling and one weather. The weather receives the value
      // p.IsMoist has when Init runs, so that flag has to be set on the problem before this call.
      p.Descr.ListCableHandling.Add(new CDCableHandling(Xlator.XI("3b2a65c8-b471-4949-b99a-51383661aa35", "Kabelhantering1")));
      p.Descr.ListHoleHandling.Add(new CDHoleHandling(Xlator.XI("e5486156-87c4-45ff-8ef9-5da4bfdd9417", "Rörhantering1")));
      p.Descr.ListWeather.Add(new CDWeather(Xlator.XI("4d34115d-8744-47a0-b064-8d1497480fd5", "Vädret"), p.IsMoist));

      // bh1 is later set as the MovingBound handling of both young-concrete blocks, bl6 and bl7.
      // Unlike bh2 to bh11 it is not linked to the weather, and its only setting here is a
      // TempDiff of 5.
      CDBdHMoving bh1 = new CDBdHMoving(Xlator.XI("ea81899e-7310-44aa-a4e5-29be47a7c52f", "Rörlig gjutrand"));
      bh1.TempDiff = 5;
      p.Descr.ListBoundHandling.Add(bh1);
      // bh2 to bh11 each follow the same three steps: point Weather at ListWeather[0], Attach the
      // handling to that weather's RefManager, then add it to ListBoundHandling. A new handling of
      // this kind should repeat all three so the weather's references match the handlings that use
      // it.
      CDBdHBottom bh2 = new CDBdHBottom(Xlator.XI("c1d8d325-00ce-47ef-81b5-18f2a9656e41", "Undersida vänster gammal betong"), false);
      bh2.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(bh2);
      p.Descr.ListBoundHandling.Add(bh2);
      // bh3 is the right-hand counterpart of bh2. The two are registered as a symmetric pair once
      // bl5's bottom bound has been assigned.
      CDBdHBottom bh3 = new CDBdHBottom(Xlator.XI("c7040c8e-3ebe-46a6-9ad7-b4398e1ae3ef", "Undersida höger gammal betong"), false);
      bh3.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(bh3);
      p.Descr.ListBoundHandling.Add(bh3);
      // bh4 is the only handling of this class. It is used on the top of bl7, while the top of bl6
      // uses bh5 of the plainer top class.
      CDBdHTopYCGlatt bh4 = new CDBdHTopYCGlatt(Xlator.XI("5ca43d6f-e1c6-4b10-b5fc-b83db1e1d758", "Ovansida ung betong glättning"), false);
      bh4.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(bh4);
      p.Descr.ListBoundHandling.Add(bh4);
      CDBdHTopYC bh5 = new CDBdHTopYC(Xlator.XI("0e811238-d92b-4fe8-81da-207aa2f7f5ca", "Ovansida ung betong"), false);
      bh5.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(bh5);
      p.Descr.ListBoundHandling.Add(bh5);
      // bh6 and bh7 cover the outer sides of the two shell blocks and are paired on symG after
      // bl3's right side is set. bh8 is shared by all four inner faces of the shells.
      CDBdHVertical bh6 = new CDBdHVertical(Xlator.XI("ddc0f414-37b0-4837-881f-8146b0b88fa3", "Vänster sida gammal betong"), false);
      bh6.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(bh6);
      p.Descr.ListBoundHandling.Add(bh6);
      CDBdHVertical bh7 = new CDBdHVertical(Xlator.XI("dd80a8d1-d0b3-4d08-9f24-995b46a20ec7", "Höger sida gammal betong"), false);
      bh7.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(bh7);
      p.Descr.ListBoundHandling.Add(bh7);
      CDBdHVertical bh8 = new CDBdHVertical(Xlator.XI("404854b3-185b-4f52-b140-07763a25f464", "Insida gammal betong"), false);
      bh8.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(bh8);
      p.Descr.ListBoundHandling.Add(bh8);
      // bh9 and bh10 cover the exposed parts of bl1's top left and right of the shells. bh11 is
      // reused for seven bounds: the middle top of bl1, the tops of bl2 and bl3, and the tops and
      // inner sides of bl4 and bl5.
      CDBdHTopYC bh9 = new CDBdHTopYC(Xlator.XI("40fc90b4-1985-4898-a877-c8ab54242936", "Ovansida vänster gammal betong"), false);
      bh9.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(bh9);
      p.Descr.ListBoundHandling.Add(bh9);
      CDBdHTopYC bh10 = new CDBdHTopYC(Xlator.XI("d695e921-3b08-4197-bf6b-3fde4329c7e3", "Ovansida höger gammal betong"), false);
      bh10.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(bh10);
      p.Descr.ListBoundHandling.Add(bh10);
      CDBdHTopYC bh11 = new CDBdHTopYC(Xlator.XI("c6ab107b-3ae7-43eb-96ff-0139275e2a60", "Ovansida gammal betong"), false);
      bh11.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(bh11);
      p.Descr.ListBoundHandling.Add(bh11);
      // bht1 is the one boundary handling here with fixed values instead of a weather link:
      // HTC.HTC 1000 with UseLayers off and Temp 6. Only bl0's bottom bound uses it.
      CDBdHConstantNonAir bht1 = new CDBdHConstantNonAir(Xlator.XI("381ad086-5819-450d-a984-21b344c5214b", "Mark undre snitt"));
      bht1.HTC.HTC = 1000;
      bht1.HTC.UseLayers = false;
      bht1.Temp = 6;
      p.Descr.ListBoundHandling.Add(bht1);
      // Five block handlings. lbht2 to lbht4 are old-concrete handlings built with
      // CDSimTypeEnum.Temp, and lbht5 is the young-concrete one. lbht3, lbht4 and lbht5 are each
      // shared by two blocks, so a change to one of them affects both blocks that reference it.
      CDBlHGround lbht1 = new CDBlHGround(Xlator.XI("8af550da-d841-4a9d-b073-1f86ad69d562", "Mark"));
      CDBlHOldConcrete lbht2 = new CDBlHOldConcrete(Xlator.XI("6556738c-0f65-4b24-a4f3-9ae4879e70fa", "Gammal betong platta på mark"), CDSimTypeEnum.Temp);
      CDBlHOldConcrete lbht3 = new CDBlHOldConcrete(Xlator.XI("879cf4bf-80d2-46b5-8cbb-db250246e564", "Gammal betong skalmur"), CDSimTypeEnum.Temp);
      CDBlHOldConcrete lbht4 = new CDBlHOldConcrete(Xlator.XI("2d9f2952-1175-4ac1-8ba8-39132a730152", "Gammal betong plattbärlag"), CDSimTypeEnum.Temp);
      CDBlHYoungConcrete lbht5 = new CDBlHYoungConcrete(Xlator.XI("fa57c72b-6416-4048-ab36-0f56f19cf785", "Ung betong"), CDSimTypeEnum.Temp);
      p.Descr.ListBlockHandling.Add(lbht1);
      p.Descr.ListBlockHandling.Add(lbht2);
      p.Descr.ListBlockHandling.Add(lbht3);
      p.Descr.ListBlockHandling.Add(lbht4);
      p.Descr.ListBlockHandling.Add(lbht5);

      // The size manager is set before any point is added, because each AddBasePoint call passes
      // it along with an x-name and a y-name. No numeric coordinate appears in this method;
      // positions are given only through these names.
      p.Geo.SizeManager = new SGSMSlab13b();
      // p0 and p7 are the bottom corners on y1. p1 to p6 trace the shared outline of bl0 and bl1,
      // with p3 and p4 on y2 instead of y3, so that outline leaves the y3 line between p2 and p5.
      SGPoint p0 = p.Geo.AddBasePoint("x1", "y1", p.Geo.SizeManager);
      SGPoint p7 = p.Geo.AddBasePoint("x6", "y1", p.Geo.SizeManager);
      SGPoint p1 = p.Geo.AddBasePoint("x1", "y3", p.Geo.SizeManager);
      SGPoint p2 = p.Geo.AddBasePoint("x2", "y3", p.Geo.SizeManager);
      SGPoint p3 = p.Geo.AddBasePoint("x3", "y2", p.Geo.SizeManager);
      SGPoint p4 = p.Geo.AddBasePoint("x4", "y2", p.Geo.SizeManager);
      SGPoint p5 = p.Geo.AddBasePoint("x5", "y3", p.Geo.SizeManager);
      SGPoint p6 = p.Geo.AddBasePoint("x6", "y3", p.Geo.SizeManager);

      // Six points on yy3 from xx1 to xx6 form bl1's top edge. They split it into five segments:
      // left exposed part, under the left shell, under bl6, under the right shell, right exposed
      // part.
      SGPoint p8 = p.Geo.AddBasePoint("xx1", "yy3", p.Geo.SizeManager);
      SGPoint p9 = p.Geo.AddBasePoint("xx2", "yy3", p.Geo.SizeManager);
      SGPoint p10 = p.Geo.AddBasePoint("xx3", "yy3", p.Geo.SizeManager);
      SGPoint p11 = p.Geo.AddBasePoint("xx4", "yy3", p.Geo.SizeManager);
      SGPoint p12 = p.Geo.AddBasePoint("xx5", "yy3", p.Geo.SizeManager);
      SGPoint p13 = p.Geo.AddBasePoint("xx6", "yy3", p.Geo.SizeManager);

      // p16 and p17 are bl6's top corners. They are also vertices of the shell outlines, which is
      // why each shell's inner side is split into a lower and an upper bound further down.
      SGPoint p16 = p.Geo.AddBasePoint("xx3", "yy4", p.Geo.SizeManager);
      SGPoint p17 = p.Geo.AddBasePoint("xx4", "yy4", p.Geo.SizeManager);

      // Row yy5 holds the tops of the shells and the bottoms of the two slab-bearing layer blocks.
      // xx2s and xx5s add p20 and p23, the inner corners of bl4 and bl5.
      SGPoint p18 = p.Geo.AddBasePoint("xx1", "yy5", p.Geo.SizeManager);
      SGPoint p19 = p.Geo.AddBasePoint("xx2", "yy5", p.Geo.SizeManager);
      SGPoint p20 = p.Geo.AddBasePoint("xx2s", "yy5", p.Geo.SizeManager);
      SGPoint p21 = p.Geo.AddBasePoint("xx3", "yy5", p.Geo.SizeManager);
      SGPoint p22 = p.Geo.AddBasePoint("xx4", "yy5", p.Geo.SizeManager);
      SGPoint p23 = p.Geo.AddBasePoint("xx5s", "yy5", p.Geo.SizeManager);
      SGPoint p24 = p.Geo.AddBasePoint("xx5", "yy5", p.Geo.SizeManager);
      SGPoint p25 = p.Geo.AddBasePoint("xx6", "yy5", p.Geo.SizeManager);

      // Row yy5s holds the tops of bl4 and bl5 and the lower edges of bl7 on both sides.
      SGPoint p26 = p.Geo.AddBasePoint("xx1", "yy5s", p.Geo.SizeManager);
      SGPoint p27 = p.Geo.AddBasePoint("xx2s", "yy5s", p.Geo.SizeManager);
      SGPoint p28 = p.Geo.AddBasePoint("xx5s", "yy5s", p.Geo.SizeManager);
      SGPoint p29 = p.Geo.AddBasePoint("xx6", "yy5s", p.Geo.SizeManager);

      // p14 and p15 are bl7's top corners. The variable numbers do not follow creation order, so
      // the names alone do not show the order in which points were added.
      SGPoint p14 = p.Geo.AddBasePoint("xx1", "yy6", p.Geo.SizeManager);
      SGPoint p15 = p.Geo.AddBasePoint("xx6", "yy6", p.Geo.SizeManager);

      // AddBlock takes the outline as an ordered list of SGPoint objects. Neighbouring blocks
      // reuse the same point objects for shared corners and list them in opposite order: bl0 runs
      // p6, p5, …, p1 along its upper outline while bl1 runs p1, p2, …, p6.
      SGBlock bl0 = p.AddBlock(new List<SGPoint> { p0, p7, p6, p5, p4, p3, p2, p1 });
      bl0.Name.GivenName = Xlator.XI("f2a56271-8f22-438d-ae59-455a41589155", "Mark");
      // BlockMapping is indexed with the new block right after AddBlock, so the code relies on
      // AddBlock having created that entry.
      p.Descr.BlockMapping[bl0].IsYoungConcrete = false;
      p.Descr.BlockMapping[bl0].Handling = lbht1;
      // Attach is reached through the Handling property just assigned, so it registers the mapping
      // with lbht1. Swapping these two lines would attach to whatever handling the mapping held
      // before.
      p.Descr.BlockMapping[bl0].Handling.RefManager.Attach(p.Descr.BlockMapping[bl0]);
      // bl0 is the only block whose StartTemp is changed here; every other block keeps the start
      // temperature its mapping already had.
      p.Descr.BlockMapping[bl0].StartTemp.TempType = CDStartTemp.StartTempType.GroundModel;
      // bl1 has twelve corners. Its lower outline reuses p1 to p6 from bl0, then its top runs
      // right to left through p13 to p8, so each top segment is a separate bound that can carry
      // its own handling.
      SGBlock bl1 = p.AddBlock(new List<SGPoint> { p1, p2, p3, p4, p5, p6, p13, p12, p11, p10, p9, p8 });
      bl1.Name.GivenName = Xlator.XI("fcd0bb91-ed65-4bbf-b006-cf3f197690cd", "Platta på mark");
      p.Descr.BlockMapping[bl1].IsYoungConcrete = false;
      p.Descr.BlockMapping[bl1].Handling = lbht2;
      p.Descr.BlockMapping[bl1].Handling.RefManager.Attach(p.Descr.BlockMapping[bl1]);
      // The left shell's right side passes through p16, the corner it shares with bl6 and bl7.
      // That splits the side into two bounds.
      SGBlock bl2 = p.AddBlock(new List<SGPoint> { p9, p10, p16, p21, p20, p19 });
      bl2.Name.GivenName = Xlator.XI("adace99d-c42d-4f9b-bb5c-098aa8815429", "Skalmur, vänster skal");
      p.Descr.BlockMapping[bl2].IsYoungConcrete = false;
      p.Descr.BlockMapping[bl2].Handling = lbht3;
      p.Descr.BlockMapping[bl2].Handling.RefManager.Attach(p.Descr.BlockMapping[bl2]);
      // The right shell mirrors bl2. Its left side is split at p17, and it shares lbht3 with bl2.
      SGBlock bl3 = p.AddBlock(new List<SGPoint> { p11, p12, p24, p23, p22, p17 });
      bl3.Name.GivenName = Xlator.XI("57a20666-5c38-4abf-b1bb-babe60319f0f", "Skalmur, höger skal");
      p.Descr.BlockMapping[bl3].IsYoungConcrete = false;
      p.Descr.BlockMapping[bl3].Handling = lbht3;
      p.Descr.BlockMapping[bl3].Handling.RefManager.Attach(p.Descr.BlockMapping[bl3]);
      // bl4 and bl5 each have five corners. p20 and p23 give each an inner side that faces bl7,
      // which later receives bh11.
      SGBlock bl4 = p.AddBlock(new List<SGPoint> { p18, p19, p20, p27, p26 });
      bl4.Name.GivenName = Xlator.XI("75c2fc4f-a705-4390-bd0b-6a75739bdce6", "Plattbärlag vänstra");
      p.Descr.BlockMapping[bl4].IsYoungConcrete = false;
      p.Descr.BlockMapping[bl4].Handling = lbht4;
      p.Descr.BlockMapping[bl4].Handling.RefManager.Attach(p.Descr.BlockMapping[bl4]);
      SGBlock bl5 = p.AddBlock(new List<SGPoint> { p23, p24, p25, p29, p28 });
      bl5.Name.GivenName = Xlator.XI("716ac05f-b65e-493a-bd1b-7aa92ba8e87d", "Plattbärlag högra");
      p.Descr.BlockMapping[bl5].IsYoungConcrete = false;
      p.Descr.BlockMapping[bl5].Handling = lbht4;
      p.Descr.BlockMapping[bl5].Handling.RefManager.Attach(p.Descr.BlockMapping[bl5]);
      // bl6 is the lower young-concrete block, sitting between the shells on bl1's p10–p11
      // segment. Setting IsYoungConcrete to true here and on bl7 is what separates these two
      // blocks from the six old ones in this setup.
      SGBlock bl6 = p.AddBlock(new List<SGPoint> { p10, p11, p17, p16 });
      bl6.Name.GivenName = Xlator.XI("0bf31f62-b68e-4038-8e22-de2268b3e3a3", "Pågjutning del 1");
      p.Descr.BlockMapping[bl6].IsYoungConcrete = true;
      p.Descr.BlockMapping[bl6].Handling = lbht5;
      p.Descr.BlockMapping[bl6].Handling.RefManager.Attach(p.Descr.BlockMapping[bl6]);
      // bl7 wraps over the tops of bl4, bl2, bl6, bl3 and bl5 through twelve corners and closes
      // along p15–p14 at the top.
      SGBlock bl7 = p.AddBlock(new List<SGPoint> { p26, p27, p20, p21, p16, p17, p22, p23, p28, p29, p15, p14 });
      bl7.Name.GivenName = Xlator.XI("e3a26b30-bb5f-434b-8765-977fd3e10140", "Pågjutning del 2");
      p.Descr.BlockMapping[bl7].IsYoungConcrete = true;
      p.Descr.BlockMapping[bl7].Handling = lbht5;
      p.Descr.BlockMapping[bl7].Handling.RefManager.Attach(p.Descr.BlockMapping[bl7]);

      // Channels are placed by an x-name and a y-name, like base points. ch1–ch9 form a 3-by-3
      // grid over mx3–mx5 and my1–my3. ch10–ch12 form a row at my4 and ch14–ch16 a column at mx4.
      // ch18–ch20 and ch21–ch23 are columns at mx7 and mx1 over my7–my9. ch13 and ch17 sit at
      // (mx2, my5) and (mx6, my5).
      SGMeasurementChannel ch1 = p.AddChannel("mx3", "my1", Xlator.XI("45c61f13-957c-4e31-a415-e96a3135f98f", "Nedre vänster del 1 ung betong"));
      SGMeasurementChannel ch2 = p.AddChannel("mx4", "my1", Xlator.XI("b0f921e6-f2ff-443f-a73c-c8d878319f32", "Nedre mitten del 1 ung betong"));
      SGMeasurementChannel ch3 = p.AddChannel("mx5", "my1", Xlator.XI("3f835c08-a16a-4ef6-9de3-77d38b92d1ba", "Nedre höger del 1 ung betong"));
      SGMeasurementChannel ch4 = p.AddChannel("mx3", "my2", Xlator.XI("f2669463-a14e-4690-8d9c-79e2540ea548", "Mitten vänstra del 1 ung betong"));
      SGMeasurementChannel ch5 = p.AddChannel("mx4", "my2", Xlator.XI("12eb0cfa-bd93-4a65-af3e-9a6e082c6c80", "Mitten mitten del 1 ung betong"));
      SGMeasurementChannel ch6 = p.AddChannel("mx5", "my2", Xlator.XI("2f4021ed-1686-42a3-997f-bb94dac2988a", "Mitten högra del 1 ung betong"));
      SGMeasurementChannel ch7 = p.AddChannel("mx3", "my3", Xlator.XI("84d542aa-8613-4911-a5ac-45b062a13510", "Övre vänster del 1 ung betong"));
      SGMeasurementChannel ch8 = p.AddChannel("mx4", "my3", Xlator.XI("fdbe8f9d-56c5-4b63-9b20-d9c8ac314f78", "Övre mitten del 1 ung betong"));
      SGMeasurementChannel ch9 = p.AddChannel("mx5", "my3", Xlator.XI("08e68c80-e1c7-417c-a2fb-cfa9cde5e0b7", "Övre höger del 1 ung betong"));
      SGMeasurementChannel ch10 = p.AddChannel("mx3", "my4", Xlator.XI("033daba2-c456-4f2b-88f4-4745329644d6", "Nedre snitt vänster del 2 ung betong"));
      SGMeasurementChannel ch11 = p.AddChannel("mx4", "my4", Xlator.XI("75391216-78c5-4463-a32f-56b82d4dc8d2", "Nedre snitt mitten del 2 ung betong"));
      SGMeasurementChannel ch12 = p.AddChannel("mx5", "my4", Xlator.XI("42cc6903-9fa7-4292-abba-ba1049ea641f", "Nedre snitt höger del 2 ung betong"));
      SGMeasurementChannel ch13 = p.AddChannel("mx2", "my5", Xlator.XI("4e5d2249-8e15-428a-8ddd-3af9b0f38276", "Ovanför vägg vänster hörn ung betong"));
      SGMeasurementChannel ch14 = p.AddChannel("mx4", "my6", Xlator.XI("ffce36d2-9d41-4014-9fdb-a5c4b6da8436", "Ovanför vägg mitten undre ung betong"));
      SGMeasurementChannel ch15 = p.AddChannel("mx4", "my8", Xlator.XI("1742fb4f-c437-46d5-b160-5dc938ab1007", "Ovanför vägg mitten mitten ung betong"));
      SGMeasurementChannel ch16 = p.AddChannel("mx4", "my9", Xlator.XI("ac142c44-9538-4227-8eef-cac982fcd07d", "Ovanför vägg mitten övre ung betong"));
      SGMeasurementChannel ch17 = p.AddChannel("mx6", "my5", Xlator.XI("61d34f69-4164-4b2b-b3ce-36d60876935e", "Ovanför vägg höger hörn ung betong"));
      SGMeasurementChannel ch18 = p.AddChannel("mx7", "my7", Xlator.XI("ae663ecb-9674-4de8-8883-b14a82e18753", "Högra snitt undre del 2 ung betong"));
      SGMeasurementChannel ch19 = p.AddChannel("mx7", "my8", Xlator.XI("3295ee38-3def-4bde-9bd5-7cbd0edee6b0", "Högra snitt mitten del 2 ung betong"));
      SGMeasurementChannel ch20 = p.AddChannel("mx7", "my9", Xlator.XI("bba3fa9d-8af4-4b3b-899a-3ed4812ce2fa", "Högra snitt övre del 2 ung betong"));
      SGMeasurementChannel ch21 = p.AddChannel("mx1", "my7", Xlator.XI("29d1fb88-190c-4c2d-b786-d8ace5851dee", "Vänstra snitt undre del 2 ung betong"));
      SGMeasurementChannel ch22 = p.AddChannel("mx1", "my8", Xlator.XI("72538f3a-6ee1-4789-b6cc-ff2bdc96d880", "Vänstra snitt mitten del 2 ung betong"));
      SGMeasurementChannel ch23 = p.AddChannel("mx1", "my9", Xlator.XI("46acf62c-3872-4485-affc-8f62fa57f16c", "Vänstra snitt övre del 2 ung betong"));
      // chAir has no position and is built with TypeEnum.Air. It appears only in the three
      // temperature comparison diagrams, once each and only with false.
      SGMeasurementChannel chAir = p.AddChannel(SGMeasurementChannel.TypeEnum.Air, Xlator.XI("ce84cd6a-2c2f-435f-af37-b39b79cd6a29", "Luft"));

      // bo and cob are reused for every bound below. Each group re-reads cob from the current
      // block's BoundMapping before changing it; skipping that read would change the previous
      // bound's mapping instead.
      SGBlockBound bo;
      CDBlockBound cob;
      // The query point is the midpoint of two corners, so it lies on the edge joining them only
      // if they are consecutive corners of that block's outline. With p0 at (0, 0) and p7 at (4,
      // 0), the query would be (2, 0) on the bottom edge, while two non-adjacent corners could
      // give a point inside the block. 0.0005 is passed as the second argument in every lookup
      // here.
      bo = bl0.FindBound((p0 + p7) / 2, 0.0005);
      bo.Name.GivenName = Xlator.XI("5bb98e3b-4fb2-494c-8a5c-ca66d93668df", "Undre snitt");
      cob = p.Descr.BlockMapping[bl0].BoundMapping[bo];
      // Every bound that gets a handling in this method is first set to BoundType NORMAL.
      cob.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cob.Handling = bht1;
      bht1.RefManager.Attach(cob);
      // bl0's left and right cut edges are only named. No mapping is fetched and no handling is
      // assigned, unlike its bottom; the same holds for the cut edges of bl1, bl4, bl5 and bl7.
      bo = bl0.FindBound((p0 + p1) / 2, 0.0005);
      bo.Name.GivenName = Xlator.XI("1259c93b-fe60-4bc9-b4c8-83dbfc005608", "Vänster snitt");
      bo = bl0.FindBound((p7 + p6) / 2, 0.0005);
      bo.Name.GivenName = Xlator.XI("8f49819f-f9a5-49be-93a8-bbe82149900f", "Höger snitt");
      bo = bl1.FindBound((p1 + p8) / 2, 0.0005);
      bo.Name.GivenName = Xlator.XI("2c79f5ff-6b13-4289-aa43-453020247a81", "Vänster snitt");
      bo = bl1.FindBound((p6 + p13) / 2, 0.0005);
      bo.Name.GivenName = Xlator.XI("47d1c59b-ff66-4c9c-a396-e75912fc851a", "Höger snitt");
      // Only the three bl1 top segments not covered by a shell get handlings: p8–p9, p10–p11 under
      // bl6, and p12–p13. The segments p9–p10 and p11–p12 under the shells are not looked up.
      bo = bl1.FindBound((p8 + p9) / 2, 0.0005);
      bo.Name.GivenName = Xlator.XI("f918cd09-0baa-414a-9cb8-a70c15a7e687", "Ovansida vänster");
      cob = p.Descr.BlockMapping[bl1].BoundMapping[bo];
      cob.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cob.Handling = bh9;
      bh9.RefManager.Attach(cob);
      bo = bl1.FindBound((p10 + p11) / 2, 0.0005);
      bo.Name.GivenName = Xlator.XI("0e0e71e1-8a03-419f-9359-b0172b0530b9", "Ovansida inre");
      cob = p.Descr.BlockMapping[bl1].BoundMapping[bo];
      cob.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cob.Handling = bh11;
      bh11.RefManager.Attach(cob);
      bo = bl1.FindBound((p12 + p13) / 2, 0.0005);
      bo.Name.GivenName = Xlator.XI("d4177d68-fadf-487e-80cd-09c7cf7d531e", "Ovansida höger");
      cob = p.Descr.BlockMapping[bl1].BoundMapping[bo];
      cob.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cob.Handling = bh10;
      bh10.RefManager.Attach(cob);
      // cob here is still bl1's right top mapping, just given bh10. The call registers it with bh9
      // as the left and bh10 as the right handling, so it must stay before the next lookup
      // overwrites cob.
      symG.Add(cob, bh9, bh10);
      bo = bl2.FindBound((p9 + p19) / 2, 0.0005);
      bo.Name.GivenName = Xlator.XI("265175e4-cce6-4e8e-906c-564ccd1fe168", "Vänster sida");
      cob = p.Descr.BlockMapping[bl2].BoundMapping[bo];
      cob.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cob.Handling = bh6;
      bh6.RefManager.Attach(cob);
      // The right side of bl2 is looked up in two pieces split at p16. One midpoint over p10 and
      // p21 would not hit a single edge. Both pieces use bh8.
      bo = bl2.FindBound((p10 + p16) / 2, 0.0005);
      bo.Name.GivenName = Xlator.XI("62580c25-7b8c-425c-b15e-21c2c538a44d", "Höger sida nedre");
      cob = p.Descr.BlockMapping[bl2].BoundMapping[bo];
      cob.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cob.Handling = bh8;
      bh8.RefManager.Attach(cob);
      bo = bl2.FindBound((p16 + p21) / 2, 0.0005);
      bo.Name.GivenName = Xlator.XI("a72d97b7-40f5-430a-9542-8d9afd96224d", "Höger sida övre");
      cob = p.Descr.BlockMapping[bl2].BoundMapping[bo];
      cob.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cob.Handling = bh8;
      bh8.RefManager.Attach(cob);
      bo = bl2.FindBound((p19 + p21) / 2, 0.0005);
      bo.Name.GivenName = Xlator.XI("c372d55f-b94e-47b7-9e66-b4b0928e77a0", "Ovansida");
      cob = p.Descr.BlockMapping[bl2].BoundMapping[bo];
      cob.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cob.Handling = bh11;
      bh11.RefManager.Attach(cob);
      // The left side of bl3 is split at p17 in the same way. With these two bounds, all four
      // inner shell faces use bh8.
      bo = bl3.FindBound((p11 + p17) / 2, 0.0005);
      bo.Name.GivenName = Xlator.XI("16641480-8f0e-4bda-9356-9c7248e90eb4", "Vänster sida nedre del");
      cob = p.Descr.BlockMapping[bl3].BoundMapping[bo];
      cob.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cob.Handling = bh8;
      bh8.RefManager.Attach(cob);
      bo = bl3.FindBound((p17 + p22) / 2, 0.0005);
      bo.Name.GivenName = Xlator.XI("1e8a47af-6667-471b-911c-739c8c8e333f", "Vänster sida övre del");
      cob = p.Descr.BlockMapping[bl3].BoundMapping[bo];
      cob.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cob.Handling = bh8;
      bh8.RefManager.Attach(cob);
      bo = bl3.FindBound((p22 + p23) / 2, 0.0005);
      bo.Name.GivenName = Xlator.XI("82c57a93-67ad-4f35-bac8-6cbf98281b7f", "Ovansida");
      cob = p.Descr.BlockMapping[bl3].BoundMapping[bo];
      cob.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cob.Handling = bh11;
      bh11.RefManager.Attach(cob);
      bo = bl3.FindBound((p12 + p24) / 2, 0.0005);
      bo.Name.GivenName = Xlator.XI("23c1150c-4a00-4265-972b-d64860879a83", "Höger sida");
      cob = p.Descr.BlockMapping[bl3].BoundMapping[bo];
      cob.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cob.Handling = bh7;
      bh7.RefManager.Attach(cob);
      // cob is bl3's right side with bh7 at this point, so the bh6/bh7 pair is registered against
      // that bound.
      symG.Add(cob, bh6, bh7);
      bo = bl4.FindBound((p18 + p26) / 2, 0.0005);
      bo.Name.GivenName = Xlator.XI("235e0e8e-a06e-4ba7-96c6-cad81cd3c2ed", "Vänster snitt");
      // bl4's inner side p20–p27 faces bl7. It uses bh11, the same handling as bl4's top.
      bo = bl4.FindBound((p20 + p27) / 2, 0.0005);
      bo.Name.GivenName = Xlator.XI("86fa3284-9906-45fd-a20e-b1d531ab2509", "Höger sida");
      cob = p.Descr.BlockMapping[bl4].BoundMapping[bo];
      cob.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cob.Handling = bh11;
      bh11.RefManager.Attach(cob);
      bo = bl4.FindBound((p26 + p27) / 2, 0.0005);
      bo.Name.GivenName = Xlator.XI("0c072263-e8ab-4e23-83db-69eb10b483c1", "Ovansida");
      cob = p.Descr.BlockMapping[bl4].BoundMapping[bo];
      cob.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cob.Handling = bh11;
      bh11.RefManager.Attach(cob);
      // bl4's bottom uses bh2, which is linked to the weather. The same holds for bl5's bottom
      // with bh3 below.
      bo = bl4.FindBound((p18 + p19) / 2, 0.0005);
      bo.Name.GivenName = Xlator.XI("41abd285-55ae-424d-a292-b1538c11b8a8", "Undersida");
      cob = p.Descr.BlockMapping[bl4].BoundMapping[bo];
      cob.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cob.Handling = bh2;
      bh2.RefManager.Attach(cob);
      bo = bl5.FindBound((p25 + p29) / 2, 0.0005);
      bo.Name.GivenName = Xlator.XI("24eb2b74-200f-4c26-a209-bec94f023ae0", "Höger snitt");
      bo = bl5.FindBound((p23 + p28) / 2, 0.0005);
      bo.Name.GivenName = Xlator.XI("c161677e-280f-4c19-85f5-6943154dbcdc", "Vänster sida");
      cob = p.Descr.BlockMapping[bl5].BoundMapping[bo];
      cob.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cob.Handling = bh11;
      bh11.RefManager.Attach(cob);
      bo = bl5.FindBound((p28 + p29) / 2, 0.0005);
      bo.Name.GivenName = Xlator.XI("ff6b5fda-2995-43dd-b8ba-6d0cc22faeef", "Ovansida");
      cob = p.Descr.BlockMapping[bl5].BoundMapping[bo];
      cob.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cob.Handling = bh11;
      bh11.RefManager.Attach(cob);
      bo = bl5.FindBound((p24 + p25) / 2, 0.0005);
      bo.Name.GivenName = Xlator.XI("fc059c8c-b159-4c4c-979b-09a189d68311", "Undersida");
      cob = p.Descr.BlockMapping[bl5].BoundMapping[bo];
      cob.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cob.Handling = bh3;
      bh3.RefManager.Attach(cob);
      // cob is bl5's bottom with bh3, so the bh2/bh3 pair is registered on that bound after its
      // handling is set.
      symG.Add(cob, bh2, bh3);
      bo = bl6.FindBound((p16 + p17) / 2, 0.0005);
      bo.Name.GivenName = Xlator.XI("580d413c-5da4-45aa-bbfe-a44aaf497b45", "Ovansida ung betong");
      cob = p.Descr.BlockMapping[bl6].BoundMapping[bo];
      cob.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cob.Handling = bh5;
      bh5.RefManager.Attach(cob);
      // The moving bound is not found with FindBound but read from the block mapping's
      // MovingBound. Both young blocks get bh1 here and in bl7's section, and the MovingBound
      // object itself is what gets attached.
      p.Descr.BlockMapping[bl6].MovingBound.Handling = bh1;
      bh1.RefManager.Attach(p.Descr.BlockMapping[bl6].MovingBound);
      bo = bl7.FindBound((p26 + p14) / 2, 0.0005);
      bo.Name.GivenName = Xlator.XI("5201aaad-f7d1-4619-9579-fdddfaf39d2f", "Vänster snitt");
      bo = bl7.FindBound((p29 + p15) / 2, 0.0005);
      bo.Name.GivenName = Xlator.XI("cf7763ee-6967-496a-aa8f-ab34854ec4ce", "Höger snitt");
      // bl7's top is the only bound that uses bh4, while bl6's top above uses bh5.
      bo = bl7.FindBound((p14 + p15) / 2, 0.0005);
      bo.Name.GivenName = Xlator.XI("182cb92a-d2cc-4e0f-9400-19ec79306d19", "Ovansida ung betong");
      cob = p.Descr.BlockMapping[bl7].BoundMapping[bo];
      cob.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cob.Handling = bh4;
      bh4.RefManager.Attach(cob);
      p.Descr.BlockMapping[bl7].MovingBound.Handling = bh1;
      bh1.RefManager.Attach(p.Descr.BlockMapping[bl7].MovingBound);

      // These three calls run once the description holds every block, handling and bound
      // assignment. Moving them earlier would have them work on a partial description.
      p.Descr.RecalcFilling();
      p.Descr.CheckBoundVisibility(false);
      p.MeshSize.Analyze(p.Descr);
      // Four diagram definitions need no arguments. The three animated colour maps that follow
      // differ only in their value type (Temperature, Maturity, Strength), and all use the Heat
      // source.
      p.Results.AddDiagDef(new RSMeshDiagDef());
      p.Results.AddDiagDef(new RSEventListDef());
      p.Results.AddDiagDef(new RSEarlyFreezingMapDef());
      p.Results.AddDiagDef(new RSTMaxExceededMapDef());
      p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("5128839e-ad2e-4783-8929-53fd96bc928a", "Animerad färgkarta"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat));
      p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("39c196e4-e7eb-4a29-896c-32906b26eaa9", "Animerad färgkarta"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat));
      p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("58e694af-2a64-4da2-82e1-da838a3a2d59", "Animerad färgkarta"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat));

      // cd is reused for each curve diagram: create it, fill ListDefs, then hand it to AddDiagDef.
      // The next new RSCurveDiagDef replaces the local, not the one already added.
      RSCurveDiagDef cd;
      // Each block gets three curves, Min, Max and Ave, so this diagram holds six curves for the
      // two young blocks.
      cd = new RSCurveDiagDef(Xlator.XI("6f582b32-d505-4d5f-ac76-96759e68b203", "Blockens min/max/medel ung betong"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
      cd.ListDefs.Add(new RSBlockCurveDef(bl6, RSMinMaxAveEnum.Min));
      cd.ListDefs.Add(new RSBlockCurveDef(bl6, RSMinMaxAveEnum.Max));
      cd.ListDefs.Add(new RSBlockCurveDef(bl6, RSMinMaxAveEnum.Ave));
      cd.ListDefs.Add(new RSBlockCurveDef(bl7, RSMinMaxAveEnum.Min));
      cd.ListDefs.Add(new RSBlockCurveDef(bl7, RSMinMaxAveEnum.Max));
      cd.ListDefs.Add(new RSBlockCurveDef(bl7, RSMinMaxAveEnum.Ave));
      p.Results.AddDiagDef(cd);
      // Old-concrete temperatures cover bl1, bl4 and bl5, nine curves in all. bl0, bl2 and bl3 get
      // no block curves.
      cd = new RSCurveDiagDef(Xlator.XI("d54ccaa6-f2a6-449b-922f-71e957dfeefd", "Blockens min/max/medel plattbärlag+undre bjälklag"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
      cd.ListDefs.Add(new RSBlockCurveDef(bl1, RSMinMaxAveEnum.Min));
      cd.ListDefs.Add(new RSBlockCurveDef(bl1, RSMinMaxAveEnum.Max));
      cd.ListDefs.Add(new RSBlockCurveDef(bl1, RSMinMaxAveEnum.Ave));
      cd.ListDefs.Add(new RSBlockCurveDef(bl4, RSMinMaxAveEnum.Min));
      cd.ListDefs.Add(new RSBlockCurveDef(bl4, RSMinMaxAveEnum.Max));
      cd.ListDefs.Add(new RSBlockCurveDef(bl4, RSMinMaxAveEnum.Ave));
      cd.ListDefs.Add(new RSBlockCurveDef(bl5, RSMinMaxAveEnum.Min));
      cd.ListDefs.Add(new RSBlockCurveDef(bl5, RSMinMaxAveEnum.Max));
      cd.ListDefs.Add(new RSBlockCurveDef(bl5, RSMinMaxAveEnum.Ave));
      p.Results.AddDiagDef(cd);
      // Same six young-block curves as the first curve diagram, with Maturity as the value type.
      cd = new RSCurveDiagDef(Xlator.XI("0448a043-fd63-499c-9efe-dca12864f3a2", "Blockens min/max/medel"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
      cd.ListDefs.Add(new RSBlockCurveDef(bl6, RSMinMaxAveEnum.Min));
      cd.ListDefs.Add(new RSBlockCurveDef(bl6, RSMinMaxAveEnum.Max));
      cd.ListDefs.Add(new RSBlockCurveDef(bl6, RSMinMaxAveEnum.Ave));
      cd.ListDefs.Add(new RSBlockCurveDef(bl7, RSMinMaxAveEnum.Min));
      cd.ListDefs.Add(new RSBlockCurveDef(bl7, RSMinMaxAveEnum.Max));
      cd.ListDefs.Add(new RSBlockCurveDef(bl7, RSMinMaxAveEnum.Ave));
      p.Results.AddDiagDef(cd);
      // Same six curves again, with Strength as the value type.
      cd = new RSCurveDiagDef(Xlator.XI("e2fb560a-03dc-433e-b7c2-b6ad40654acf", "Blockens min/max/medel"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
      cd.ListDefs.Add(new RSBlockCurveDef(bl6, RSMinMaxAveEnum.Min));
      cd.ListDefs.Add(new RSBlockCurveDef(bl6, RSMinMaxAveEnum.Max));
      cd.ListDefs.Add(new RSBlockCurveDef(bl6, RSMinMaxAveEnum.Ave));
      cd.ListDefs.Add(new RSBlockCurveDef(bl7, RSMinMaxAveEnum.Min));
      cd.ListDefs.Add(new RSBlockCurveDef(bl7, RSMinMaxAveEnum.Max));
      cd.ListDefs.Add(new RSBlockCurveDef(bl7, RSMinMaxAveEnum.Ave));
      p.Results.AddDiagDef(cd);
      // Each channel is added twice, first with false and then with true, and chAir is added once
      // with false. This diagram holds 19 curves for ch1 to ch9.
      cd = new RSCurveDiagDef(Xlator.XI("6612465a-73f4-48c7-b5fc-4ac7b8222f07", "Mätdata jmf. simulering del 1"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
      cd.ListDefs.Add(new RSChannelCurveDef(ch1, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch1, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch2, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch2, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch3, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch3, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch4, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch4, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch5, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch5, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch6, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch6, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch7, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch7, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch8, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch8, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch9, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch9, true));
      cd.ListDefs.Add(new RSChannelCurveDef(chAir, false));
      p.Results.AddDiagDef(cd);
      // Temperature curves for ch10 to ch17 in the same false/true order, plus chAir: 17 curves.
      cd = new RSCurveDiagDef(Xlator.XI("7df594cb-44b8-437c-af67-9b4f013d1536", "Mätdata jmf. simulering del 2 ovanför vägg"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
      cd.ListDefs.Add(new RSChannelCurveDef(ch10, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch10, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch11, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch11, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch12, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch12, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch13, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch13, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch14, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch14, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch15, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch15, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch16, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch16, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch17, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch17, true));
      cd.ListDefs.Add(new RSChannelCurveDef(chAir, false));
      p.Results.AddDiagDef(cd);
      // Temperature curves for ch18 to ch23 plus chAir: 13 curves. This closes the three
      // temperature comparison diagrams.
      cd = new RSCurveDiagDef(Xlator.XI("e8b7f0e4-637e-46ce-8377-873f9a63ca5a", "Mätdata jmf. simulering del 2 höger/vänster snitt"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
      cd.ListDefs.Add(new RSChannelCurveDef(ch18, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch18, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch19, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch19, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch20, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch20, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch21, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch21, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch22, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch22, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch23, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch23, true));
      cd.ListDefs.Add(new RSChannelCurveDef(chAir, false));
      p.Results.AddDiagDef(cd);
      // The Maturity comparison diagrams repeat the channel lists of the temperature ones but
      // leave out chAir, so this one holds 18 curves.
      cd = new RSCurveDiagDef(Xlator.XI("9210362a-be51-4374-b516-0c2a88ffcb3e", "Mätdata jmf. simulering del 1"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
      cd.ListDefs.Add(new RSChannelCurveDef(ch1, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch1, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch2, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch2, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch3, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch3, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch4, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch4, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch5, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch5, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch6, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch6, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch7, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch7, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch8, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch8, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch9, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch9, true));
      p.Results.AddDiagDef(cd);
      // Maturity curves for ch10 to ch17 without chAir: 16 curves.
      cd = new RSCurveDiagDef(Xlator.XI("401cbd49-05f8-423d-b23b-184cc6011ff1", "Mätdata jmf. simulering del 2 ovanför vägg"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
      cd.ListDefs.Add(new RSChannelCurveDef(ch10, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch10, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch11, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch11, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch12, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch12, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch13, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch13, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch14, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch14, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch15, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch15, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch16, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch16, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch17, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch17, true));
      p.Results.AddDiagDef(cd);
      // Maturity curves for ch18 to ch23: 12 curves.
      cd = new RSCurveDiagDef(Xlator.XI("6ab4cfbf-61d2-4c0b-93e1-aa9da6a19ed6", "Mätdata jmf. simulering del 2 höger/vänster snitt"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
      cd.ListDefs.Add(new RSChannelCurveDef(ch18, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch18, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch19, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch19, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch20, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch20, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch21, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch21, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch22, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch22, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch23, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch23, true));
      p.Results.AddDiagDef(cd);
      // The Strength comparison diagrams use the same three channel groups as the Maturity ones,
      // also without chAir; this first one holds 18 curves.
      cd = new RSCurveDiagDef(Xlator.XI("e25b8be7-6fee-4121-b8bb-09a8931c3866", "Mätdata jmf. simulering del 1"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
      cd.ListDefs.Add(new RSChannelCurveDef(ch1, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch1, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch2, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch2, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch3, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch3, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch4, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch4, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch5, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch5, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch6, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch6, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch7, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch7, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch8, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch8, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch9, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch9, true));
      p.Results.AddDiagDef(cd);
      // Strength curves for ch10 to ch17: 16 curves.
      cd = new RSCurveDiagDef(Xlator.XI("a4800a20-6391-4149-8a16-b958b99baaa6", "Mätdata jmf. simulering del 2 ovanför vägg"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
      cd.ListDefs.Add(new RSChannelCurveDef(ch10, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch10, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch11, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch11, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch12, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch12, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch13, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch13, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch14, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch14, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch15, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch15, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch16, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch16, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch17, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch17, true));
      p.Results.AddDiagDef(cd);
      // Last of the nine channel comparison diagrams: 12 Strength curves for ch18 to ch23. Once it
      // is added, Init returns with the problem fully populated.
      cd = new RSCurveDiagDef(Xlator.XI("acd08ad4-88d0-4747-8336-a94b5fd18b3f", "Mätdata jmf. simulering del 2 höger/vänster snitt"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
      cd.ListDefs.Add(new RSChannelCurveDef(ch18, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch18, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch19, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch19, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch20, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch20, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch21, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch21, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch22, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch22, true));
      cd.ListDefs.Add(new RSChannelCurveDef(ch23, false));
      cd.ListDefs.Add(new RSChannelCurveDef(ch23, true));
      p.Results.AddDiagDef(cd);
    }
  }
}
