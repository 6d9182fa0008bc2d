/*
 * Sets up a two-dimensional problem as one rectangular block of young concrete, and fills in its
 * description, geometry and result diagrams in place. It first registers handling objects, then
 * builds four corner points from named size parameters and creates the block from them. Next it
 * links the block, its side bounds and its moving bound to those handlings, and finally adds the
 * diagram definitions. The p.IsPLS flag chooses between two variants: one with restraints and
 * stress/strain diagrams, and one with measurement channels and curves that compare measured data
 * with simulation. The order of steps matters: handlings come before the links that use them, the
 * block comes before the BlockMapping lookups, and RecalcFilling, CheckBoundVisibility and
 * MeshSize.Analyze run only once the description is complete.
 */
using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.GeneralComputation;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Results;

namespace TELVINO.ConTeSt.Problem
{
	public static class Wall01 {
		/// <summary>
		/// Writes into p in place and creates no new problem object. Later lines fetch handlings
		/// with ListWeather[0] and ListBlockHandling[0], so this only picks up the objects added
		/// here if those lists start out empty.
		/// </summary>
		public static void Init(TELVINOProblem2D p) {
			// The symmetry object goes onto p now and is filled later, once the right-hand bound
			// exists.
			TMSymmetry tmSym = new TMSymmetry();
			p.tmSymmetry = tmSym;

			p.Descr.ListCableHandling.Add(new CDCableHandling(Xlator.XI("25fa4fe5-41a5-4e8d-bd54-ccfff653a343", "Kabelhantering1")));
			p.Descr.ListHoleHandling.Add(new CDHoleHandling(Xlator.XI("06088cb9-b91c-4774-81c3-583c2fbc77b2", "Rörhantering1")));
			// The weather is built with p.IsMoist, so that flag has to be set on p before Init
			// runs.
			p.Descr.ListWeather.Add(new CDWeather(Xlator.XI("c52a6c3a-ae92-43ed-8ce2-d40ebc741036", "Vädret"), p.IsMoist));
			CDBdHMoving movingBoundHandling = new CDBdHMoving(Xlator.XI("5cc59787-9ac5-47e0-95b3-db630b464bbb", "Rörlig gjutrand"));
			movingBoundHandling.TempDiff = 5.0;
			p.Descr.ListBoundHandling.Add(movingBoundHandling);
			CDBdHVerticalYC cdhYcLeft = new CDBdHVerticalYC(Xlator.XI("85290a72-c19c-47d8-9b4d-491d380ec88c", "Vänster sida ung betong"), true, false);
			// Each link set in this method is paired with RefManager.Attach on the object it
			// points to, and the same pair appears for every handling link below. Change the
			// assignment and the Attach together so the two sides stay consistent.
			cdhYcLeft.Weather = p.Descr.ListWeather[0];
			p.Descr.ListWeather[0].RefManager.Attach(cdhYcLeft);
			p.Descr.ListBoundHandling.Add(cdhYcLeft);
			CDBdHVerticalYC cdhYcRight = new CDBdHVerticalYC(Xlator.XI("91e26f5f-cdff-44ef-b504-1060a99e0b83", "Höger sida ung betong"), true, false);
			cdhYcRight.Weather = p.Descr.ListWeather[0];
			p.Descr.ListWeather[0].RefManager.Attach(cdhYcRight);
			p.Descr.ListBoundHandling.Add(cdhYcRight);
			p.Descr.ListBlockHandling.Add(new CDBlHYoungConcrete(Xlator.XI("7dadf4bf-bdcf-43ce-ae57-624adade5acf", "Ung betong"), p.Descr.SimType));
			// The size manager has to exist before the base points are added, because each
			// AddBasePoint call receives it. The points are built from named parameters and not
			// from numbers: ll is (x1,y1), lr is (x2,y1), ul is (x1,y2) and ur is (x2,y2).
			p.Geo.SizeManager = new SGSMWall01();
			SGPoint ll = p.Geo.AddBasePoint("x1", "y1", p.Geo.SizeManager);
			SGPoint lr = p.Geo.AddBasePoint("x2", "y1", p.Geo.SizeManager);
			SGPoint ul = p.Geo.AddBasePoint("x1", "y2", p.Geo.SizeManager);
			SGPoint ur = p.Geo.AddBasePoint("x2", "y2", p.Geo.SizeManager);
			// The corners are passed in the order ll, lr, ur, ul, which walks the rectangle's
			// outline without crossing itself.
			SGBlock block = p.AddBlock(new List<SGPoint> { ll, lr, ur, ul });
			block.Name.GivenName = Xlator.XI("7cd7e763-7753-431d-97a3-e89c34daa017", "Vägg");
			// This indexer lookup depends on AddBlock having made a BlockMapping entry for the new
			// block. The entry is looked up again on every line that follows.
			p.Descr.BlockMapping[block].IsYoungConcrete = true;
			p.Descr.BlockMapping[block].Handling = p.Descr.ListBlockHandling[0];
			p.Descr.BlockMapping[block].Handling.RefManager.Attach(p.Descr.BlockMapping[block]);
			// Sets the filling type of the block to height/speed.
			p.Descr.BlockMapping[block].Filling.Type = CDFillingYC.FillingType.HeightSpeed;
			// The PLS variant sets the block's inner stress load to a constant, using
			// SetToConstOne.
			if (p.IsPLS) {
				p.Descr.BlockMapping[block].Stress.InnerLoad.SetToConstOne();
			}
			if (p.IsPLS) {
				// PLS restraint settings: translation uses Full with NoLimit, and both rotations
				// use Factor with NonZero. All three pass the same 1e-1 value.
				p.Descr.RestraintPLS.Translation.SetTo(CDRestraintPart.RestraintTypeEnum.Full, 1e-1, CDRestraintPart.RestraintLimitTypeEnum.NoLimit);
				p.Descr.RestraintPLS.RotationVert.SetTo(CDRestraintPart.RestraintTypeEnum.Factor, 1e-1, CDRestraintPart.RestraintLimitTypeEnum.NonZero);
				p.Descr.RestraintPLS.RotationHorz.SetTo(CDRestraintPart.RestraintTypeEnum.Factor, 1e-1, CDRestraintPart.RestraintLimitTypeEnum.NonZero);
			}

			// The channels stay null in the PLS variant. They are read only inside the !p.IsPLS
			// branch further down, so a null channel never reaches RSChannelCurveDef.
			SGMeasurementChannel left = null, middle = null, right = null, air = null;
			if (!p.IsPLS) {
				// The three concrete channels share the my1 coordinate and differ only in mx1, mx2
				// and mx3. The air channel is added by type and gets no coordinates.
				left = p.AddChannel("mx1", "my1", Xlator.XI("a343bd0f-3ba1-4ab9-b0d9-478b67c1412f", "Vänster ung betong"));
				middle = p.AddChannel("mx2", "my1", Xlator.XI("6418a23b-28e9-4a56-860c-cd086cb01497", "Mitten ung betong"));
				right = p.AddChannel("mx3", "my1", Xlator.XI("73e0fb2a-f540-444e-9314-d058f65ace94", "Höger ung betong"));
				air = p.AddChannel(SGMeasurementChannel.TypeEnum.Air, Xlator.XI("5abf63d2-0267-4229-8c72-c4f97763757e", "Luft"));
			}

			// Finds a bound by searching at the midpoint of an edge with a tolerance of 0.0005.
			// For example, with x1=0, y1=0 and y2=2, the left edge's midpoint (ll+ul)/2 is (0,1),
			// which is on the left edge and not at a corner.
			SGBlockBound boundTemp = block.FindBound((ll + ul) / 2.0, 0.0005);
			boundTemp.Name.GivenName = Xlator.XI("1adc2325-fd47-4528-a726-d6f98803e208", "Vänster sida");
			// The left side uses the left young-concrete handling and is marked NORMAL.
			CDBlockBound cdBlockBoundL = p.Descr.BlockMapping[block].BoundMapping[boundTemp];
			cdBlockBoundL.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			cdBlockBoundL.Handling = cdhYcLeft;
			cdhYcLeft.RefManager.Attach(cdBlockBoundL);

			boundTemp = block.FindBound((lr + ur) / 2.0, 0.0005);
			boundTemp.Name.GivenName = Xlator.XI("9d8f8c0b-c321-4274-9cff-a02f71943fe3", "Höger sida");
			CDBlockBound cdBlockBoundR = p.Descr.BlockMapping[block].BoundMapping[boundTemp];
			// The right bound is passed to the symmetry object together with both side handlings.
			// This call comes before the bound's own Handling is set to cdhYcRight.
			tmSym.Add(cdBlockBoundR, cdhYcLeft, cdhYcRight);
			cdBlockBoundR.BoundType = CDBlockBound.BoundTypeType.NORMAL;
			cdBlockBoundR.Handling = cdhYcRight;
			cdhYcRight.RefManager.Attach(cdBlockBoundR);

			// The top and bottom edges are only renamed here. No handling and no bound type are
			// set for them in this method.
			boundTemp = block.FindBound((ul + ur) / 2.0, 0.0005);
			boundTemp.Name.GivenName = Xlator.XI("2a807280-7d9e-4ac5-9e08-8ed0b8ef70ff", "Övre snitt");

			boundTemp = block.FindBound((ll + lr) / 2.0, 0.0005);
			boundTemp.Name.GivenName = Xlator.XI("6b0e84f8-b1e4-4b97-bb29-f6bde133126c", "Nedre snitt");

			// The moving bound of the block is linked to the moving-bound handling created at the
			// start of the method.
			p.Descr.BlockMapping[block].MovingBound.Handling = movingBoundHandling;
			movingBoundHandling.RefManager.Attach(p.Descr.BlockMapping[block].MovingBound);

			// The filling is recalculated and bound visibility is checked only after every bound
			// has its handling and type.
			p.Descr.RecalcFilling();
			p.Descr.CheckBoundVisibility(false);

			// Mesh Size
			p.MeshSize.Analyze(p.Descr);

			// The mesh, event-list, early-freezing and max-temperature-exceeded diagrams are added
			// in both variants. The crack-safety map is added only for PLS.
			p.Results.AddDiagDef(new RSMeshDiagDef());
			p.Results.AddDiagDef(new RSEventListDef());
			p.Results.AddDiagDef(new RSEarlyFreezingMapDef());
			p.Results.AddDiagDef(new RSTMaxExceededMapDef());
			if (p.IsPLS) {
				p.Results.AddDiagDef(new RSCrackSafetyFailedMapDef());
			}

			// Temperature, Maturity and Strength each get two heat-source color maps, one animated
			// and one depth+time, added in that order.
			p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("51bc3bf2-77c6-4459-a5be-a7a28b3fa1ea", "Animerad färgkarta"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat));
			p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat));
			p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("381496a8-d0a6-4cee-95b5-149057ca5879", "Animerad färgkarta"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat));
			p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat));
			p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.XI("1adf8800-b36a-4d58-81b8-b986e7ba0ba5", "Animerad färgkarta"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat));
			p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat));

			// Three block curve diagrams for Temperature, Maturity and Strength, in that order,
			// each with a min, a max and an average curve for the one block. The variable names do
			// not follow the value types they hold.
			RSCurveDiagDef rsCurveTemp = new RSCurveDiagDef(Xlator.XI("c85bda65-95ed-4f8a-bbaf-180188059869", "Blockens min/max/medel"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
			rsCurveTemp.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Min));
			rsCurveTemp.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Max));
			rsCurveTemp.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Ave));
			p.Results.AddDiagDef(rsCurveTemp);
			RSCurveDiagDef rsCurveHumidity = new RSCurveDiagDef(Xlator.XI("927762de-f867-47ed-9028-fae5305b934d", "Blockens min/max/medel"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
			rsCurveHumidity.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Min));
			rsCurveHumidity.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Max));
			rsCurveHumidity.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Ave));
			p.Results.AddDiagDef(rsCurveHumidity);
			RSCurveDiagDef rsCurveMaturity = new RSCurveDiagDef(Xlator.XI("8d930945-7706-440a-9c8d-195392b9c4f6", "Blockens min/max/medel"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
			rsCurveMaturity.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Min));
			rsCurveMaturity.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Max));
			rsCurveMaturity.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Ave));
			p.Results.AddDiagDef(rsCurveMaturity);

			// Only built when channels exist. Each concrete channel is added twice, with the flag
			// set to false and then to true. The air channel appears only in the Temperature
			// diagram, with false.
			if (!p.IsPLS) {
				RSCurveDiagDef rsMeasCurveTemp = new RSCurveDiagDef(Xlator.XI("daf436de-5220-4d3d-ab07-3759d6dc028e", "Mätdata jmf. simulering"), RSResultValueTypeEnum.Temperature, RSSourceCompTypeEnum.Heat);
				rsMeasCurveTemp.ListDefs.Add(new RSChannelCurveDef(left, false));
				rsMeasCurveTemp.ListDefs.Add(new RSChannelCurveDef(left, true));
				rsMeasCurveTemp.ListDefs.Add(new RSChannelCurveDef(middle, false));
				rsMeasCurveTemp.ListDefs.Add(new RSChannelCurveDef(middle, true));
				rsMeasCurveTemp.ListDefs.Add(new RSChannelCurveDef(right, false));
				rsMeasCurveTemp.ListDefs.Add(new RSChannelCurveDef(right, true));
				rsMeasCurveTemp.ListDefs.Add(new RSChannelCurveDef(air, false));
				p.Results.AddDiagDef(rsMeasCurveTemp);
				RSCurveDiagDef rsMeasCurveHumidity = new RSCurveDiagDef(Xlator.XI("f6e09b0a-716c-428d-ad07-491cd79445e4", "Mätdata jmf. simulering"), RSResultValueTypeEnum.Maturity, RSSourceCompTypeEnum.Heat);
				rsMeasCurveHumidity.ListDefs.Add(new RSChannelCurveDef(left, false));
				rsMeasCurveHumidity.ListDefs.Add(new RSChannelCurveDef(left, true));
				rsMeasCurveHumidity.ListDefs.Add(new RSChannelCurveDef(middle, false));
				rsMeasCurveHumidity.ListDefs.Add(new RSChannelCurveDef(middle, true));
				rsMeasCurveHumidity.ListDefs.Add(new RSChannelCurveDef(right, false));
				rsMeasCurveHumidity.ListDefs.Add(new RSChannelCurveDef(right, true));
				p.Results.AddDiagDef(rsMeasCurveHumidity);
				RSCurveDiagDef rsMeasCurveMaturity = new RSCurveDiagDef(Xlator.XI("a3811e2b-8095-4518-8c4a-c3df47896614", "Mätdata jmf. simulering"), RSResultValueTypeEnum.Strength, RSSourceCompTypeEnum.Heat);
				rsMeasCurveMaturity.ListDefs.Add(new RSChannelCurveDef(left, false));
				rsMeasCurveMaturity.ListDefs.Add(new RSChannelCurveDef(left, true));
				rsMeasCurveMaturity.ListDefs.Add(new RSChannelCurveDef(middle, false));
				rsMeasCurveMaturity.ListDefs.Add(new RSChannelCurveDef(middle, true));
				rsMeasCurveMaturity.ListDefs.Add(new RSChannelCurveDef(right, false));
				rsMeasCurveMaturity.ListDefs.Add(new RSChannelCurveDef(right, true));
				p.Results.AddDiagDef(rsMeasCurveMaturity);
			}

			// The PLS stress-source diagrams cover six value types: Stress, StressRatio, Strain,
			// StrainRatio, EffectiveEmodulus and TensileStrength. Each type gets an animated map,
			// a depth+time map and a min/max/average block curve, which makes 18 definitions.
			if (p.IsPLS) {
				p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Stress, RSSourceCompTypeEnum.Stress));
				p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.Stress, RSSourceCompTypeEnum.Stress));
				RSCurveDiagDef rsCurveStress = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Stress, RSSourceCompTypeEnum.Stress);
				rsCurveStress.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Min));
				rsCurveStress.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Max));
				rsCurveStress.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Ave));
				p.Results.AddDiagDef(rsCurveStress);

				// As with the other curve diagrams, the variable names in this block do not always
				// match the value type each diagram holds, so go by the RSResultValueTypeEnum
				// argument.
				p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.StressRatio, RSSourceCompTypeEnum.Stress));
				p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.StressRatio, RSSourceCompTypeEnum.Stress));
				RSCurveDiagDef rsCurveStressDelta = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.StressRatio, RSSourceCompTypeEnum.Stress);
				rsCurveStressDelta.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Min));
				rsCurveStressDelta.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Max));
				rsCurveStressDelta.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Ave));
				p.Results.AddDiagDef(rsCurveStressDelta);

				p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.Strain, RSSourceCompTypeEnum.Stress));
				p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.Strain, RSSourceCompTypeEnum.Stress));
				RSCurveDiagDef rsCurveStrain = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.Strain, RSSourceCompTypeEnum.Stress);
				rsCurveStrain.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Min));
				rsCurveStrain.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Max));
				rsCurveStrain.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Ave));
				p.Results.AddDiagDef(rsCurveStrain);

				p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.StrainRatio, RSSourceCompTypeEnum.Stress));
				p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.StrainRatio, RSSourceCompTypeEnum.Stress));
				RSCurveDiagDef rsCurveStrainDelta = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.StrainRatio, RSSourceCompTypeEnum.Stress);
				rsCurveStrainDelta.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Min));
				rsCurveStrainDelta.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Max));
				rsCurveStrainDelta.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Ave));
				p.Results.AddDiagDef(rsCurveStrainDelta);

				p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.EffectiveEmodulus, RSSourceCompTypeEnum.Stress));
				p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.EffectiveEmodulus, RSSourceCompTypeEnum.Stress));
				RSCurveDiagDef rsCurveStressRatio = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.EffectiveEmodulus, RSSourceCompTypeEnum.Stress);
				rsCurveStressRatio.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Min));
				rsCurveStressRatio.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Max));
				rsCurveStressRatio.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Ave));
				p.Results.AddDiagDef(rsCurveStressRatio);

				p.Results.AddDiagDef(new RSAnimColorMapDef(Xlator.X("Animerad färgkarta"), RSResultValueTypeEnum.TensileStrength, RSSourceCompTypeEnum.Stress));
				p.Results.AddDiagDef(new RSOneDTimeColorMapDef(Xlator.X("Färgkarta djup+tid"), RSResultValueTypeEnum.TensileStrength, RSSourceCompTypeEnum.Stress));
				RSCurveDiagDef rsCurveStrainRatio = new RSCurveDiagDef(Xlator.X("Blockens min/max/medel"), RSResultValueTypeEnum.TensileStrength, RSSourceCompTypeEnum.Stress);
				rsCurveStrainRatio.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Min));
				rsCurveStrainRatio.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Max));
				rsCurveStrainRatio.ListDefs.Add(new RSBlockCurveDef(block, RSMinMaxAveEnum.Ave));
				p.Results.AddDiagDef(rsCurveStrainRatio);
			}

		}
	}
}
