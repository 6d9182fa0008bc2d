/*
 * Declares a single yes-or-no check on a young concrete.
 */
namespace TELVINO.ConTeSt.Materials {
	public interface IIsYoungConcreteOK {
		bool IsOK(MAbsYoungConcrete yc);
	}
}
