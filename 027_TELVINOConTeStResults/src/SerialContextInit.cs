using System.Reflection;

namespace TELVINO.ConTeSt.Results
{
    /// <summary>
    /// Contains initialization procedure for SC.
    /// </summary>
    public static class SerialContextInit
    {
        /// <summary>
        /// Initializes the serialization context.
        /// </summary>
        public static void Init(Serialization.SerialContext sc)
        {
            // Every type in this assembly that carries the serializer attribute is registered, so
            // a new result type needs only the attribute.
            sc.RegisterAttributedClasses(Assembly.GetExecutingAssembly());

        }
    }
}
