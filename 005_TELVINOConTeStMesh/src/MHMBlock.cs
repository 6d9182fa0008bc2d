using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.MiscNoSer;
using System.ComponentModel;
using TELVINO.ConTeSt.CastingDescription;

namespace TELVINO.ConTeSt.Mesh
{
	/// <summary>
	/// This class is the constituent of the VE-mesh.
	/// </summary>
	[CanonicalTarget("8A608C61-E741-419C-9734-B5D51E76E400", Scope.GlobalAssemblyCache)]
	public class MHMBlock : GAbsPolygon
	{
		#region Attributes

		/// <summary>
		/// The corresponding block in the structure.
		/// </summary>
		private SGBlock geoBlock;

		/// <summary>
		/// The corresponding block in the structure.
		/// </summary>
		public SGBlock GeoBlock
		{
			get { return geoBlock; }
		}

		/// <summary>
		/// All elements in this block.
		/// </summary>
		private List<MHMElement> listElements;
		/// <summary>
		/// All elements in this block.
		/// </summary>
		public List<MHMElement> ListElements
		{
			get { return listElements; }
		}

		/// <summary>
		/// The vertex points that belongs to this block.
		/// </summary>
		private List<MHMPoint> vertexPoints;

		/// <summary>
		/// The vertex points that belongs to this block.
		/// </summary>
		public List<MHMPoint> VertexPoints
		{
			get { return vertexPoints; }
		}

		/// <summary>
		/// The boundaries encircling this block, unsorted.
		/// </summary>
		private List<MHMBoundary> listBoundaries;

		/// <summary>
		/// The boundaries encircling this block, unsorted.
		/// </summary>
		public List<MHMBoundary> ListBoundaries
		{
			get { return listBoundaries; }
		}

		/// <summary>
		/// Is this a YC block at time zero?
		/// </summary>
		private bool isYoungConcrete;

		/// <summary>
		/// Is this a YC block at time zero?
		/// </summary>
		public bool IsYoungConcrete
		{
			get { return isYoungConcrete; }
		}

		/// <summary>
		/// Can moisture evolve in this block?
		/// </summary>
		public bool IsMoist { get; private set; }


		/// <summary>
		/// Can pore liquide stress evolve in this block?
		/// </summary>
		public bool IsPLS { get; private set; }

		#endregion

		/// <summary>
		/// Empty constructor needed for deserialization.
		/// </summary>
		/// <param name="ct"></param>
		protected MHMBlock(CanonicalTargetAttribute ct)
		{
		}

		/// <summary>
		/// Creates an empty mesh-block. This will be populated with de elements, vertexpoints and boundaries later.
		/// </summary>
		/// <param name="geoblock"></param>
		/// <param name="cd"></param>
		public MHMBlock(SGBlock geoblock, CDCastingDescription cd)
		{
			geoBlock = geoblock;
			listElements = new List<MHMElement>();
			vertexPoints = new List<MHMPoint>();
			listBoundaries = new List<MHMBoundary>();

			// Every structure vertex and boundary must already carry its mesh counterpart in Tag.
			// A missing one gives null entries here, and a Tag of another type throws on the cast.
			geoBlock.VertexPoints.ForEach(x => vertexPoints.Add((MHMPoint)x.Tag));
			geoBlock.BoundSegments.ForEach(x => listBoundaries.Add((MHMBoundary)x.Boundary.Tag));

			// The block must have an entry in the casting description's block mapping, otherwise
			// the indexer fails.
			isYoungConcrete = cd.BlockMapping[GeoBlock].IsYoungConcrete;
			IsMoist = cd.BlockMapping[GeoBlock].SupportMoist;
			IsPLS = cd.BlockMapping[GeoBlock].IsStress;

		}

		#region IGAbs and Mesh Support

		public override int Count
		{
			get { return vertexPoints.Count; }
		}

		public override GPoint P(int i)
		{
			// Wraps any integer index, negative included, into range. With Count 4, P(-1) gives
			// vertex 3 and P(5) gives vertex 1.
			return vertexPoints[(i % Count + Count) % Count];
		}

