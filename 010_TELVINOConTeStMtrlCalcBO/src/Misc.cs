/*
 * Read-only shapes for sampled functions: each one has a point count and indexed access to points,
 * and each point has one X with one, two or three Y values. Callers can read curve data through
 * these interfaces without knowing the container that holds it.
 */
namespace TELVINO.ConTeSt.MtrlCalcBO
{
	#region function interfaces
	public interface IFuncDoubleOfDouble
	{		
		int Count { get; }
		IPointDoubleofDouble this[int i] { get; }
	}

	public interface IFunc2DoubleOfDouble
	{		
		int Count { get; }
		IPoint2DoubleofDouble this[int i] { get; }
	}

	public interface IFunc3DoubleOfDouble
	{		
		int Count { get; }
		IPoint3DoubleofDouble this[int i] { get; }
	}

	public interface IPointDoubleofDouble
	{
		double X { get; }
		double Y { get; }
	}

	public interface IPoint2DoubleofDouble
	{
		double X { get; }
		double Y1 { get; }
		double Y2 { get; }
	}

	public interface IPoint3DoubleofDouble
	{
		double X { get; }
		double Y1 { get; }
		double Y2 { get; }
		double Y3 { get; }
	}

	#endregion
}
