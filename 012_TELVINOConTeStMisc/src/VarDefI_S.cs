using System.IO.Compression;
using System.CodeDom.Compiler;
using System.Security.Cryptography;

using TELVINO.ConTeSt;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc.Security;

namespace TELVINO.ConTeSt.Misc
{
}
