/****************************************************************
 * Created 2023-12-14 20:29:08Z
 ***************************************************************/
using System;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.StructureGeometry
{
	/// <summary>
	/// Keeps track of @SimTime, which is the time intervall within which the
	/// structure is modelled.
	/// </summary>
	//NOSTYLEENFORCE
	[CanonicalTarget("173D2282-7B67-40F6-A336-81623BE82473", Scope.Dev)]
	public class SGTime : IPostRealize
	{
		/// <summary>
		/// The simulation time as a relative time
		/// </summary>
		public RelTime SimTime { get; set; }
		/// <summary>
		/// The L in SimTime.  H is assumed to be 0.
		/// </summary>
		public double TimeLength { get { return SimTime.TotalDays; } set { SimTime.SetRelative(0, 0, value, 0); } }
		/// <summary>
		/// Written directly only by the default constructor; the property setter also updates the
		/// global offset.
		/// </summary>
		private DateTime startTime;

		/// <summary>
		/// The start time for the SimTime
		/// </summary>
		public DateTime StartTime { get { return startTime; } set { startTime = value; RRTimeGO.GlobalOffset = value; } }
		/// <summary>
		/// Serialization support
		/// </summary>
		/// <param name="cta"></param>
		protected SGTime(CanonicalTargetAttribute cta) { }
		/// <summary>
		/// Call back for serialization.  _Must_ be public but shouldn't
		/// be called from anywhere but the deserializer.
		/// </summary>
		public void PostRealizeAction()
		{
			// Restores the global offset after deserialization, because the StartTime value is
			// restored without re-running its setter's side effect.
			RRTimeGO.GlobalOffset = StartTime;
		}
		/// <summary>
		/// Set SimTime from A=0, L=7, H=0.  StartTime is Today + 7H.
		/// </summary>
		public SGTime()
		{
			// Seven days long, starting at zero offset.
			SimTime = new RelTime(0, 0, 7, 0);
			// The field is set directly here, so the global offset is set separately on the next
			// line.
			startTime = DateTime.Today + TimeSpan.FromHours(7);
			RRTimeGO.GlobalOffset = StartTime;
		}
	}
}
