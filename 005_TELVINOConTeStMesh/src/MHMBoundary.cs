using System.Collections.Generic;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.Serialization;


namespace TELVINO.ConTeSt.Mesh
{
	/// <summary>
	/// This class representes a boundary consisting of line-segments that, for mesh-purposes only, are fixed.
	/// And for which elements are given a right and left side.
	/// </summary>
	[CanonicalTarget("B2A4218D-4FA4-4068-A094-6E11E2F8415D", Scope.GlobalAssemblyCache)]
	public class MHMBoundary : MHMAbsBoundary
	{
		#region Attributes

		/// <summary>
		/// The geoboundary represented by this boundary.
		/// </summary>
		private SGBoundary geoBoundary;
		/// <summary>
		/// The geoboundary represented by this boundary.
		/// </summary>
		public SGBoundary GeoBoundary
		{
			get { return geoBoundary; }
		}

		/// <summary>
		/// The mesh-block on the left side of this boundary.
		/// </summary>
		protected MHMBlock leftBlock;
		/// <summary>
		/// The mesh-block on the left side of this boundary.
		/// </summary>
		public MHMBlock LeftBlock
		{
			get { return leftBlock; }
		}

		/// <summary>
		/// The mesh-block on the right side of this boundary.
		/// </summary>
		protected MHMBlock rightBlock;
		/// <summary>
		/// The mesh-block on the right side of this boundary.
		/// </summary>
		public MHMBlock RightBlock
		{
			get { return rightBlock; }
		}

		MHMPoint MP1;
		MHMPoint MP2;
		#endregion

		/// <summary>
		/// Empty constructor needed for deserialization.
		/// </summary>
		/// <param name="ct"></param>
		protected MHMBoundary(CanonicalTargetAttribute ct)
			: base(ct)
		{
		}

		/// <summary>
		/// Creates an empty mesh-boundary. Segments will be added by method Mesh.
		/// </summary>
		/// <param name="b"></param>
		public MHMBoundary(SGBoundary b)
		{
			geoBoundary = b;
			MP1 = (MHMPoint)geoBoundary.Point1.Tag;
			MP2 = (MHMPoint)geoBoundary.Point2.Tag;
		}

		#region Mesh supporting methods.
		/// <summary>
		/// This method finds the right and left blocks of this mesh-boundary from the structure.
		/// It is performed after all mesh-block have been created.
		/// </summary>
		public void FindBlocks()
		{
			// Valid only after every structure block's Tag holds its mesh block. A side with no
			// block stays null.
			if (geoBoundary.LeftBlockBound != null) leftBlock = (MHMBlock)geoBoundary.LeftBlockBound.Block.Tag;
			if (geoBoundary.RightBlockBound != null) rightBlock = (MHMBlock)geoBoundary.RightBlockBound.Block.Tag;
		}

		/// <summary>
		/// This method inserts the points that will be used to mesh different sub-blocks.
		/// Each segment will be of length proposed by the size-manager in geoBoundary
		/// </summary>
		/// <param name="theMesh"></param>
		public void Mesh(MHMesh theMesh)
		{
			listSegs.Clear();

			//Establish tha geoBoundary as a line
			GLine line = new GLine(MP1, MP2);

			//Use the sizeManager to create a running sum of the sizes.
			List<double> running = new List<double>();
			// The boundary length is measured along the line from MP1.
			double length = line.X2To1(MP2);

			double curr = 0;
			double restlength;
			// Sizes are accumulated until the running sum reaches the length. The loop always runs
			// at least once, so a zero-length boundary still yields one segment. A size manager
			// returning zero or less never ends the loop.
			do
			{
				GPoint p = line.X1To2(curr); //point at the start of the interval.
				double sizeProp = theMesh.SizeManager.GetSize(p); //size_proposed
				curr += sizeProp;

				running.Add(curr);
			} while (curr < length);
			// All positions are scaled so the last sum falls exactly on MP2. For example, length
			// 10 with sizes 4, 4, 4 gives sums 4, 8, 12 and scale 10/12. Dropping the last sum
			// leaves interior points at 3.33 and 6.67.
			restlength = length / curr;

			running.RemoveAt(running.Count - 1);
			MHMPoint oldp = MP1;
			foreach (double i in running)
			{
				MHMPoint np = new MHMPoint(line.X1To2(i * restlength), false);
				// CreatePoint may return an existing mesh point in place of the new one, so the
				// returned instance is used.
				np = theMesh.CreatePoint(np);
				MHMBoundSeg mbs = new MHMBoundSeg(oldp, np, this);
				listSegs.Add(mbs);
				oldp = np;
			}
			// The final segment ends exactly at the boundary's own end point, so neighbouring
			// boundaries share their corners.
			MHMBoundSeg last = new MHMBoundSeg(oldp, MP2, this);
			listSegs.Add(last);
		}

		#endregion
	}
}
