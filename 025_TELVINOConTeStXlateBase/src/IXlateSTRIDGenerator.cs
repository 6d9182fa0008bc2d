/*
 * Contract for producing a new string ID on demand.
 */
namespace TELVINO.ConTeSt.XlateBase {
	public interface IXlateSTRIDGenerator {
		string GenerateSTRID();
	}
}
