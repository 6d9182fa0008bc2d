using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Serialization;
using System.Reflection;

namespace TELVINO.ConTeSt.MtrlManager;

/// <summary>
/// Utility class to initialize
/// the <see cref="SerialContext"/>
/// with the context classes defined
/// in this assembly.
/// </summary>
public static class SerialContextInit
{
    /// <summary>
    /// Method to initialise the
    /// <see cref="SerialContext"/>
    /// with the context classes defined
    /// in this assembly.
    /// </summary>
    /// <param name="sc">The
    /// <see cref="SerialContext"/>
    /// to be initialised.</param>
    public static void Init(SerialContext sc)
    {
        // GetExecutingAssembly returns the assembly holding this code, so only classes attributed
        // in this library are registered, even when Init is called from another assembly.
        sc.RegisterAttributedClasses(Assembly.GetExecutingAssembly());
    }
}
