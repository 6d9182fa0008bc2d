/*
 * Declares how a report generator takes diagram views. Each diagram kind has two overloads: one
 * takes a result diagram with its view definition, the other takes the report node wrapping that
 * diagram. The structure description overload also needs geometry, casting description and a flag.
 * Other members come from IBaseReportGenerator.
 */
using System;
using TELVINO.ConTeSt.Results;
using TELVINO.ConTeSt.PlotBaseBO;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.CastingDescription;

namespace TELVINO.ConTeSt.Report
{
  /// <summary>
  /// Interface for generating a Report
  /// </summary>
  public interface IReportGenerator : IBaseReportGenerator
  {
    void AddDiagView(RSMeshDiag diag, PBDiagViewDef view);
    void AddDiagView(RPNMeshView rpn);
    void AddDiagView(RSAnimColorMapDiag diag, PBDiagViewDef view);
    void AddDiagView(RPNAnimColorMapView rpn);
    void AddDiagView(RSOneDTimeColorMapDiag diag, PBDiagViewDef view);
    void AddDiagView(RPNOneDTimeColorMapView rpn);
    void AddDiagView(RSTriBoolColorMapDiag diag, PBDiagViewDef view);
    void AddDiagView(RPNTriBoolMapView rpn);
    void AddDiagView(RSCurveDiag diag, PBDiagViewDef view);
    void AddDiagView(RPNCurveChartView rpn);
    /// <summary>
    /// The only overload that takes extra model data alongside the node.
    /// </summary>
    void AddDiagView(RPNStructureDescription rpn, SGGeometry geo, CDCastingDescription cd, Boolean isfree);

  }
}
