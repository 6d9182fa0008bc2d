/*
 * Builds one fixed two-dimensional slab model inside the TELVINOProblem2D handed to Init, with
 * ground, several old concrete parts and a new cast in two parts. The work runs in a set order.
 * First the handling objects are created and added to p.Descr. Then base points and polygon blocks
 * are built on p.Geo, and each block and chosen edge is tied to a handling through p.Descr's
 * mappings and RefManager attachments. Last come the measurement channels, the filling check, the
 * mesh size analysis and the list of result diagrams in p.Results.
 */
using System.Collections.Generic;

using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Problem {
  /// <summary>
  /// Static holder with no fields, so it keeps no state between calls and every effect of Init
  /// lands in the problem object passed to it.
  /// </summary>
  public static class Slab12b {
    /// <summary>
    /// Fills p in place and returns nothing. Each call only appends to p's lists and registries and
    /// checks for nothing already there, so calling it twice on one problem adds a second copy of
    /// every handling, block, channel and diagram. The later steps RecalcFilling,
    /// CheckBoundVisibility and MeshSize.Analyze run after all blocks and bounds are set, because
    /// they read p.Descr as it stands at that point.
    /// </summary>
    public static void Init(TELVINOProblem2D p) {

      // ************************ Definition of Descr: *********************************

      //Cable handling
      p.Descr.ListCableHandling.Add(new CDCableHandling(Xlator.XI("c2d3a612-fdaa-47d8-ab0e-347430eceb13", "Kabelhantering1")));

      //Hole handling
      p.Descr.ListHoleHandling.Add(new CDHoleHandling(Xlator.XI("5f89ca46-c8a9-45f2-b1bf-f9fd868aaba7", "Rörhantering1")));

      //Weather
      p.Descr.ListWeather.Add(new CDWeather(Xlator.XI("b8bb071c-0780-4613-848c-872e8560342c", "Vädret"), p.IsMoist));

      //Side of Mold impacting on new casts
      CDBdHMoving CDMold = new CDBdHMoving(Xlator.XI("6f879ffa-cc7e-48bc-91f9-62fa1a35605e", "Rörlig gjutrand"));
      // This difference of 5 belongs to the mold handling. That handling is used only near the
      // end, as the moving bound of the two young concrete blocks, block6 and block7.
      CDMold.TempDiff = 5;
      // CDMold is added to ListBoundHandling with no weather link. Unlike the surface handlings
      // below it is neither given a Weather nor attached to one.
      p.Descr.ListBoundHandling.Add(CDMold);

      //Bottom of slab 2
      CDBdHBottom CDUndersida = new CDBdHBottom(Xlator.XI("37ada8b6-0457-4a59-b5c8-148f040ccd46", "Undersida gammal betong"), false);
      // ListWeather[0] is taken to be the weather added just above. That holds only if the list
      // started empty. Any earlier entry would make every weather-linked handling here point at
      // that other weather instead.
      CDUndersida.Weather = p.Descr.ListWeather[0];
      // The link is made both ways: the handling stores the weather, and the weather's RefManager
      // records the handling. Every weather-linked handling below repeats this pair, so a new one
      // should too.
      p.Descr.ListWeather[0].RefManager.Attach(CDUndersida);
      p.Descr.ListBoundHandling.Add(CDUndersida);

      //Top of slab 2 after screening - young concrete side surface
      CDBdHTopYCGlatt CDOvansida = new CDBdHTopYCGlatt(Xlator.XI("0b16b360-93c2-485c-a34b-9990f91a3dbf", "Ovansida ung betong glättning"), false);
      // CDOvansida ends up on exactly one edge, the top of block7 (bound24).
      CDOvansida.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(CDOvansida);
      p.Descr.ListBoundHandling.Add(CDOvansida);

      //Top of slab 2 before screening - young concrete top surface
      CDBdHTopYC CDOvansida2 = new CDBdHTopYC(Xlator.XI("7fa68880-0a93-4cd1-aa9e-997a67808037", "Ovansida ung betong"), false);
      // CDOvansida2 goes only on the top edge of block6 (bound21), so the two cast parts get
      // different top-surface handlings.
      CDOvansida2.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(CDOvansida2);
      p.Descr.ListBoundHandling.Add(CDOvansida2);

      //Left edge of slab 1 and 3 - old concrete
      CDBdHVertical CDVanster = new CDBdHVertical(Xlator.XI("aab8370e-3bad-4785-8019-403331009018", "Vänster sida gammal betong"), false);
      // CDVanster is shared by the left edges of block2 (bound8) and block3 (bound9). A change to
      // it affects both.
      CDVanster.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(CDVanster);
      p.Descr.ListBoundHandling.Add(CDVanster);

      //Right edge of slab 1 and 3 - old concrete
      CDBdHVertical CDHoger = new CDBdHVertical(Xlator.XI("dd356a4d-f3e2-45d0-97ff-7507657b0491", "Höger sida gammal betong"), false);
      // CDHoger is attached to one edge only, the right side of block4 (bound16).
      CDHoger.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(CDHoger);
      p.Descr.ListBoundHandling.Add(CDHoger);

      //Inside of shells of slab 2 - old concrete
      CDBdHVertical CDInside = new CDBdHVertical(Xlator.XI("30018f96-9fd5-431c-aa3d-a5d1e13fe22b", "Insida gammal betong"), false);
      // CDInside is reused on four edges: the two right-side pieces of block3 and the two
      // left-side pieces of block4 (bound10, bound11, bound13, bound14).
      CDInside.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(CDInside);
      p.Descr.ListBoundHandling.Add(CDInside);

      //Topside of old concrete
      CDBdHTopYC CDOvansidagammal = new CDBdHTopYC(Xlator.XI("9937ff32-132d-4a93-b45a-f2d8b51ac900", "Ovansida gammal betong"), false);
      // CDOvansidagammal is the most shared handling. Six bounds use it: bound5 and bound6 on
      // block2, bound12 on block3, bound15 on block4, and bound18 and bound19 on block5.
      CDOvansidagammal.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(CDOvansidagammal);
      p.Descr.ListBoundHandling.Add(CDOvansidagammal);

      //Under the ground
      CDBdHConstantNonAir CDMarkenundre = new CDBdHConstantNonAir(Xlator.XI("57aae5fa-2827-4dee-b45d-d852720317b8", "Mark undre snitt"));
      // The heat transfer coefficient is set directly to 1000. Layers are switched off on the next
      // line, so this single value is what the handling carries.
      CDMarkenundre.HTC.HTC = 1000;
      CDMarkenundre.HTC.UseLayers = false;
      // A fixed temperature of 6 replaces any weather input for this handling.
      CDMarkenundre.Temp = 6;
      // No Weather is set and nothing is attached to ListWeather[0], because this handling carries
      // its own constant values.
      p.Descr.ListBoundHandling.Add(CDMarkenundre);

      //Ground above
      CDBdHTopYC CDMarkenover = new CDBdHTopYC(Xlator.XI("7b47024c-dea0-4b81-ad9d-941e78b606d4", "Ovansida mark"), false);
      // This handling goes only on bound4, the top edge of the ground block.
      CDMarkenover.Weather = p.Descr.ListWeather[0];
      p.Descr.ListWeather[0].RefManager.Attach(CDMarkenover);
      p.Descr.ListBoundHandling.Add(CDMarkenover);

      //Mark block
      CDBlHGround CDMarken = new CDBlHGround(Xlator.XI("c883d364-b886-48e8-b7bd-4ad4dc8848d7", "Mark"));

      //Old concrete slab
      CDBlHOldConcrete CDPlatta = new CDBlHOldConcrete(Xlator.XI("2aa549fd-1515-4110-b865-59b98e1a3e8b", "Gammal betong platta på mark"), CDSimTypeEnum.Temp);

      //Old concrete skalmur
      CDBlHOldConcrete CDPlatta2 = new CDBlHOldConcrete(Xlator.XI("3a697b89-1409-400b-adf4-18e281a0a47e", "Gammal betong skalmur"), CDSimTypeEnum.Temp);

      //Old concrete plattbärlag
      CDBlHOldConcrete CDPlatta3 = new CDBlHOldConcrete(Xlator.XI("91925f10-e389-455c-af70-3fbea87bc165", "Gammal betong plattbärlag"), CDSimTypeEnum.Temp);

      //Young concrete
      CDBlHYoungConcrete CDPlattayc = new CDBlHYoungConcrete(Xlator.XI("92ae54a0-b4ae-47ca-bac5-972e9d1c48c0", "Ung betong"), CDSimTypeEnum.Temp);

      // The five block handlings are added in this order, ground first, and are then assigned to
      // the blocks below. CDPlatta2 and CDPlattayc each serve two blocks.
      p.Descr.ListBlockHandling.Add(CDMarken);
      p.Descr.ListBlockHandling.Add(CDPlatta);
      p.Descr.ListBlockHandling.Add(CDPlatta2);
      p.Descr.ListBlockHandling.Add(CDPlatta3);
      p.Descr.ListBlockHandling.Add(CDPlattayc);

      // ************************ Definition of geometry: *********************************

      //Geometry size manager
      p.Geo.SizeManager = new SGSMSlab12a();

      //Base points for outer geometry
      var sgp1 = p.Geo.AddBasePoint("x1", "y1", p.Geo.SizeManager);
      // Every base point is built from a pair of size keys read through p.Geo.SizeManager. So the
      // size manager must be assigned before the first AddBasePoint call; placing the assignment
      // after these lines would hand every point the wrong or no manager.
      var sgp2 = p.Geo.AddBasePoint("x4", "y1", p.Geo.SizeManager);
      var sgp5 = p.Geo.AddBasePoint("x1", "y3", p.Geo.SizeManager);
      var sgp6 = p.Geo.AddBasePoint("x2", "y3", p.Geo.SizeManager);
      var sgp7 = p.Geo.AddBasePoint("x4", "y3", p.Geo.SizeManager);

      //Base points for shells in slab 2
      var sgp8 = p.Geo.AddBasePoint("xx1", "yy3", p.Geo.SizeManager);
      // The shell points use their own key names, xx and yy. Several of them are vertices of more
      // than one block below. For example, sgp9 and sgp10 belong to block2, block3, block4 and
      // block6, which keeps the block edges coincident.
      var sgp9 = p.Geo.AddBasePoint("xx2", "yy3", p.Geo.SizeManager);
      var sgp10 = p.Geo.AddBasePoint("xx3", "yy3", p.Geo.SizeManager);
      var sgp11 = p.Geo.AddBasePoint("xx4", "yy3", p.Geo.SizeManager);
      var sgp12 = p.Geo.AddBasePoint("xx5", "yy3", p.Geo.SizeManager);
      var sgp13 = p.Geo.AddBasePoint("xx2", "yy4", p.Geo.SizeManager);
      var sgp14 = p.Geo.AddBasePoint("xx3", "yy4", p.Geo.SizeManager);
      var sgp15 = p.Geo.AddBasePoint("xx3", "yy5", p.Geo.SizeManager);
      var sgp16 = p.Geo.AddBasePoint("xx4s", "yy5", p.Geo.SizeManager);
      var sgp17 = p.Geo.AddBasePoint("xx4", "yy5", p.Geo.SizeManager);
      var sgp18 = p.Geo.AddBasePoint("xx5", "yy5", p.Geo.SizeManager);
      // sgp19 and sgp17s share the yy5s key and differ only in x. The edge between them is the top
      // of block5 (bound19), and both are also vertices of block7.
      var sgp19 = p.Geo.AddBasePoint("xx4s", "yy5s", p.Geo.SizeManager);
      var sgp17s = p.Geo.AddBasePoint("xx5", "yy5s", p.Geo.SizeManager);
      var sgp20 = p.Geo.AddBasePoint("xx1", "yy6", p.Geo.SizeManager);
      var sgp21 = p.Geo.AddBasePoint("xx2", "yy6", p.Geo.SizeManager);
      // sgp20, sgp21 and sgp22 share yy6. They close the tops of block3 (sgp20 to sgp21) and
      // block7 (sgp21 to sgp22).
      var sgp22 = p.Geo.AddBasePoint("xx5", "yy6", p.Geo.SizeManager);

      //Blocks
      var block1 = p.AddBlock(new List<SGPoint> { sgp1, sgp2, sgp7, sgp6, sgp5 });
      // The given name is set on the geometry block. The handling and flags are set separately on
      // the description entry reached through p.Descr.BlockMapping.
      block1.Name.GivenName = Xlator.XI("55d8412d-4329-4970-991f-a0d061db224a", "Mark");
      // The code reads BlockMapping[block1] right after AddBlock, so it relies on AddBlock having
      // already created that entry. Every later block does the same.
      p.Descr.BlockMapping[block1].IsYoungConcrete = false;
      p.Descr.BlockMapping[block1].Handling = CDMarken;
      // Attach runs after Handling is assigned and always registers the mapping with the same
      // object just stored in Handling. Keep the two lines paired if the handling is changed.
      p.Descr.BlockMapping[block1].Handling.RefManager.Attach(p.Descr.BlockMapping[block1]);
      // Only the ground block gets the GroundModel start temperature. The concrete blocks keep
      // whatever StartTemp their mapping was created with.
      p.Descr.BlockMapping[block1].StartTemp.TempType = CDStartTemp.StartTempType.GroundModel;


      // block2 reuses sgp6 and sgp7 from block1's top. That makes the two blocks share that edge,
      // which is why bound4 on block1 covers only sgp5 to sgp6.
      var block2 = p.AddBlock(new List<SGPoint> { sgp6, sgp7, sgp12, sgp11, sgp10, sgp9, sgp8 });
      block2.Name.GivenName = Xlator.XI("c876ee52-879e-49a6-aadd-a6a5aa72b800", "Platta på mark");
      p.Descr.BlockMapping[block2].IsYoungConcrete = false;
      p.Descr.BlockMapping[block2].Handling = CDPlatta;
      p.Descr.BlockMapping[block2].Handling.RefManager.Attach(p.Descr.BlockMapping[block2]);

      // block3 shares the sgp8 to sgp9 edge with block2 and the sgp13 to sgp21 edge with block7.
      var block3 = p.AddBlock(new List<SGPoint> { sgp8, sgp9, sgp13, sgp21, sgp20 });
      block3.Name.GivenName = Xlator.XI("b50e8f94-37b4-4414-9d32-9ff9140fac61", "Skalmur, yttre skal");
      p.Descr.BlockMapping[block3].IsYoungConcrete = false;
      p.Descr.BlockMapping[block3].Handling = CDPlatta2;
      p.Descr.BlockMapping[block3].Handling.RefManager.Attach(p.Descr.BlockMapping[block3]);

      // block4 takes the same CDPlatta2 handling object as block3. Both mappings are attached to
      // it, so a change to CDPlatta2 affects both blocks.
      var block4 = p.AddBlock(new List<SGPoint> { sgp10, sgp11, sgp17, sgp16, sgp15, sgp14 });
      block4.Name.GivenName = Xlator.XI("ecc5ee71-394c-4e83-84c5-3f80d8498975", "Skalmur, inre skal");
      p.Descr.BlockMapping[block4].IsYoungConcrete = false;
      p.Descr.BlockMapping[block4].Handling = CDPlatta2;
      p.Descr.BlockMapping[block4].Handling.RefManager.Attach(p.Descr.BlockMapping[block4]);

      // block5 sits on sgp16 and sgp17 of block4, and its corners sgp19 and sgp17s are shared with
      // block7.
      var block5 = p.AddBlock(new List<SGPoint> { sgp16, sgp17, sgp18, sgp17s, sgp19 });
      block5.Name.GivenName = Xlator.XI("a98de498-d3ad-48e3-9192-130907fc0e96", "Plattbärlag");
      p.Descr.BlockMapping[block5].IsYoungConcrete = false;
      p.Descr.BlockMapping[block5].Handling = CDPlatta3;
      p.Descr.BlockMapping[block5].Handling.RefManager.Attach(p.Descr.BlockMapping[block5]);

      // block6 is the first of the two blocks flagged young concrete. Its four corners are all
      // shared, with block2 below and with blocks 3, 4 and 7 around it.
      var block6 = p.AddBlock(new List<SGPoint> { sgp9, sgp10, sgp14, sgp13 });
      block6.Name.GivenName = Xlator.XI("d920a80f-edf0-495e-b08e-0da0a9ee5017", "Pågjutning del 1");
      p.Descr.BlockMapping[block6].IsYoungConcrete = true;
      p.Descr.BlockMapping[block6].Handling = CDPlattayc;
      p.Descr.BlockMapping[block6].Handling.RefManager.Attach(p.Descr.BlockMapping[block6]);

      // block7 has eight vertices. It wraps around the top of block4 and block5 and reuses
      // CDPlattayc, the same handling as block6.
      var block7 = p.AddBlock(new List<SGPoint> { sgp13, sgp14, sgp15, sgp16, sgp19, sgp17s, sgp22, sgp21 });
      block7.Name.GivenName = Xlator.XI("ef2ba794-f88a-4ef6-acb0-e867a3a6435d", "Pågjutning del 2");
      p.Descr.BlockMapping[block7].IsYoungConcrete = true;
      p.Descr.BlockMapping[block7].Handling = CDPlattayc;
      p.Descr.BlockMapping[block7].Handling.RefManager.Attach(p.Descr.BlockMapping[block7]);

      // ************************ Definition of measurement channels: *********************************

      //Channels
      var channel1 = p.AddChannel("mx1", "my1", Xlator.XI("d07c13cb-545b-4efc-87c7-31a848b7070f", "Nedre vänster del 1 ung betong"));
      // Each channel is placed by a pair of size keys, like the base points, and given its own
      // named label. channel1 on the line above starts the first row, at my1.
      var channel2 = p.AddChannel("mx2", "my1", Xlator.XI("ed1036ae-5adc-4c8f-8d18-384b52bbc0d7", "Nedre mitten del 1 ung betong"));
      var channel3 = p.AddChannel("mx3", "my1", Xlator.XI("86e0b7d5-f140-4dbf-893e-f1be1475b94b", "Nedre höger del 1 ung betong"));
      var channel4 = p.AddChannel("mx1", "my2", Xlator.XI("5ba0ea6e-0411-4614-8355-16164516c03e", "Mitten vänstra del 1 ung betong"));
      var channel5 = p.AddChannel("mx2", "my2", Xlator.XI("b1a104ee-502b-41ba-953c-3f01b867d78b", "Mitten mitten del 1 ung betong"));
      var channel6 = p.AddChannel("mx3", "my2", Xlator.XI("099793ed-608d-48ee-8f1e-11d92e3f55f4", "Mitten högra del 1 ung betong"));
      var channel7 = p.AddChannel("mx1", "my3", Xlator.XI("00e1eaec-50a9-44dd-8537-056586fbd20f", "Övre vänster del 1 ung betong"));
      var channel8 = p.AddChannel("mx2", "my3", Xlator.XI("08d4194b-c76c-44bc-a1d7-f206a54b8151", "Övre mitten del 1 ung betong"));
      var channel9 = p.AddChannel("mx3", "my3", Xlator.XI("1dbac2a6-31b4-41e5-bb6b-b4572724cd28", "Övre höger del 1 ung betong"));
      var channel10 = p.AddChannel("mx1", "my4", Xlator.XI("223ff000-2e35-4ed0-ae84-2e36100ac968", "Nedre snitt vänster del 2 ung betong"));
      var channel11 = p.AddChannel("mx2", "my4", Xlator.XI("c17f658e-2799-4240-882d-19fc63cf837b", "Nedre snitt mitten del 2 ung betong"));
      var channel12 = p.AddChannel("mx3", "my4", Xlator.XI("84c279e5-58e3-4e65-9ed4-ecbf175cb521", "Nedre snitt höger del 2 ung betong"));
      var channel13 = p.AddChannel("mx1", "my5", Xlator.XI("e2bf53bd-e2e2-4a95-bea8-5fc8db5ea0d2", "Hörnet nedre yttre ung betong"));
      // channel14 is the only one at mx4, and channel15 skips my6 and my7 and jumps to my8. So the
      // key pairs follow no simple grid.
      var channel14 = p.AddChannel("mx4", "my5", Xlator.XI("ef03ed22-a707-497b-943d-e339df7f9309", "Hörnet nedre inre ung betong"));
      var channel15 = p.AddChannel("mx1", "my8", Xlator.XI("8b888ebc-cc59-4f24-b3bf-f327ab82afc4", "Hörnet mittsnitt yttre ung betong"));
      var channel16 = p.AddChannel("mx5", "my6", Xlator.XI("d99710b6-1a53-43f7-910e-0e895a721aa1", "Hörnet inre snitt överst ung betong"));
      var channel17 = p.AddChannel("mx5", "my8", Xlator.XI("1500d2b9-86a1-45d3-8918-33122c23c292", "Hörnet inre snitt underst ung betong"));
      var channel18 = p.AddChannel("mx6", "my6", Xlator.XI("98998b20-a100-4efd-bd50-3037822ace86", "Högra snitt undre del 2 ung betong"));
      var channel19 = p.AddChannel("mx6", "my7", Xlator.XI("5b6f87a7-f14e-43b6-a5ca-e868119f5177", "Högra snitt mitten del 2 ung betong"));
      var channel20 = p.AddChannel("mx6", "my8", Xlator.XI("f5e75a45-3af2-4709-a476-07c517605503", "Högra snitt övre del 2 ung betong"));
      // The air channel uses the overload that takes a channel type and no position keys. The code
      // adds it only to the three temperature comparison diagrams.
      var channel21 = p.AddChannel(SGMeasurementChannel.TypeEnum.Air, Xlator.XI("6f966329-41df-4392-b5fa-71002f9093f7", "Luft"));

      // ************************ Boundary conditions: *********************************

      //Bound lowest between points 1 and 2
      var bound1 = block1.FindBound((sgp1 + sgp2) / 2, 0.0005);
      // bound1 was found by probing the midpoint of two of block1's vertices with a tolerance of
      // 0.0005. For vertices at (0,0) and (2,0) the probe would be (1,0). A probe only matches the
      // bound the code expects if that segment is a single edge of the block.
      bound1.Name.GivenName = Xlator.XI("0452f1ea-4835-44a8-8446-ca8609d8fbd2", "Undre snitt");
      // BoundMapping is indexed by the bound FindBound returned. If the probe found no bound, this
      // lookup is where that shows.
      CDBlockBound cdbound1 = p.Descr.BlockMapping[block1].BoundMapping[bound1];
      // Every bound given a handling in this method is set to NORMAL before its handling is
      // assigned.
      cdbound1.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cdbound1.Handling = CDMarkenundre;
      // As with blocks, the handling's RefManager records the mapping that now points to it.
      CDMarkenundre.RefManager.Attach(cdbound1);

      //Bound on left side between points 1 and 5
      var bound2 = block1.FindBound((sgp1 + sgp5) / 2, 0.0005);
      // The left and right cuts of the ground are only named. Their CDBlockBound mappings get no
      // type or handling here and stay as AddBlock created them.
      bound2.Name.GivenName = Xlator.XI("4efe3464-bf0c-4bcc-b529-219cdd3b56f0", "Vänster snitt");

      //Bound on right side between points 2 and 7
      var bound3 = block1.FindBound((sgp2 + sgp7) / 2, 0.0005);
      // Same as bound2: this bound is named and nothing else.
      bound3.Name.GivenName = Xlator.XI("5ebe2329-5df5-4289-a29b-92584136703b", "Höger snitt");


      //Bound highest between points 5 and 6
      var bound4 = block1.FindBound((sgp5 + sgp6) / 2, 0.0005);
      // The top of the ground stops at sgp6, because sgp6 to sgp7 is shared with block2.
      bound4.Name.GivenName = Xlator.XI("a424efb1-fbbd-4030-aec3-3f5f62f0d475", "Ovansida");
      CDBlockBound cdbound4 = p.Descr.BlockMapping[block1].BoundMapping[bound4];
      cdbound4.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cdbound4.Handling = CDMarkenover;
      CDMarkenover.RefManager.Attach(cdbound4);

      //Second block

      //Bound on top between points 9 and 10
      var bound5 = block2.FindBound((sgp9 + sgp10) / 2, 0.0005);
      // block2's top is split into two pieces, sgp9 to sgp10 and sgp11 to sgp12, both with
      // CDOvansidagammal. The sgp8 to sgp9 and sgp10 to sgp11 stretches between them are edges
      // shared with other blocks and are not looked up here.
      bound5.Name.GivenName = Xlator.XI("3e508990-66d1-49dc-9497-174b5cf499c6", "Ovansida inre");
      CDBlockBound cdbound5 = p.Descr.BlockMapping[block2].BoundMapping[bound5];
      cdbound5.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cdbound5.Handling = CDOvansidagammal;
      CDOvansidagammal.RefManager.Attach(cdbound5);

      //Bound on top between points 11 and 12
      var bound6 = block2.FindBound((sgp11 + sgp12) / 2, 0.0005);
      bound6.Name.GivenName = Xlator.XI("f2d7aa5c-a49c-4723-ba95-42c737b03b8f", "Ovansida höger");
      CDBlockBound cdbound6 = p.Descr.BlockMapping[block2].BoundMapping[bound6];
      cdbound6.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cdbound6.Handling = CDOvansidagammal;
      CDOvansidagammal.RefManager.Attach(cdbound6);

      //Bound on right side between points 7 and 12
      var bound7 = block2.FindBound((sgp7 + sgp12) / 2, 0.0005);
      // The right cut of block2 is only named, like the ground's cuts.
      bound7.Name.GivenName = Xlator.XI("a344f0b9-faed-4756-b16a-8c4f69a719f1", "Höger snitt");

      //Bound on left side between points 8 and 6
      var bound8 = block2.FindBound((sgp8 + sgp6) / 2, 0.0005);
      // The probe is the midpoint of sgp8 and sgp6, which are not next to each other in block2's
      // vertex list. The edge is closed through the list's wrap from the last vertex back to the
      // first.
      bound8.Name.GivenName = Xlator.XI("8005d70c-f09f-444e-be62-77e126cf6349", "Vänster sida");
      CDBlockBound cdbound8 = p.Descr.BlockMapping[block2].BoundMapping[bound8];
      cdbound8.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cdbound8.Handling = CDVanster;
      CDVanster.RefManager.Attach(cdbound8);

      //Third block

      //Bound on left side between points 8 and 20
      var bound9 = block3.FindBound((sgp8 + sgp20) / 2, 0.0005);
      // block3's left edge takes the same CDVanster object as block2's left edge, so the one
      // handling now has two attached bounds.
      bound9.Name.GivenName = Xlator.XI("33ce1005-e34a-4e49-b0ef-df31cb7a98ee", "Vänster sida");
      CDBlockBound cdbound9 = p.Descr.BlockMapping[block3].BoundMapping[bound9];
      cdbound9.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cdbound9.Handling = CDVanster;
      CDVanster.RefManager.Attach(cdbound9);

      //Bound on right side between points 9 and 13
      var bound10 = block3.FindBound((sgp9 + sgp13) / 2, 0.0005);
      // The right side of block3 is two edges because sgp13 is a vertex between sgp9 and sgp21. A
      // single probe at the midpoint of sgp9 and sgp21 would miss both edges.
      bound10.Name.GivenName = Xlator.XI("1af13079-aaad-45ec-b661-f8159d82f455", "Höger sida nedre");
      CDBlockBound cdbound10 = p.Descr.BlockMapping[block3].BoundMapping[bound10];
      cdbound10.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cdbound10.Handling = CDInside;
      CDInside.RefManager.Attach(cdbound10);

      //Bound on right side between points 13 and 21
      var bound11 = block3.FindBound((sgp13 + sgp21) / 2, 0.0005);
      // The upper piece gets the same CDInside handling as the lower one, so the split changes
      // only how the side is divided, not its treatment.
      bound11.Name.GivenName = Xlator.XI("de9158aa-86d6-49a6-a24e-5a9da21332d2", "Höger sida övre");
      CDBlockBound cdbound11 = p.Descr.BlockMapping[block3].BoundMapping[bound11];
      cdbound11.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cdbound11.Handling = CDInside;
      CDInside.RefManager.Attach(cdbound11);

      //Bound on top between points 20 and 21
      var bound12 = block3.FindBound((sgp20 + sgp21) / 2, 0.0005);
      // sgp20 to sgp21 is block3's top. It gets the old concrete top handling even though block7
      // starts at sgp21.
      bound12.Name.GivenName = Xlator.XI("dfc966a1-fa37-45fa-a06a-bbebebdbd25d", "Ovansida");
      CDBlockBound cdbound12 = p.Descr.BlockMapping[block3].BoundMapping[bound12];
      cdbound12.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cdbound12.Handling = CDOvansidagammal;
      CDOvansidagammal.RefManager.Attach(cdbound12);

      //Fourth block

      //Bound on left side between points 10 and 14
      var bound13 = block4.FindBound((sgp10 + sgp14) / 2, 0.0005);
      // block4's left side is split at sgp14 the same way block3's right side is split at sgp13,
      // and both pieces use CDInside.
      bound13.Name.GivenName = Xlator.XI("905811b5-7ed1-49cc-b4a9-f9284b78b279", "Vänster sida nedre del");
      CDBlockBound cdbound13 = p.Descr.BlockMapping[block4].BoundMapping[bound13];
      cdbound13.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cdbound13.Handling = CDInside;
      CDInside.RefManager.Attach(cdbound13);

      //Bound on left side between points 14 and 15
      var bound14 = block4.FindBound((sgp14 + sgp15) / 2, 0.0005);
      // The upper left piece runs from sgp14 to sgp15 and also gets CDInside.
      bound14.Name.GivenName = Xlator.XI("f6a78aff-b182-4d15-973b-46f41475974b", "Vänster sida övre del");
      CDBlockBound cdbound14 = p.Descr.BlockMapping[block4].BoundMapping[bound14];
      cdbound14.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cdbound14.Handling = CDInside;
      CDInside.RefManager.Attach(cdbound14);

      //Bound on top between points 15 and 16
      var bound15 = block4.FindBound((sgp15 + sgp16) / 2, 0.0005);
      // sgp15 to sgp16 is the only top piece of block4 given a handling here. sgp16 to sgp17 is
      // shared with block5's underside.
      bound15.Name.GivenName = Xlator.XI("78105a56-fc81-465d-9ec2-e9f0c1479d85", "Ovansida");
      CDBlockBound cdbound15 = p.Descr.BlockMapping[block4].BoundMapping[bound15];
      cdbound15.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cdbound15.Handling = CDOvansidagammal;
      CDOvansidagammal.RefManager.Attach(cdbound15);

      //Bound on right side between points 11 and 17
      var bound16 = block4.FindBound((sgp11 + sgp17) / 2, 0.0005);
      // block4's right side runs from sgp11 to sgp17. It is the only bound that uses CDHoger.
      bound16.Name.GivenName = Xlator.XI("471fda52-2ddb-4125-94c5-514d34ff95e2", "Höger sida");
      CDBlockBound cdbound16 = p.Descr.BlockMapping[block4].BoundMapping[bound16];
      cdbound16.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cdbound16.Handling = CDHoger;
      CDHoger.RefManager.Attach(cdbound16);

      //Fifth block

      //Bound on right side between points 18 and 17s
      var bound17 = block5.FindBound((sgp18 + sgp17s) / 2, 0.0005);
      // The right cut of block5 is only named and keeps its mapping as created.
      bound17.Name.GivenName = Xlator.XI("68bb630b-40bd-48db-8bb5-b8a8e83b4e5e", "Höger snitt");

      var bound18 = block5.FindBound((sgp16 + sgp19) / 2, 0.0005);
      // bound18 is named as a side but gets the old concrete top handling, the same object used
      // for the top of block5 on the next bound.
      bound18.Name.GivenName = Xlator.XI("78d6de07-e7af-42a7-bc8e-67e834bf3c77", "Vänster sida");
      CDBlockBound cdbound18 = p.Descr.BlockMapping[block5].BoundMapping[bound18];
      cdbound18.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cdbound18.Handling = CDOvansidagammal;
      CDOvansidagammal.RefManager.Attach(cdbound18);

      // The top of block5 runs from sgp19 to sgp17s.
      var bound19 = block5.FindBound((sgp19 + sgp17s) / 2, 0.0005);
      bound19.Name.GivenName = Xlator.XI("fbc57665-364e-49cc-b851-5f46e93b2f13", "Ovansida");
      CDBlockBound cdbound19 = p.Descr.BlockMapping[block5].BoundMapping[bound19];
      cdbound19.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cdbound19.Handling = CDOvansidagammal;
      CDOvansidagammal.RefManager.Attach(cdbound19);

      // block5's underside is sgp17 to sgp18. Its probe point sits on the segment that block4
      // reaches with sgp17 but not beyond. It is the only bound that uses CDUndersida.
      var bound20 = block5.FindBound((sgp17 + sgp18) / 2, 0.0005);
      bound20.Name.GivenName = Xlator.XI("91512dbe-3520-41b8-8708-9d5a82ab596a", "Undersida");
      CDBlockBound cdbound20 = p.Descr.BlockMapping[block5].BoundMapping[bound20];
      cdbound20.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cdbound20.Handling = CDUndersida;
      CDUndersida.RefManager.Attach(cdbound20);

      //Sixth block

      //Bound on top between points 13 and 14
      var bound21 = block6.FindBound((sgp13 + sgp14) / 2, 0.0005);
      // block6's top, sgp13 to sgp14, uses CDOvansida2, while block7's top later uses CDOvansida.
      bound21.Name.GivenName = Xlator.XI("8e9215c3-a559-40d6-a0c2-993058a4fb17", "Ovansida ung betong");
      CDBlockBound cdbound21 = p.Descr.BlockMapping[block6].BoundMapping[bound21];
      cdbound21.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cdbound21.Handling = CDOvansida2;
      CDOvansida2.RefManager.Attach(cdbound21);

      //And CDMold at top of new concrete
      p.Descr.BlockMapping[block6].MovingBound.Handling = CDMold;
      // The moving bound of block6 is set without any FindBound lookup. It is reached directly
      // from the block's mapping and tied to CDMold with the same Handling-then-Attach pairing
      // used for ordinary bounds.
      CDMold.RefManager.Attach(p.Descr.BlockMapping[block6].MovingBound);

      //Seventh block

      var bound23 = block7.FindBound((sgp17s + sgp22) / 2, 0.0005);
      // The right cut of block7 is only named, like the other cuts.
      bound23.Name.GivenName = Xlator.XI("065ea306-3dd8-44c4-bb3e-ed6982635f70", "Höger snitt");

      // block7's top runs from sgp21 to sgp22 and uses CDOvansida.
      var bound24 = block7.FindBound((sgp21 + sgp22) / 2, 0.0005);
      bound24.Name.GivenName = Xlator.XI("e5176fc3-3e86-4332-86fc-a5777cdbc64d", "Ovansida ung betong");
      CDBlockBound cdbound24 = p.Descr.BlockMapping[block7].BoundMapping[bound24];
      cdbound24.BoundType = CDBlockBound.BoundTypeType.NORMAL;
      cdbound24.Handling = CDOvansida;
      CDOvansida.RefManager.Attach(cdbound24);

      //And CDMold at top of new concrete
      p.Descr.BlockMapping[block7].MovingBound.Handling = CDMold;
      // block7 gets the same CDMold object as block6, so CDMold's RefManager ends up with both
      // moving bounds attached.
      CDMold.RefManager.Attach(p.Descr.BlockMapping[block7].MovingBound);

      // ************************ Definition of diagram definitions: *********************************

      //Recalculate and check filling thickness, full
      p.Descr.RecalcFilling();

      //Check bound visibility, clear if out of date
      p.Descr.CheckBoundVisibility(false);

      // ************************ Initialization of mesh size: *********************************
      p.MeshSize.Analyze(p.Descr);

      // ************************ Result printouts to be made, UI: *********************************

      //Mesh picture
      p.Results.AddDiagDef(new RSMeshDiagDef());

      //List of events
      p.Results.AddDiagDef(new RSEventListDef());

      //Early freezing check
      p.Results.AddDiagDef(new RSEarlyFreezingMapDef());

      //Tmax exceeded
      p.Results.AddDiagDef(new RSTMaxExceededMapDef());

      //Animated maps
      p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("69d5db55-9b24-4387-b8c3-08fc85f1fea0", "Animerad färgkarta"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat));
      // The three animated maps differ only in value type: temperature on the line above, then
      // maturity, then strength. All three use the Heat source type, and each has its own key
      // although the text repeats.
      p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("0fcc9910-c3a5-4a5a-8d8d-cbc8f6d48136", "Animerad färgkarta"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat));
      p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("ca2e0c79-66eb-4547-b12c-b09d3e1120f0", "Animerad färgkarta"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat));

      //Curves for new concrete minmaxave
      var curve = new RSCurveDiagDef(Xlator.XI("c7a6c4b7-838b-44ac-8d3c-ef4214b824d3", "Blockens min/max/medel"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
      // The temperature block-curve diagram lists Min, Max and Ave for four blocks in this order:
      // block6, block7, block5, block2.
      curve.ListDefs.Add(new RSBlockCurveDef(block6, RSMinMaxAveEnum.Min));
      curve.ListDefs.Add(new RSBlockCurveDef(block6, RSMinMaxAveEnum.Max));
      curve.ListDefs.Add(new RSBlockCurveDef(block6, RSMinMaxAveEnum.Ave));
      curve.ListDefs.Add(new RSBlockCurveDef(block7, RSMinMaxAveEnum.Min));
      curve.ListDefs.Add(new RSBlockCurveDef(block7, RSMinMaxAveEnum.Max));
      curve.ListDefs.Add(new RSBlockCurveDef(block7, RSMinMaxAveEnum.Ave));
      // block5 and block2 appear only in this temperature diagram. The maturity and strength block
      // diagrams below cover block6 and block7 only.
      curve.ListDefs.Add(new RSBlockCurveDef(block5, RSMinMaxAveEnum.Min));
      curve.ListDefs.Add(new RSBlockCurveDef(block5, RSMinMaxAveEnum.Max));
      curve.ListDefs.Add(new RSBlockCurveDef(block5, RSMinMaxAveEnum.Ave));
      curve.ListDefs.Add(new RSBlockCurveDef(block2, RSMinMaxAveEnum.Min));
      curve.ListDefs.Add(new RSBlockCurveDef(block2, RSMinMaxAveEnum.Max));
      curve.ListDefs.Add(new RSBlockCurveDef(block2, RSMinMaxAveEnum.Ave));
      // The diagram is added before the variable curve is reused. Each later diagram follows the
      // same order: build it, fill it, add it, and only then reassign curve, so no definition is
      // lost.
      p.Results.AddDiagDef(curve);

      //Curves for new concrete minmaxave
      curve = new RSCurveDiagDef(Xlator.XI("09669086-5052-4426-a728-297f296fd769", "Blockens min/max/medel"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
      // This is the maturity counterpart of the diagram above, limited to the two young concrete
      // blocks.
      curve.ListDefs.Add(new RSBlockCurveDef(block6, RSMinMaxAveEnum.Min));
      curve.ListDefs.Add(new RSBlockCurveDef(block6, RSMinMaxAveEnum.Max));
      curve.ListDefs.Add(new RSBlockCurveDef(block6, RSMinMaxAveEnum.Ave));
      curve.ListDefs.Add(new RSBlockCurveDef(block7, RSMinMaxAveEnum.Min));
      curve.ListDefs.Add(new RSBlockCurveDef(block7, RSMinMaxAveEnum.Max));
      curve.ListDefs.Add(new RSBlockCurveDef(block7, RSMinMaxAveEnum.Ave));
      p.Results.AddDiagDef(curve);

      //Curves for new concrete minmaxave
      curve = new RSCurveDiagDef(Xlator.XI("90925bcd-b7d9-40d7-8aaf-ccd67086920f", "Blockens min/max/medel"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
      // This is the strength counterpart, again with block6 and block7 only, in Min, Max, Ave
      // order.
      curve.ListDefs.Add(new RSBlockCurveDef(block6, RSMinMaxAveEnum.Min));
      curve.ListDefs.Add(new RSBlockCurveDef(block6, RSMinMaxAveEnum.Max));
      curve.ListDefs.Add(new RSBlockCurveDef(block6, RSMinMaxAveEnum.Ave));
      curve.ListDefs.Add(new RSBlockCurveDef(block7, RSMinMaxAveEnum.Min));
      curve.ListDefs.Add(new RSBlockCurveDef(block7, RSMinMaxAveEnum.Max));
      curve.ListDefs.Add(new RSBlockCurveDef(block7, RSMinMaxAveEnum.Ave));
      p.Results.AddDiagDef(curve);

      //Curves for comparison with measurements middle, temp, young block
      curve = new RSCurveDiagDef(Xlator.XI("9a831c68-306f-4ce1-bed5-b685d14aee57", "Mätdata jmf. simulering del 1"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
      // Each channel goes in twice, once with false and once with true, and the pairs keep the
      // channel order. This diagram covers channels 1 to 9.
      curve.ListDefs.Add(new RSChannelCurveDef(channel1, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel1, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel2, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel2, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel3, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel3, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel4, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel4, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel5, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel5, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel6, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel6, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel7, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel7, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel8, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel8, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel9, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel9, true));
      // The air channel is added once, with false only, at the end of each temperature comparison
      // diagram.
      curve.ListDefs.Add(new RSChannelCurveDef(channel21, false));
      // The channel comparison diagrams come in three groups per value type: channels 1 to 9, 10
      // to 17, and 18 to 20.
      p.Results.AddDiagDef(curve);

      //Curves for comparison with measurements middle, temp, young block
      curve = new RSCurveDiagDef(Xlator.XI("a057046c-1e54-49b0-9354-37299f9babc8", "Mätdata jmf. simulering del 2 ovanför vägg"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
      // The second temperature group covers channels 10 to 17, each as a false and true pair, then
      // the air channel.
      curve.ListDefs.Add(new RSChannelCurveDef(channel10, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel10, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel11, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel11, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel12, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel12, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel13, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel13, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel14, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel14, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel15, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel15, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel16, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel16, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel17, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel17, true));
      // The same air channel object is added again here. One channel can appear in several
      // diagrams.
      curve.ListDefs.Add(new RSChannelCurveDef(channel21, false));
      p.Results.AddDiagDef(curve);

      //Curves for comparison with measurements middle, temp, young block between channels 18-20
      curve = new RSCurveDiagDef(Xlator.XI("c34450b4-42dd-4053-86b9-62bb4eec3fd3", "Mätdata jmf. simulering del 2 höger snitt"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
      // The third temperature group holds channels 18 to 20, the three channels at mx6.
      curve.ListDefs.Add(new RSChannelCurveDef(channel18, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel18, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel19, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel19, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel20, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel20, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel21, false));
      // This is the last diagram that lists the air channel. The maturity and strength groups
      // below leave it out.
      p.Results.AddDiagDef(curve);

      //Curves for comparison with measurements middle, strain, young block
      curve = new RSCurveDiagDef(Xlator.XI("b410e100-2ce8-41cb-9fba-2fd5f8105006", "Mätdata jmf. simulering del 1"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
      // The first maturity group repeats channels 1 to 9 with the same false and true pairs as the
      // temperature group, without the air channel.
      curve.ListDefs.Add(new RSChannelCurveDef(channel1, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel1, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel2, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel2, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel3, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel3, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel4, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel4, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel5, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel5, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel6, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel6, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel7, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel7, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel8, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel8, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel9, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel9, true));
      // It is added under a new key although its text matches the first temperature group's title.
      p.Results.AddDiagDef(curve);

      //Curves for comparison with measurements middle, strain, young block between channels 10 - 17
      curve = new RSCurveDiagDef(Xlator.XI("cc24ec20-1005-44f0-b6e3-43b00f186389", "Mätdata jmf. simulering del 2 ovanför vägg"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
      // The second maturity group covers channels 10 to 17, again as false and true pairs.
      curve.ListDefs.Add(new RSChannelCurveDef(channel10, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel10, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel11, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel11, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel12, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel12, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel13, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel13, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel14, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel14, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel15, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel15, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel16, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel16, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel17, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel17, true));
      p.Results.AddDiagDef(curve);

      //Curves for comparison with measurements middle, strain, young block between channels 18-20
      curve = new RSCurveDiagDef(Xlator.XI("e21ea146-1eb9-4078-b714-151cbc926f4f", "Mätdata jmf. simulering del 2 höger snitt"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
      // The third maturity group covers channels 18 to 20.
      curve.ListDefs.Add(new RSChannelCurveDef(channel18, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel18, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel19, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel19, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel20, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel20, true));
      p.Results.AddDiagDef(curve);

      //Curves for comparison with measurements middle, capillary stress, young block
      curve = new RSCurveDiagDef(Xlator.XI("c5e3faa7-4289-4281-9112-71d330bce074", "Mätdata jmf. simulering del 1"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
      // The first strength group uses the same channels and pair order as the maturity group; only
      // the value type changes.
      curve.ListDefs.Add(new RSChannelCurveDef(channel1, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel1, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel2, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel2, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel3, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel3, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel4, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel4, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel5, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel5, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel6, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel6, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel7, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel7, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel8, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel8, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel9, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel9, true));
      p.Results.AddDiagDef(curve);

      //Curves for comparison with measurements middle, capillary stress, young block between channels 10 - 17
      curve = new RSCurveDiagDef(Xlator.XI("53cd8f23-f0e2-4598-9bfe-548f886f6db7", "Mätdata jmf. simulering del 2 ovanför vägg"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
      // The second strength group covers channels 10 to 17.
      curve.ListDefs.Add(new RSChannelCurveDef(channel10, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel10, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel11, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel11, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel12, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel12, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel13, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel13, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel14, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel14, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel15, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel15, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel16, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel16, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel17, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel17, true));
      p.Results.AddDiagDef(curve);

      //Curves for comparison with measurements middle, capillary stress, young block between channels 18-20
      curve = new RSCurveDiagDef(Xlator.XI("dd611ab8-8ac1-42ca-9029-0d20d1281e6e", "Mätdata jmf. simulering del 2 höger snitt"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
      // The third strength group covers channels 18 to 20.
      curve.ListDefs.Add(new RSChannelCurveDef(channel18, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel18, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel19, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel19, true));
      curve.ListDefs.Add(new RSChannelCurveDef(channel20, false));
      curve.ListDefs.Add(new RSChannelCurveDef(channel20, true));
      // This last AddDiagDef ends the build. p.Results then holds four map definitions, three
      // animated maps, three block-curve diagrams and nine channel comparison diagrams, in the
      // order added.
      p.Results.AddDiagDef(curve);
    }
  }
}
