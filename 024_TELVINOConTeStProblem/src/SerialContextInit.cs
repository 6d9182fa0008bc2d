/*
 * Builds the shared SerialContext for the problem layer. It creates one backed by a
 * BasicXmlSerializer, registers this assembly's attributed classes, and lets each dependent module
 * add its own types. It then registers the problem migrators. The second Init overload only adds
 * this assembly's classes to a context that the caller supplies.
 */
using System.Reflection;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.Problem
{
  public static class SerialContextInit
  {
    /// <summary>
    /// Stays null until Init() runs, and each later call replaces it with a new context.
    /// </summary>
    public static SerialContext ScProblem { get; private set; }

    /// <summary>
    /// Initialize the SerialContext. 
    /// </summary>
    public static void Init()
    {
      ScProblem = new SerialContext(new BasicXmlSerializer(), 5);
      ScProblem.RegisterAttributedClasses(Assembly.GetExecutingAssembly());
      FloatGeometry2D.SerialContextInit.Init(ScProblem);
      TELVINO.ConTeSt.Misc.SerialContextInit.Init(ScProblem);
      TELVINO.ConTeSt.Materials.SerialContextInit.Init(ScProblem);
      TELVINO.ConTeSt.MtrlManager.SerialContextInit.Init(ScProblem);
      StructureGeometry.SerialContextInit.Init(ScProblem);
      CastingDescription.SerialContextInit.Init(ScProblem);
      Mesh.SerialContextInit.Init(ScProblem);
      TELVINO.ConTeSt.PlotBaseBO.SerialContextInit.Init(ScProblem);
      TELVINO.ConTeSt.Results.SerialContextInit.Init(ScProblem);
      TELVINO.ConTeSt.Report.SerialContextInit.Init(ScProblem);

      // Runs last, after every module above has registered its types into the context.
      BOMigrator.RegisterMigrators.RegisterProblem(ScProblem);
    }

    /// <summary>
    /// Unlike Init(), this neither creates the context nor initialises other modules or migrators.
    /// </summary>
    public static void Init(SerialContext sc)
    {
      sc.RegisterAttributedClasses(Assembly.GetExecutingAssembly());
    }
  }
}
