using System.CodeDom.Compiler;

using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.Misc
{
}
