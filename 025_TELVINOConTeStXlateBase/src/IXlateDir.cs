/*
 * Contract for rewriting a directory or file path string.
 */
namespace TELVINO.ConTeSt.XlateBase {
	public interface IXlateDir {
		string XlateDir(string dir);
	}
}
