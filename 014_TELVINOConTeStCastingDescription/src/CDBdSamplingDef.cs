/*
 * Defines where sample points are placed along a block boundary and how much each one weighs. A
 * definition holds a depth and a list of weighted relative positions. GeneratePointWeightList
 * turns these into coordinates for a given CDBlockBound: it interpolates along the boundary
 * segment, steps inward by the depth, and keeps only points inside that bound's block. The copy
 * constructor, Equals and GetDeepCopyData let callers duplicate and compare definitions, and
 * GetRepDescr writes the settings as report rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.CastingDescription
{
	[CanonicalTargetAttribute("DBB4C4D2-DE6D-480B-9DAF-0DFD9349F38D", Scope.Deep)]
	public class CDBdSamplingDef
	{

		public enum InitType { HardeningClass =0, Glattning = 1 }
		List<CDWeightedPosition> thePoints;
		double theDepth;
		public List<CDWeightedPosition> Points { get => thePoints; set => thePoints = value; }
		public double Depth { get => theDepth; set => theDepth = value; }

		protected CDBdSamplingDef(CanonicalTargetAttribute ct) { }

		public CDBdSamplingDef(InitType it = InitType.HardeningClass)
		{
			// These defaults are set before the switch, so a value matching neither case gives
			// depth 0.01 and no points.
			theDepth = 0.01;
			thePoints = new List<CDWeightedPosition>();
			switch (it)
			{
				case InitType.HardeningClass:
					this.theDepth = 0.01;
					// Five equally weighted points spaced 0.2 apart, from 0.1 to 0.9 of the
					// boundary length.
					thePoints.Add(new CDWeightedPosition(0.1, 1.0));
					thePoints.Add(new CDWeightedPosition(0.3, 1.0));
					thePoints.Add(new CDWeightedPosition(0.5, 1.0));
					thePoints.Add(new CDWeightedPosition(0.7, 1.0));
					thePoints.Add(new CDWeightedPosition(0.9, 1.0));
					return;
				case InitType.Glattning:
					this.theDepth = 0.005;
					// Glattning uses a shallower depth and five points spaced 0.15 apart, from 0.2
					// to 0.8.
					thePoints.Add(new CDWeightedPosition(0.2, 1.0));
					thePoints.Add(new CDWeightedPosition(0.35, 1.0));
					thePoints.Add(new CDWeightedPosition(0.5, 1.0));
					thePoints.Add(new CDWeightedPosition(0.65, 1.0));
					thePoints.Add(new CDWeightedPosition(0.8, 1.0));
					return;
			}
		}
		public CDBdSamplingDef(CDBdSamplingDef sd)
		{
			// A new list with the same elements, so adding or removing points on either definition
			// leaves the other's list unchanged.
			thePoints = new List<CDWeightedPosition>(sd.thePoints);
			this.theDepth = sd.theDepth;
		}
		public Dictionary<GPoint,double> GeneratePointWeightList(CDBlockBound bb)
		{
			Dictionary<GPoint, double> ret = new Dictionary<GPoint, double>();
			SGBoundary b = bb.TheBoundary.Boundary;
			foreach(CDWeightedPosition wp in this.Points)
			{
				// Linear interpolation between the segment ends: Position 0.3 on a segment from
				// (0,0) to (2,0) gives (0.6,0).
				GPoint p = b.P1 + (b.P2 - b.P1) * wp.Position;
				// The shared SGBoundary has a left and a right side. The offset uses the side
				// vector for the side this block bound sits on, scaled by Depth.
				if (b.LeftBlockBound == bb.TheBoundary)
					p = p + b._L_ * this.Depth;
				else
					p = p + b._R_ * this.Depth;
				// Points outside the block are dropped, so the result can hold fewer entries than
				// Points. Equal coordinates collapse to one key holding the later weight.
				if(bb.TheBoundary.Block.Inside(p))
				{
					ret[p] = wp.Weight;
				}
			}
			return ret;
		}
		public override bool Equals(object obj)
		{
			if(obj is CDBdSamplingDef)
			{
				CDBdSamplingDef sd = (CDBdSamplingDef)obj;
				if (this.theDepth != sd.theDepth)
					return false;
				if (this.thePoints.Count != sd.thePoints.Count)
					return false;
				for (int i = 0; i < this.thePoints.Count; i++)
				{
					if (!this.thePoints[i].Equals(sd.thePoints[i]))
						return false;
				}
				return true;

			}
			return false;
		}
		/// <summary>
		/// Built only from depth and point count, which Equals both compares, so equal definitions
		/// get equal hashes.
		/// </summary>
		public override int GetHashCode()
		{
			return this.theDepth.GetHashCode()^this.thePoints.Count.GetHashCode();
		}
		public List<CDWeightedPosition> GetDeepCopyData()
		{
			List<CDWeightedPosition> ret = new List<CDWeightedPosition>();
			foreach(CDWeightedPosition wp in thePoints)
			{
				ret.Add(new CDWeightedPosition(wp));
			}
			// The copies are sorted by CDWeightedPosition's default ordering, while thePoints
			// keeps its own order.
			ret.Sort();
			return ret;
		}
		public void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
		{
			listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.XI("b1d12a15-d499-406d-9d1a-f990061fcf8f","Kontrollpunkter"), curtab)); 
			listrows.Add(MIReportTextRow.GetTextParagraph(
			    string.Format(Xlator.XI("3f7d86f7-0810-47aa-97f5-9621c6973ca4","Djup: {0}"), 
			                  VariableHandler.SamplePointDepth.FormatWithUnit(this.Depth)), 
			    curtab + 1));
			foreach(CDWeightedPosition cwp in this.Points)
			{
			    listrows.Add(MIReportTextRow.GetTextParagraph(
			        string.Format(Xlator.XI("ea5852d9-9e09-453b-af9b-a98a81f08d83","Relativ längdkoordinat: {0} ; Vikt : {1}"), 
			                      VariableHandler.SamplePointRelPos.FormatWithUnit(cwp.Position), 
			                      VariableHandler.SamplePointWeight.FormatWithUnit(cwp.Weight)), 
			        curtab + 1));
			}
		}
	}
}