		/// <summary>
		/// Check if the front "tri" collides with any of the frontsides of this block.
		/// Test for intersections with all sides in proximity to avoid a N^2 process.
		/// </summary>
		/// <param name="tri"></param>
		/// <returns></returns>
		internal bool CrossFront(GAbsTri tri, ADTree4D<MHFrontSide> treeSides, ADTree2D<MHMPoint> treePoints)
		{
			List<MHFrontSide> listSides = new List<MHFrontSide>();
			treeSides.Find(listSides, tri);
			// A candidate triangle is rejected if any nearby front side intersects it. Only sides
			// the tree returns for the triangle's extent are tested, which keeps the check local.
			if (listSides.Find(x => tri.Intersect(x)) != null)
			{
				return true;
			}

			List<MHMPoint> listPoints = new List<MHMPoint>();
			treePoints.Find(listPoints, tri.BoundRect);
			// The triangle is also rejected if an existing mesh point lies inside it and is not
			// one of its own corners.
			if (listPoints.Find(x => tri.Inside(x) && !tri.IsVertex(x)) != null)
			{
				return true;
			}

			return false;
		}
		#endregion

		/// <summary>
		/// Find and return the side in the tree that is the same as the argument.
		/// </summary>
		/// <param name="fs"></param>
		/// <returns></returns>
		internal MHFrontSide FindSide(MHFrontSide fs, ADTree4D<MHFrontSide> treeSides)
		{
			List<MHFrontSide> listSides = new List<MHFrontSide>();
			treeSides.Find(listSides, fs);
			// Returns null when no front side in the tree has the same end points.
			return listSides.Find(x => x.IsSameSide(fs));
		}


