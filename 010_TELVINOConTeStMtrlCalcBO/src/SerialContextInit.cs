/*
 * Builds this library's serialization context, which is created with BasicXmlSerializer. Init()
 * registers the attributed classes of this assembly and of the MiscNum and Misc libraries into it.
 * csMtrlCalc is null until Init() runs.
 */
using System.Reflection;
using TELVINO.ConTeSt.Serialization;
using Misc = TELVINO.ConTeSt.Misc;
using MiscNoSer = TELVINO.ConTeSt.MiscNoSer;
using MiscNum = TELVINO.ConTeSt.MiscNum;
using Problem = TELVINO.ConTeSt.Problem;
using Materials = TELVINO.ConTeSt.Materials;
using Results = TELVINO.ConTeSt.Results;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
    public static class SerialContextInit
    {
        public static SerialContext csMtrlCalc;

        public static void Init()    // from program start
        {
            csMtrlCalc = new SerialContext(new BasicXmlSerializer(), 5);
            csMtrlCalc.RegisterAttributedClasses(Assembly.GetExecutingAssembly());
            MiscNum.SerialContextInit.Init(csMtrlCalc);
            Misc.SerialContextInit.Init(csMtrlCalc);
            Init(csMtrlCalc);
        }
        
        /// <summary>
        /// Lets a host program that owns its own SerialContext add this assembly's attributed
        /// classes to it.
        /// </summary>
        public static void Init(SerialContext sc)  // from other programs using this DLL
        {
            sc.RegisterAttributedClasses(Assembly.GetExecutingAssembly());
        }
    }
}
