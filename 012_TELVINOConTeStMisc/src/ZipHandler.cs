using System.IO.Compression;

namespace TELVINO.ConTeSt.Misc
{
}
