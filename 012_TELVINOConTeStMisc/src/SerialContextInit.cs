using TELVINO.ConTeSt.Serialization;
using System.Reflection;

namespace TELVINO.ConTeSt.Misc
{
    /// <summary>
    /// Registers every attributed type of this assembly, so new CanonicalTarget classes in Misc are
    /// picked up without extra code.
    /// </summary>
    public static class SerialContextInit
    {
        //+================================================
        //| This class is used to inject a number of 
        //| attributed classes exported from Misc into 
        //| any SerialContext.
        //+================================================

        public static void Init(SerialContext sc)
        {
            // Get attributed classes from this assembly

            sc.RegisterAttributedClasses(Assembly.GetExecutingAssembly());

        }


    }
}
