using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.Mesh
{
	/// <summary>
	/// This class represents a segment on a <see cref="MHMAbsBoundary"/>.
	/// </summary>
	[CanonicalTarget("26E6BF63-76B5-4886-ADBD-F71EA3710389", Scope.GlobalAssemblyCache)]
	public class MHMBoundSeg : GAbsLine
	{
		#region Attributes

		/// <summary>
		/// The boundary that this segment belongs to.
		/// </summary>
		private MHMAbsBoundary mBound;

		/// <summary>
		/// The boundary that this segment belongs to.
		/// </summary>
		public MHMAbsBoundary MBound
		{
			get { return mBound; }
		}

		/// <summary>
		/// One of two end-points.
		/// </summary>
		private MHMPoint MPoint1;

		/// <summary>
		/// One of two end-points.
		/// </summary>
		public MHMPoint MP1
		{
			get { return MPoint1; }
		}

		/// <summary>
		/// One of two end-points.
		/// </summary>
		private MHMPoint MPoint2;

		/// <summary>
		/// One of two end-points.
		/// </summary>
		public MHMPoint MP2
		{
			get { return MPoint2; }
		}

		/// <summary>
		/// Any finite element on the left side of this boundary-segment.
		/// </summary>
		[CanonicalExclude]
		private MHMElement leftElement;
		/// <summary>
		/// Any finite element on the left side of this boundary-segment.
		/// </summary>
		public MHMElement LeftElement
		{
			get { return leftElement; }
			set { leftElement = value; }
		}

		/// <summary>
		/// Any finite element on the right side of this boundary-segment.
		/// </summary>
		[CanonicalExclude]
		private MHMElement rightElement;
		/// <summary>
		/// Any finite element on the right side of this boundary-segment.
		/// </summary>
		public MHMElement RightElement
		{
			get { return rightElement; }
			set { rightElement = value; }
		}

		/// <summary>
		/// Implement IGAbsLine
		/// </summary>
		public override GPoint P1
		{
			get { return MPoint1; }
		}

		/// <summary>
		/// Implement IGAbsLine
		/// </summary>
		public override GPoint P2
		{
			get { return MPoint2; }
		}


		#endregion

		/// <summary>
		/// Empty constructor needed for deserialization.
		/// </summary>
		/// <param name="ct"></param>
		protected MHMBoundSeg(CanonicalTargetAttribute ct)
		{
		}

		/// <summary>
		/// Create a boundary segment. After creation it will not be attached to any elements.
		/// </summary>
		/// <param name="p1"></param>
		/// <param name="p2"></param>
		/// <param name="b"></param>
		public MHMBoundSeg(MHMPoint p1, MHMPoint p2, MHMAbsBoundary b)
		{
			MPoint1 = p1;
			MPoint2 = p2;
			mBound = b;
		}

		/// <summary>
		/// Set the element as the left or right element, depending on which side
		/// of this segment its center lies.
		/// </summary>
		public void ConnectToElement(MHMElement el)
		{
			// The sign of the projection of the centre onto the segment's left normal decides the
			// side. A centre exactly on the line is treated as right.
			if (Dir._L_.Dot(el.Center - P1) > 0) leftElement = el;
			else rightElement = el;
		}
	}
}