		/// <summary>
		/// This is the heart piece. 
		/// </summary>
		internal void Mesh(MHMesh theMesh, BackgroundWorker bgw = null)
		{
			listElements.Clear();

			//Establish the the list of sides and the directed tree.
			//All open sides will be treated sequentially.
			List<MHFrontSide> listSides = new List<MHFrontSide>();
			// Front sides are kept both in a sorted list, which decides processing order, and in a
			// spatial tree, which serves the crossing and match queries. Every add and delete must
			// touch both.
			ADTree4D<MHFrontSide> treeSides = new ADTree4D<MHFrontSide>(BoundRect);

			List<MHFrontSide> listSides2 = new List<MHFrontSide>();
			foreach (MHMBoundary bo in listBoundaries)
			{
				// The block's side of each boundary selects the side orientation, so the front
				// advances into this block.
				bool right = bo.RightBlock == this;
				foreach (MHMBoundSeg mb in bo.ListSegs)
				{
					MHFrontSide fs = new MHFrontSide(mb, right, theMesh.SizeManager);
					listSides.Add(fs);
					treeSides.Add(fs, fs);
				}
			}

			foreach (MHMHoleBoundary hb in theMesh.ListHoles)
			{
				// Hole segments inside this block join the front with a fixed orientation.
				if (Inside(hb.GeoHole))
				{
					foreach (MHMBoundSeg mb in hb.ListSegs)
					{
						MHFrontSide fs = new MHFrontSide(mb, false, theMesh.SizeManager);
						listSides.Add(fs);
						treeSides.Add(fs, fs);
					}
				}
			}

			// The front is sorted again after every step, so the first side is always the one
			// chosen by MHFrontSide's ordering.
			listSides.Sort();

			//Go through all "open front-sides".
			while (listSides.Count > 0)
			{
				MHFrontSide fs = listSides[0];

				/** Look around for points in front of the side.
				* We look for the "best triangle" in the sense that it doesn't cross
				* any other front-side. Then we add this triangle and the new front-sides.
				*/

				GPoint middle = fs.Middle;
				GPoint _L_ = fs._L_;
				// Existing points are searched within a square of half-width three times the side
				// length around the side's midpoint.
				double r = fs.Length * 3;
				GRect searchRect = new GRect(middle.X - r, middle.Y - r, middle.X + r, middle.Y + r);

				List<MHMPoint> listPoints = new List<MHMPoint>();
				theMesh.treePoints.Find(listPoints, searchRect);

				double currlength = fs.Length;
				double smartLength = fs.OptSize;
				// The target height follows the size manager. It is clamped to between half and
				// double the current length when the side is much shorter or longer. For example,
				// length 1 with optimum 4 gives 2, and length 10 with optimum 4 gives 5.
				if (currlength / fs.OptSize < 0.5) smartLength = 2 * currlength;
				if (currlength / fs.OptSize > 2) smartLength = 0.5 * currlength;

				// Reference point about 0.7 of the target height in front of the side's middle.
				// Existing points count as candidates only if they are no farther from it than the
				// side's first end point is.
				GPoint minTestPoint = middle + _L_ * (3.5 * smartLength / 5.0);
				
				double max = (minTestPoint - fs.P1).Abs;
				//All points in front of the side, close enough to the test point.
				List<PLE> listPLE = new List<PLE>();
				foreach (MHMPoint p in listPoints)
				{
					// Points on the side itself, or behind or on its line, cannot form a forward
					// triangle.
					if (p == fs.MP1 || p == fs.MP2 || _L_.Dot(p - middle) <= 0) continue;
					double dist = (p - minTestPoint).Abs;
					if (dist > max) continue;
					listPLE.Add(new PLE((p - middle).Abs, p));
				}
				listPoints = null;

				// Existing points are tried nearest first. Three new points are appended after
				// them at 1.0, 0.8 and 0.6 of the target height, so they are used only when no
				// existing point fits.
				listPLE.Sort();
				for (int i = 0; i < 3; i++)
				{
					listPLE.Add(new PLE(0, new GPoint(middle + _L_ * (smartLength * (1 - i / 5.0)))));
				}

				GPoint newPoint = null;
				foreach (PLE ple in listPLE)
				{
					GTri tem = new GTri(fs, ple.Point);
					if (!CrossFront(tem, treeSides, theMesh.treePoints))
					{
						newPoint = ple.Point;
						break;
					}
				}
				listPLE = null;

				// A side that cannot be bridged is parked and retried no further. It leaves the
				// open list but stays in the tree. The block then fails at the end unless a later
				// triangle closes it.
				if (newPoint == null)
				{
					listSides2.Add(fs);
					listSides.Remove(fs);
					continue;
				}
				MHMPoint newMP = theMesh.CreatePoint(new MHMPoint(newPoint, true));
				MHMElement ne = new MHMElement(fs.MP1, fs.MP2, newMP, this);
				listElements.Add(ne);
				if (fs.BoundSeg != null) ne.ConnectToBoundSeg(fs.BoundSeg);
				if (bgw != null)
				{
					bgw.ReportProgress(0, ne);
				}

				//Find two new sides in their original position, delete replacement sides if found.
				MHFrontSide fs1 = new MHFrontSide(fs.MP1, newMP, theMesh.SizeManager);
				MHFrontSide fs2 = new MHFrontSide(newMP, fs.MP2, theMesh.SizeManager);

				// If the new side already exists on the front, the two coincide and close each
				// other. The old side is removed everywhere, a parked one included, and its
				// boundary segment is connected. Otherwise the new side becomes part of the front.
				MHFrontSide temp = FindSide(fs1, treeSides);
				if (temp != null)
				{
					if (temp.BoundSeg != null) ne.ConnectToBoundSeg(temp.BoundSeg);
					treeSides.Del(temp, temp);
					listSides.Remove(temp);
					listSides2.Remove(temp);
				}
				else
				{
					treeSides.Add(fs1, fs1);
					listSides.Add(fs1);
				}

				temp = FindSide(fs2, treeSides);
				if (temp != null)
				{
					if (temp.BoundSeg != null) ne.ConnectToBoundSeg(temp.BoundSeg);
					treeSides.Del(temp, temp);
					listSides.Remove(temp);
					listSides2.Remove(temp);
				}
				else
				{
					treeSides.Add(fs2, fs2);
					listSides.Add(fs2);
				}

				//Remove the front side.
				treeSides.Del(fs, fs);
				listSides.Remove(fs);

				//sort listsides
				listSides.Sort();
			}

			//Check if there are still sides that couldn't be bridged by a front-triangle
			if (listSides2.Count > 0)
			{
				throw new RecoverableException(Xlator.XI("62c5af75-ea2e-4052-9479-53c81a86aa1f", "Kan inte genererea nät"));
			}
		}

