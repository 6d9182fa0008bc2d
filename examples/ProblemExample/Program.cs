using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.MtrlManager;
using TELVINO.ConTeSt.Problem;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.StructureGeometry;

namespace TELVINO.ConTeSt.ProblemExample
{
    /// <summary>
    /// Creates a problem from the template named on the command line (default Wall01), meshes it,
    /// computes heat and, for a stress template, stress, and prints each block's maximum temperature.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            // Like every start: ends the program unless it is signed with the maker's certificate.
            TELVINOReleaseCheck.Control();
            // The material databases: the shipped folder (Database beside the exe, with the moisture
            // mixes and climate towns) and the user's own folder. The shipped one is named here, since
            // OrgFilesPath joins it with "\", which Linux does not take.
            MiscNoSer.ExecEnvData.InitRelease(AppContext.BaseDirectory.TrimEnd('\\', '/'), @"\TELVINO\ConTeSt", @"\ConTeSt Material");
            MiscNoSer.ExecEnvData eed = MiscNoSer.ExecEnvData.Instance;
            // the database files (with the stress concretes) are read through the materials context
            Materials.SerialContextInit.Init();
            MtrlCenter.InitDir(System.IO.Path.Combine(AppContext.BaseDirectory, "Database"), eed.PrivSetPath, new Dictionary<string, bool>());

            string name = args.Length > 0 ? args[0] : "Wall01";
            TemplateDef def = ProblemFactory.Templates.Find(t => t.Type.ToString() == name);
            if (def == null)
            {
                Console.Error.WriteLine("Unknown template " + name + ". Templates: " +
                    string.Join(" ", ProblemFactory.Templates.Select(t => t.Type).Distinct()));
                return 1;
            }

            TELVINOProblem2D p = ProblemFactory.GetNewProblem(def);
            // Checks, meshes and computes heat (with moisture for a moisture template).
            if (!p.ComputeWithoutFeedback())
            {
                p.Errors.ForEach(Console.Error.WriteLine);
                Console.Error.WriteLine(p.Mesh.IsValid ? "Heat computation failed." : "Meshing failed.");
                return 2;
            }
            if (def.SupportStressPLS)
                p.GetPLSComp().RunComp();

            Console.WriteLine("{0}: {1} days, {2}", def.Type, p.Time.TimeLength, p.Results.IsPLSValid ? "heat and stress" : "heat");
            foreach (SGBlock b in p.Geo.Blocks)
            {
                var curve = p.Results.Temperature.GetCurve(new RSBlockCurveDef(b, RSMinMaxAveEnum.Max)).Curve;
                Console.WriteLine("  {0,-30} max temperature {1,7:F2}", b.Name, curve.Data.Max(pt => pt.Y));
            }
            return 0;
        }
    }
}
