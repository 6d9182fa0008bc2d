/*
 * Builds a two-block casting problem, a ground block with a young-concrete block on top of it,
 * inside the problem passed in. It first fills the description lists with weather, cable, hole,
 * boundary and block handlings, then lays out six base points and two blocks, then ties each
 * handling to the blocks and bounds that use it, and last registers the result diagrams. The flags
 * IsMoist and IsPLS choose the variant: moist adds a moisture boundary, an equivalent depth and
 * moisture diagrams, while PLS adds restraints, an inner load and stress diagrams and drops the
 * measurement channels. Every handling assignment is paired with an Attach on that handling's
 * RefManager, and the filling, visibility and mesh steps run only after all wiring is done.
 */
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.StructureGeometry;
using System.Collections.Generic;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.CastingDescription;

namespace TELVINO.ConTeSt.Problem {
	/// <summary>
	/// Holds only one static setup routine and keeps no state of its own, so all effects land in
	/// the problem object handed to Init.
	/// </summary>
	public static class Slab21b {

		/// <summary>
		/// Appends to the lists in p.Descr rather than replacing them, and later reads
		/// ListWeather[0] as the weather it adds here; that index is the new weather only when the
		/// list is empty on entry, so a second call on the same problem would add a second full set
		/// of handlings and blocks.
		/// </summary>
		public static void Init(TELVINOProblem2D p) {
			p.Descr.ListCableHandling.Add(new CastingDescription.CDCableHandling(Xlator.XI("a8674cde-6bf1-464d-bd81-f834e30bd525", "Kabelhantering1")));
			p.Descr.ListHoleHandling.Add(new CastingDescription.CDHoleHandling(Xlator.XI("7d9a134f-965e-41b7-a852-1e0381529adb", "Rörhantering1")));
			// The weather is built with the moisture flag, and both top handlings below are linked
			// to this one entry through ListWeather[0].
			p.Descr.ListWeather.Add(new CastingDescription.CDWeather(Xlator.XI("d27011cf-2a25-4660-81fc-f7fdea3613ee", "Vädret"), p.IsMoist));
			CastingDescription.CDBdHMoving bdHMoving = new CastingDescription.CDBdHMoving(Xlator.XI("0360b52a-4c87-48d5-98b0-44a3e82e53b3", "Rörlig gjutrand"));
			// The moving-bound handling is created with TempDiff 5 and is attached to the slab's
			// moving bound near the end of the method.
			bdHMoving.TempDiff = 5;
			p.Descr.ListBoundHandling.Add(bdHMoving);
			CastingDescription.CDAbsBoundHandlingRefWeather bdHTopYCGlatt;
			// Moist problems get the floor variant of the smooth top handling; both variants are
			// held in the shared base type so the Weather link and Attach calls below apply to
			// whichever one was built.
			if (p.IsMoist) {
				bdHTopYCGlatt = new CastingDescription.CDBdHTopYCGlattFloor(Xlator.X("Ovansida ung betong"), p.IsMoist);
			} else {
				bdHTopYCGlatt = new CastingDescription.CDBdHTopYCGlatt(Xlator.X("Ovansida ung betong"), p.IsMoist);
			}
			// The link runs both ways: the handling points at the weather, and the weather's
			// RefManager records the handling as a user; setting one side without the other leaves
			// them out of step.
			bdHTopYCGlatt.Weather = p.Descr.ListWeather[0];
			p.Descr.ListWeather[0].RefManager.Attach(bdHTopYCGlatt);
			p.Descr.ListBoundHandling.Add(bdHTopYCGlatt);
			// This second top handling serves the top of the ground block, while the one built
			// above serves the top of the young concrete.
			CastingDescription.CDBdHTopYC bdHtop = new CastingDescription.CDBdHTopYC(Xlator.XI("601c934f-131a-4593-8d3b-7a4225c68ded", "Ovansida"), p.IsMoist);
			bdHtop.Weather = p.Descr.ListWeather[0];
			p.Descr.ListWeather[0].RefManager.Attach(bdHtop);
			p.Descr.ListBoundHandling.Add(bdHtop);
			// Fixed boundary with heat transfer coefficient 1000.0, layers turned off and
			// temperature 6.0; it is assigned to the underside of the ground block further down.
			CDBdHConstantNonAir bdHGround = new CastingDescription.CDBdHConstantNonAir(Xlator.XI("7307f439-36fd-4826-bfb8-be5a0ff48332", "Mark undre snitt"));
			bdHGround.HTC.HTC = 1000.0;
			bdHGround.HTC.UseLayers = false;
			bdHGround.Temp = 6.0;
			p.Descr.ListBoundHandling.Add(bdHGround);

			// Block handlings are created and listed here but only given to blocks after AddBlock
			// has created each block's mapping entry.
			CastingDescription.CDBlHGround ground = new CastingDescription.CDBlHGround(Xlator.XI("5ebd4ba5-062d-4bd3-bdf5-b7db549ebc5e", "Mark"));
			CastingDescription.CDBlHYoungConcrete youngConcrete = new CastingDescription.CDBlHYoungConcrete(Xlator.XI("af31f6fd-93ca-40fb-813e-de733862ae61", "Ung betong"), p.Descr.SimType);

			p.Descr.ListBlockHandling.Add(ground);
			p.Descr.ListBlockHandling.Add(youngConcrete);

			// Geometry
			p.Geo.SizeManager = new StructureGeometry.SGSMSlab21b();

			// Points are given by coordinate keys resolved through the size manager set just
			// above, which is why it is set first; the keys form two columns (x1, x2) and three
			// rows (y1, y2, y3), with row y2 shared by both blocks.
			StructureGeometry.SGPoint sgp11 = p.Geo.AddBasePoint("x1", "y1", p.Geo.SizeManager);
			StructureGeometry.SGPoint sgp21 = p.Geo.AddBasePoint("x2", "y1", p.Geo.SizeManager);
			StructureGeometry.SGPoint sgp12 = p.Geo.AddBasePoint("x1", "y2", p.Geo.SizeManager);
			StructureGeometry.SGPoint sgp22 = p.Geo.AddBasePoint("x2", "y2", p.Geo.SizeManager);
			StructureGeometry.SGPoint sgp13 = p.Geo.AddBasePoint("x1", "y3", p.Geo.SizeManager);
			StructureGeometry.SGPoint sgp23 = p.Geo.AddBasePoint("x2", "y3", p.Geo.SizeManager);

			// The ground block spans rows y1 to y2; its corners are listed in order around the
			// rectangle, and AddBlock also creates the entry in BlockMapping that the next lines
			// index.
			StructureGeometry.SGBlock go1 = p.AddBlock(new List<StructureGeometry.SGPoint> { sgp11, sgp21, sgp22, sgp12 });
			go1.Name.GivenName = Xlator.XI("3c644b02-f88c-48c1-9ac1-1bbee4b62777", "Mark");
			p.Descr.BlockMapping[go1].IsYoungConcrete = false;
			p.Descr.BlockMapping[go1].Handling = ground;
			// Registers the block mapping as a user of its handling; every handling assignment in
			// this method is followed by the matching Attach in this way.
			p.Descr.BlockMapping[go1].Handling.RefManager.Attach(p.Descr.BlockMapping[go1]);
			// Start temperature of the ground block comes from the ground model rather than a
			// fixed value.
			p.Descr.BlockMapping[go1].StartTemp.TempType = CastingDescription.CDStartTemp.StartTempType.GroundModel;

			// The young-concrete block spans rows y2 to y3 and shares the edge sgp12–sgp22 with
			// the ground block.
			StructureGeometry.SGBlock go2 = p.AddBlock(new List<SGPoint> { sgp12, sgp22, sgp23, sgp13 });
			go2.Name.GivenName = Xlator.XI("10c07293-7e1d-4c09-80a1-7d6022e1a4fe", "Platta");
			p.Descr.BlockMapping[go2].IsYoungConcrete = true;
			p.Descr.BlockMapping[go2].Handling = youngConcrete;
			p.Descr.BlockMapping[go2].Handling.RefManager.Attach(p.Descr.BlockMapping[go2]);
			if (p.IsMoist) {
				// Equivalent depth of 40.0 is set only for moist problems; the depth curves at 40
				// added to the result diagrams are separate literals and do not follow this value.
				p.Descr.BlockMapping[go2].Moist.EquDepth = 40.0;
			}
			if (p.IsPLS) {
				// Only PLS problems give the slab a constant inner load.
				p.Descr.BlockMapping[go2].Stress.InnerLoad.SetToConstOne();
			}

			if (p.IsPLS) {
				// Translation and vertical rotation are fully restrained, horizontal rotation uses
				// the Factor type with the NonZero limit; all three use the value 0.1.
				p.Descr.RestraintPLS.Translation.SetTo(CDRestraintPart.RestraintTypeEnum.Full, 0.1, CDRestraintPart.RestraintLimitTypeEnum.NoLimit);
				p.Descr.RestraintPLS.RotationVert.SetTo(CDRestraintPart.RestraintTypeEnum.Full, 0.1, CDRestraintPart.RestraintLimitTypeEnum.NoLimit);
				p.Descr.RestraintPLS.RotationHorz.SetTo(CDRestraintPart.RestraintTypeEnum.Factor, 0.1, CDRestraintPart.RestraintLimitTypeEnum.NonZero);
			}

			// Stays null unless the problem is moist; it is only dereferenced inside the later
			// IsMoist branch, so the non-moist path never touches it.
			CastingDescription.CDBdHMEIsoGround meIsoGround = null;
			if (p.IsMoist) {
				// The moisture boundary is tied to the ground block's mapping, with null passed as
				// the third argument.
				meIsoGround = new CastingDescription.CDBdHMEIsoGround(Xlator.X("Fuktrand mot isolering/mark"), p.Descr.BlockMapping[go1], null);
				meIsoGround.RH = 100.0;
				meIsoGround.Z = 2000000.0;
				// Relative humidity 100.0, Z 2000000.0 and a sealed flag complete the moisture
				// boundary before it is listed.
				meIsoGround.IsSealed = true;
				p.Descr.ListMEBoundHandling.Add(meIsoGround);
			}

			// Channels remain null for PLS problems; the only code that reads them also requires
			// !IsPLS, so no null channel reaches a curve definition.
			SGMeasurementChannel channelTopOldest = null;
			SGMeasurementChannel channelTopMiddle = null;
			SGMeasurementChannel channelTopYoungest = null;
			SGMeasurementChannel channelAir = null;

			if (!p.IsPLS) {
				// Three channels share column mx1 and sit at rows my3, my2 and my1; the air
				// channel is created by type and has no position.
				channelTopOldest = p.AddChannel("mx1", "my3", Xlator.XI("0754c670-1bb8-4cab-863e-5557341e4557", "Snitt överst ung betong"));
				channelTopMiddle = p.AddChannel("mx1", "my2", Xlator.XI("0b28d165-7d65-4042-b542-01e995199b85", "Snitt mitten ung betong"));
				channelTopYoungest = p.AddChannel("mx1", "my1", Xlator.XI("fd78299d-b200-4580-b92c-94d1e4fa61b7", "Snitt underst ung betong"));
				channelAir = p.AddChannel(SGMeasurementChannel.TypeEnum.Air, Xlator.XI("9610c8d6-c441-474f-b036-2390e31337b6", "Luft"));
			}

			// FindBound locates an edge of the block by a probe point built from the edge's two
			// corners, with tolerance 0.0005; the description side of that edge is then reached
			// through the block mapping's BoundMapping.
			SGBlockBound bottom = go1.FindBound((sgp11 + sgp21) / 2.0, 0.0005);
			bottom.Name.GivenName = Xlator.XI("70ef85a0-11d0-4f7b-8d35-0f98f4db072b", "Undre snitt");
			CDBlockBound undersideD = p.Descr.BlockMapping[go1].BoundMapping[bottom];
			undersideD.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			undersideD.Handling = bdHGround;
			bdHGround.RefManager.Attach(undersideD);

			// Left and right edges of the ground block only get names; no handling is assigned to
			// them here.
			SGBlockBound left = go1.FindBound((sgp11 + sgp12) / 2.0, 0.0005);
			left.Name.GivenName = Xlator.XI("5351327f-86d6-4bd7-8815-397e90e6c6d5", "Vänster snitt");
			SGBlockBound right = go1.FindBound((sgp21 + sgp22) / 2.0, 0.0005);
			right.Name.GivenName = Xlator.XI("8ce4a3c8-b077-4e85-81ec-24b5127b671f", "Höger snitt");
			// This is the shared edge sgp12–sgp22 as seen from the ground block; the slab looks up
			// the same edge through its own FindBound below and gets its own bound and
			// description.
			var top = go1.FindBound((sgp12 + sgp22) / 2.0, 0.0005);
			top.Name.GivenName = Xlator.XI("7a1dacea-fbf0-466f-8003-48c75f074195", "Ovansida");
			CDBlockBound topD = p.Descr.BlockMapping[go1].BoundMapping[top];
			topD.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			// Ground top uses the plain top handling, not the smooth young-concrete one.
			topD.Handling = bdHtop;
			bdHtop.RefManager.Attach(topD);

			// The bound variables are reused for the slab, so the ground block's bound references
			// are no longer held after this point.
			bottom = go2.FindBound((sgp12 + sgp22) / 2.0, 0.0005);
			bottom.Name.GivenName = Xlator.X("Undersida mot mark");
			CDBlockBound undersideY = p.Descr.BlockMapping[go2].BoundMapping[bottom];
			undersideY.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			// The slab underside gets its type but no thermal handling here; in the moist case
			// only its moisture part is tied to the isolation boundary.
			if (p.IsMoist) {
				undersideY.Moist.Handling = meIsoGround;
				meIsoGround.RefManager.Attach(undersideY.Moist);
			}
			// Right and left edges of the slab, like those of the ground block, are only named.
			right = go2.FindBound((sgp22 + sgp23) / 2.0, 0.0005);
			right.Name.GivenName = Xlator.XI("54e7fe22-ed14-42ec-aa5b-f27c2a913b0c", "Höger snitt");
			left = go2.FindBound((sgp12 + sgp13) / 2.0, 0.0005);
			left.Name.GivenName = Xlator.XI("3b56a831-91f9-448c-a8c8-986a5ae6bf92", "Vänster snitt");
			top = go2.FindBound((sgp13 + sgp23) / 2.0, 0.0005);
			top.Name.GivenName = Xlator.XI("f6b45e50-f39e-4228-882f-be21174e190d", "Ovansida ung betong");
			CDBlockBound topY = p.Descr.BlockMapping[go2].BoundMapping[top];
			topY.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			// The slab top takes the weather-linked smooth handling chosen by the moisture flag at
			// the start.
			topY.Handling = bdHTopYCGlatt;
			bdHTopYCGlatt.RefManager.Attach(topY);
			// The slab's moving bound gets the handling with TempDiff 5, wired both ways like the
			// others.
			p.Descr.BlockMapping[go2].MovingBound.Handling = bdHMoving;
			bdHMoving.RefManager.Attach(p.Descr.BlockMapping[go2].MovingBound);

			// Runs after every block and bound has its handling, so filling and the visibility
			// check see the finished description.
			p.Descr.RecalcFilling();
			p.Descr.CheckBoundVisibility(false);

			// Mesh size analysis reads the completed description and therefore comes after the
			// filling and visibility steps.
			p.MeshSize.Analyze(p.Descr);

			// Resultat
			p.Results.AddDiagDef(new TELVINO.ConTeSt.Results.RSMeshDiagDef());
			// These four diagrams are added for every variant; the crack-safety map below is added
			// only for PLS.
			p.Results.AddDiagDef(new TELVINO.ConTeSt.Results.RSEventListDef());
			p.Results.AddDiagDef(new TELVINO.ConTeSt.Results.RSEarlyFreezingMapDef());
			p.Results.AddDiagDef(new TELVINO.ConTeSt.Results.RSTMaxExceededMapDef());

			if (p.IsPLS) {
				p.Results.AddDiagDef(new TELVINO.ConTeSt.Results.RSCrackSafetyFailedMapDef());
			}


			// Temperature, maturity and strength each get an animated map and a depth-plus-time
			// map regardless of the flags.
			p.Results.AddDiagDef(new TELVINO.ConTeSt.Results.RSAnimColorMapDef(Xlator.XI("1e767050-bf9c-4826-b437-a946ffe202f8", "Animerad färgkarta"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.Temperature));
			p.Results.AddDiagDef(new TELVINO.ConTeSt.Results.RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.Temperature));
			p.Results.AddDiagDef(new TELVINO.ConTeSt.Results.RSAnimColorMapDef(Xlator.XI("aa978e83-09f7-44dd-93ab-387b6d566550", "Animerad färgkarta"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.Maturity));
			p.Results.AddDiagDef(new TELVINO.ConTeSt.Results.RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.Maturity));
			p.Results.AddDiagDef(new TELVINO.ConTeSt.Results.RSAnimColorMapDef(Xlator.XI("57cf1edd-9984-4a37-abd2-84d45e9e2ce9", "Animerad färgkarta"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.Strength));
			p.Results.AddDiagDef(new TELVINO.ConTeSt.Results.RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.Strength));
			// Moist problems add the same map pair for relative humidity, vapour content, vapour
			// pressure, evaporable water and non-evaporable water.
			if (p.IsMoist) {
				p.Results.AddDiagDef(new TELVINO.ConTeSt.Results.RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.RelativeHumidity));
				p.Results.AddDiagDef(new TELVINO.ConTeSt.Results.RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.RelativeHumidity));
				p.Results.AddDiagDef(new TELVINO.ConTeSt.Results.RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.VaporContent));
				p.Results.AddDiagDef(new TELVINO.ConTeSt.Results.RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.VaporContent));
				p.Results.AddDiagDef(new TELVINO.ConTeSt.Results.RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.VaporPressure));
				p.Results.AddDiagDef(new TELVINO.ConTeSt.Results.RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.VaporPressure));
				p.Results.AddDiagDef(new TELVINO.ConTeSt.Results.RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.WaterEvap));
				p.Results.AddDiagDef(new TELVINO.ConTeSt.Results.RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.WaterEvap));
				p.Results.AddDiagDef(new TELVINO.ConTeSt.Results.RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.WaterNonEvap));
				p.Results.AddDiagDef(new TELVINO.ConTeSt.Results.RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.WaterNonEvap));
			}

			// Each of the three curve diagrams that follow shows min, max and average of the slab
			// block only; the ground block has no curves. Only the temperature diagram is built
			// with the extra argument 0.
			RSCurveDiagDef curveDiagDef;
			curveDiagDef = new RSCurveDiagDef(Xlator.XI("6fef9e1a-dd72-4608-90ef-bafc691ed214", "Blockens min/max/medel"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.Temperature, 0);
			if (p.IsMoist) {
				// In moist problems the temperature diagram also starts with a depth curve at 40.0
				// using the true flag.
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 40.0, true, false));
			}
			curveDiagDef.ListDefs.Add(new RSBlockCurveDef(go2, RSMinMaxAveEnum.Min));
			curveDiagDef.ListDefs.Add(new RSBlockCurveDef(go2, RSMinMaxAveEnum.Max));
			curveDiagDef.ListDefs.Add(new RSBlockCurveDef(go2, RSMinMaxAveEnum.Ave));
			p.Results.AddDiagDef(curveDiagDef);
			curveDiagDef = new RSCurveDiagDef(Xlator.XI("f8e34c56-bf1f-411f-a5ff-d336545e54fe", "Blockens min/max/medel"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.Maturity);
			curveDiagDef.ListDefs.Add(new RSBlockCurveDef(go2, RSMinMaxAveEnum.Min));
			curveDiagDef.ListDefs.Add(new RSBlockCurveDef(go2, RSMinMaxAveEnum.Max));
			curveDiagDef.ListDefs.Add(new RSBlockCurveDef(go2, RSMinMaxAveEnum.Ave));
			p.Results.AddDiagDef(curveDiagDef);
			curveDiagDef = new RSCurveDiagDef(Xlator.XI("50174b56-6985-4f6e-af59-49e3a7fe069a", "Blockens min/max/medel"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.Strength);
			curveDiagDef.ListDefs.Add(new RSBlockCurveDef(go2, RSMinMaxAveEnum.Min));
			curveDiagDef.ListDefs.Add(new RSBlockCurveDef(go2, RSMinMaxAveEnum.Max));
			curveDiagDef.ListDefs.Add(new RSBlockCurveDef(go2, RSMinMaxAveEnum.Ave));
			p.Results.AddDiagDef(curveDiagDef);
			// Measured-versus-simulated diagrams appear only when neither moist nor PLS is set,
			// which is a subset of the cases where the channels were created.
			if (!p.IsMoist && !p.IsPLS) {
				curveDiagDef = new RSCurveDiagDef(Xlator.XI("c6413893-6f1e-4930-ae30-cd38096aef01", "Mätdata jmf. simulering"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.Temperature);
				// Each concrete channel is added twice, once with false and once with true, in the
				// order top, middle, bottom.
				curveDiagDef.ListDefs.Add(new RSChannelCurveDef(channelTopOldest, false));
				curveDiagDef.ListDefs.Add(new RSChannelCurveDef(channelTopOldest, true));
				curveDiagDef.ListDefs.Add(new RSChannelCurveDef(channelTopMiddle, false));
				curveDiagDef.ListDefs.Add(new RSChannelCurveDef(channelTopMiddle, true));
				curveDiagDef.ListDefs.Add(new RSChannelCurveDef(channelTopYoungest, false));
				curveDiagDef.ListDefs.Add(new RSChannelCurveDef(channelTopYoungest, true));
				// The air channel appears only in the temperature diagram, once and with false.
				curveDiagDef.ListDefs.Add(new RSChannelCurveDef(channelAir, false));
				p.Results.AddDiagDef(curveDiagDef);
				curveDiagDef = new RSCurveDiagDef(Xlator.XI("f86359e3-c4ae-4635-99cb-d9e801dbe2b7", "Mätdata jmf. simulering"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.Maturity);
				curveDiagDef.ListDefs.Add(new RSChannelCurveDef(channelTopOldest, false));
				curveDiagDef.ListDefs.Add(new RSChannelCurveDef(channelTopOldest, true));
				curveDiagDef.ListDefs.Add(new RSChannelCurveDef(channelTopMiddle, false));
				curveDiagDef.ListDefs.Add(new RSChannelCurveDef(channelTopMiddle, true));
				curveDiagDef.ListDefs.Add(new RSChannelCurveDef(channelTopYoungest, false));
				curveDiagDef.ListDefs.Add(new RSChannelCurveDef(channelTopYoungest, true));
				// Maturity and strength comparisons repeat the six concrete-channel curves without
				// the air channel.
				p.Results.AddDiagDef(curveDiagDef);
				curveDiagDef = new RSCurveDiagDef(Xlator.XI("7b757fbe-234e-4bbf-91df-37909753cbe2", "Mätdata jmf. simulering"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.Strength);
				curveDiagDef.ListDefs.Add(new RSChannelCurveDef(channelTopOldest, false));
				curveDiagDef.ListDefs.Add(new RSChannelCurveDef(channelTopOldest, true));
				curveDiagDef.ListDefs.Add(new RSChannelCurveDef(channelTopMiddle, false));
				curveDiagDef.ListDefs.Add(new RSChannelCurveDef(channelTopMiddle, true));
				curveDiagDef.ListDefs.Add(new RSChannelCurveDef(channelTopYoungest, false));
				curveDiagDef.ListDefs.Add(new RSChannelCurveDef(channelTopYoungest, true));
				p.Results.AddDiagDef(curveDiagDef);
			}

			// Each moisture-case quantity gets a depth-series diagram with curves at depths 1, 10,
			// 20, 40, 60, 80, 90 and 99 in the slab, all with both flags false.
			if (p.IsMoist) {
				curveDiagDef = new RSCurveDiagDef(Xlator.X("Olika djup"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.Temperature);
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 1, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 10, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 20, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 40, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 60, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 80, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 90, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 99, false, false));
				p.Results.AddDiagDef(curveDiagDef);
				curveDiagDef = new RSCurveDiagDef(Xlator.X("Olika djup"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.Maturity);
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 1, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 10, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 20, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 40, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 60, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 80, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 90, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 99, false, false));
				p.Results.AddDiagDef(curveDiagDef);
				curveDiagDef = new RSCurveDiagDef(Xlator.X("Olika djup"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.Strength);
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 1, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 10, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 20, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 40, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 60, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 80, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 90, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 99, false, false));
				p.Results.AddDiagDef(curveDiagDef);
				// From relative humidity on, each quantity also gets a block diagram that opens
				// with the depth curve at 40 using the true flag, followed by min, max and
				// average.
				curveDiagDef = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel/ekv. djup"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.RelativeHumidity);
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 40, true, false));
				curveDiagDef.ListDefs.Add(new RSBlockCurveDef(go2, RSMinMaxAveEnum.Min));
				curveDiagDef.ListDefs.Add(new RSBlockCurveDef(go2, RSMinMaxAveEnum.Max));
				curveDiagDef.ListDefs.Add(new RSBlockCurveDef(go2, RSMinMaxAveEnum.Ave));
				p.Results.AddDiagDef(curveDiagDef);
				curveDiagDef = new RSCurveDiagDef(Xlator.X("Olika djup"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.RelativeHumidity);
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 1, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 10, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 20, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 40, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 60, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 80, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 90, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 99, false, false));
				p.Results.AddDiagDef(curveDiagDef);
				// Vapour content repeats the pair of diagrams used for relative humidity: block
				// values with the depth-40 curve, then the depth series.
				curveDiagDef = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel/ekv. djup"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.VaporContent);
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 40, true, false));
				curveDiagDef.ListDefs.Add(new RSBlockCurveDef(go2, RSMinMaxAveEnum.Min));
				curveDiagDef.ListDefs.Add(new RSBlockCurveDef(go2, RSMinMaxAveEnum.Max));
				curveDiagDef.ListDefs.Add(new RSBlockCurveDef(go2, RSMinMaxAveEnum.Ave));
				p.Results.AddDiagDef(curveDiagDef);
				curveDiagDef = new RSCurveDiagDef(Xlator.X("Olika djup"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.VaporContent);
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 1, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 10, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 20, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 40, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 60, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 80, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 90, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 99, false, false));
				p.Results.AddDiagDef(curveDiagDef);
				// Vapour pressure follows the same two-diagram pattern.
				curveDiagDef = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel/ekv. djup"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.VaporPressure);
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 40, true, false));
				curveDiagDef.ListDefs.Add(new RSBlockCurveDef(go2, RSMinMaxAveEnum.Min));
				curveDiagDef.ListDefs.Add(new RSBlockCurveDef(go2, RSMinMaxAveEnum.Max));
				curveDiagDef.ListDefs.Add(new RSBlockCurveDef(go2, RSMinMaxAveEnum.Ave));
				p.Results.AddDiagDef(curveDiagDef);
				curveDiagDef = new RSCurveDiagDef(Xlator.X("Olika djup"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.VaporPressure);
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 1, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 10, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 20, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 40, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 60, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 80, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 90, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 99, false, false));
				p.Results.AddDiagDef(curveDiagDef);
				// Evaporable water follows the same two-diagram pattern.
				curveDiagDef = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel/ekv. djup"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.WaterEvap);
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 40, true, false));
				curveDiagDef.ListDefs.Add(new RSBlockCurveDef(go2, RSMinMaxAveEnum.Min));
				curveDiagDef.ListDefs.Add(new RSBlockCurveDef(go2, RSMinMaxAveEnum.Max));
				curveDiagDef.ListDefs.Add(new RSBlockCurveDef(go2, RSMinMaxAveEnum.Ave));
				p.Results.AddDiagDef(curveDiagDef);
				curveDiagDef = new RSCurveDiagDef(Xlator.X("Olika djup"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.WaterEvap);
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 1, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 10, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 20, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 40, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 60, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 80, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 90, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 99, false, false));
				p.Results.AddDiagDef(curveDiagDef);
				// Non-evaporable water closes the moisture quantities with the same pattern.
				curveDiagDef = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel/ekv. djup"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.WaterNonEvap);
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 40, true, false));
				curveDiagDef.ListDefs.Add(new RSBlockCurveDef(go2, RSMinMaxAveEnum.Min));
				curveDiagDef.ListDefs.Add(new RSBlockCurveDef(go2, RSMinMaxAveEnum.Max));
				curveDiagDef.ListDefs.Add(new RSBlockCurveDef(go2, RSMinMaxAveEnum.Ave));
				p.Results.AddDiagDef(curveDiagDef);
				curveDiagDef = new RSCurveDiagDef(Xlator.X("Olika djup"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.WaterNonEvap);
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 1, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 10, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 20, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 40, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 60, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 80, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 90, false, false));
				curveDiagDef.ListDefs.Add(new RSDepthCurveDef(go2, 99, false, false));
				p.Results.AddDiagDef(curveDiagDef);
				// The humidity measurement-point list is added once, after all moisture curve
				// diagrams.
				p.Results.AddDiagDef(new RSMeasurementPointRHListDef());
			}
			if (p.IsPLS) {
				// PLS results take RSSourceCompTypeEnum.Heat as their source. Each quantity gets an
				// animated map, a depth-time map and min/max/average curves for the slab.
				p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Stress, RSSourceCompTypeEnum.Heat));
				p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.Stress, RSSourceCompTypeEnum.Heat));
				// As with the thermal curves, only the slab block is plotted; the ground block
				// gets no stress curves.
				curveDiagDef = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.Stress, RSSourceCompTypeEnum.Heat);
				curveDiagDef.ListDefs.Add(new RSBlockCurveDef(go2, RSMinMaxAveEnum.Min));
				curveDiagDef.ListDefs.Add(new RSBlockCurveDef(go2, RSMinMaxAveEnum.Max));
				curveDiagDef.ListDefs.Add(new RSBlockCurveDef(go2, RSMinMaxAveEnum.Ave));
				p.Results.AddDiagDef(curveDiagDef);

				// Quantities follow in the order stress, stress ratio, strain, strain ratio,
				// effective modulus and tensile strength, each built the same way.
				p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.StressRatio, RSSourceCompTypeEnum.Heat));
				p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.StressRatio, RSSourceCompTypeEnum.Heat));
				curveDiagDef = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.StressRatio, RSSourceCompTypeEnum.Heat);
				curveDiagDef.ListDefs.Add(new RSBlockCurveDef(go2, RSMinMaxAveEnum.Min));
				curveDiagDef.ListDefs.Add(new RSBlockCurveDef(go2, RSMinMaxAveEnum.Max));
				curveDiagDef.ListDefs.Add(new RSBlockCurveDef(go2, RSMinMaxAveEnum.Ave));
				p.Results.AddDiagDef(curveDiagDef);

				// Strain diagrams use the same Heat source as the stress ones.
				p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.Strain, RSSourceCompTypeEnum.Heat));
				p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.Strain, RSSourceCompTypeEnum.Heat));
				curveDiagDef = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.Strain, RSSourceCompTypeEnum.Heat);
				curveDiagDef.ListDefs.Add(new RSBlockCurveDef(go2, RSMinMaxAveEnum.Min));
				curveDiagDef.ListDefs.Add(new RSBlockCurveDef(go2, RSMinMaxAveEnum.Max));
				curveDiagDef.ListDefs.Add(new RSBlockCurveDef(go2, RSMinMaxAveEnum.Ave));
				p.Results.AddDiagDef(curveDiagDef);

				// Strain ratio follows the same three-diagram pattern.
				p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.StrainRatio, RSSourceCompTypeEnum.Heat));
				p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.StrainRatio, RSSourceCompTypeEnum.Heat));
				curveDiagDef = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.StrainRatio, RSSourceCompTypeEnum.Heat);
				curveDiagDef.ListDefs.Add(new RSBlockCurveDef(go2, RSMinMaxAveEnum.Min));
				curveDiagDef.ListDefs.Add(new RSBlockCurveDef(go2, RSMinMaxAveEnum.Max));
				curveDiagDef.ListDefs.Add(new RSBlockCurveDef(go2, RSMinMaxAveEnum.Ave));
				p.Results.AddDiagDef(curveDiagDef);

				// Effective modulus follows the same three-diagram pattern.
				p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.EffectiveEmodulus, RSSourceCompTypeEnum.Heat));
				p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.EffectiveEmodulus, RSSourceCompTypeEnum.Heat));
				curveDiagDef = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.EffectiveEmodulus, RSSourceCompTypeEnum.Heat);
				curveDiagDef.ListDefs.Add(new RSBlockCurveDef(go2, RSMinMaxAveEnum.Min));
				curveDiagDef.ListDefs.Add(new RSBlockCurveDef(go2, RSMinMaxAveEnum.Max));
				curveDiagDef.ListDefs.Add(new RSBlockCurveDef(go2, RSMinMaxAveEnum.Ave));
				p.Results.AddDiagDef(curveDiagDef);

				// Tensile strength is the last quantity; no further diagrams are added after this
				// block.
				p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.TensileStrength, RSSourceCompTypeEnum.Heat));
				p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.TensileStrength, RSSourceCompTypeEnum.Heat));
				curveDiagDef = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), TELVINO.ConTeSt.Results.RSResultValueTypeEnum.TensileStrength, RSSourceCompTypeEnum.Heat);
				curveDiagDef.ListDefs.Add(new RSBlockCurveDef(go2, RSMinMaxAveEnum.Min));
				curveDiagDef.ListDefs.Add(new RSBlockCurveDef(go2, RSMinMaxAveEnum.Max));
				curveDiagDef.ListDefs.Add(new RSBlockCurveDef(go2, RSMinMaxAveEnum.Ave));
				p.Results.AddDiagDef(curveDiagDef);
			}
		}
	}
}