		private class PLE : IComparable<PLE>
		{
			public double Dist { get; private set; }
			public GPoint Point { get; private set; }
			public PLE(double dist, GPoint p)
			{
				Dist = dist;
				Point = p;
			}

			public int CompareTo(PLE other)
			{
				// A null entry sorts before any entry.
				if (other == null) return 1;

				return Dist.CompareTo(other.Dist);
			}
		}

		/// <summary>
		/// Connect the elements to their neighbours.
		/// </summary>
		public void ConnectElements()
		{
			listElements.ForEach(x => x.ConnectToElements());
		}

		/// <summary>
		/// Inform each element in this block of the time it wakes up.
		/// </summary>
		public void CalcAndSetWakeupTime(CDCastingDescription cd)
		{
			if (cd.BlockMapping[geoBlock].IsYoungConcrete)
			{
				CDFillingYC.AbsFillingTimeCalculator ftCalc = cd.BlockMapping[geoBlock].Filling.GetFTCalc();

				// Without a filling-time calculator the elements keep their current wakeup times.
				if (ftCalc == null)
				{
					return;
				}

				// Filling time depends only on the element centre's height.
				listElements.ForEach(x => x.WakeupTime = ftCalc.GetTime(x.Center.Y)); //Time of filling of element
			}
			else
			{
				// Elements not of young concrete are present from the start.
				listElements.ForEach(x => x.WakeupTime = 0);
			}
		}

		/// <summary>
		/// Go through the elements in this block and set the ResultIndex for each young concrete element.
		/// </summary>
		/// <param name="start"></param>
		/// <returns></returns>
		public int CalcAndSetResIndexYC(int start)
		{
			// Each method numbers elements consecutively from start and returns the next free
			// index. Chaining blocks through one method gives a contiguous range per category.
			// Calls for other categories reassign the same elements' indices.
			if (IsYoungConcrete) listElements.ForEach(x => x.ResultIndex = start++);
			return start;
		}

		/// <summary>
		/// Go through the elements in this block and set the ResultIndex for each none young concrete
		/// element that block is MoistureEnabled.
		/// </summary>
		/// <param name="start"></param>
		/// <returns></returns>
		public int CalcAndSetResIndexMENonYC(int start)
		{
			if (!IsYoungConcrete && IsMoist) listElements.ForEach(x => x.ResultIndex = start++);
			return start;
		}

		/// <summary>
		/// Go through the elements in this block and set the ResultIndex for each none young concrete
		/// element that block has stress support.
		/// </summary>
		/// <param name="start"></param>
		/// <returns></returns>
		public int CalcAndSetResIndexPLSNonYC(int start)
		{
			if (!IsYoungConcrete && IsPLS) listElements.ForEach(x => x.ResultIndex = start++);
			return start;
		}


		/// <summary>
		/// Go through the elements in this block and set the ResultIndex for each none young concrete outer element.
		/// </summary>
		/// <param name="start"></param>
		/// <returns></returns>
		public int CalcAndSetResIndexNonMENonYC(int start)
		{
			if (!IsYoungConcrete && !IsMoist) listElements.ForEach(x => x.ResultIndex = start++);
			return start;
		}

		/// <summary>
		/// Go through the elements in this block and set the ResultIndex for each none young concrete outer element.
		/// </summary>
		/// <param name="start"></param>
		/// <returns></returns>
		public int CalcAndSetResIndexNonPLSNonYC(int start)
		{
			if (!IsYoungConcrete && !IsPLS) listElements.ForEach(x => x.ResultIndex = start++);
			return start;
		}
	}
}
