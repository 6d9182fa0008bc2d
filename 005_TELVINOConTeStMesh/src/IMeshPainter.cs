using TELVINO.ConTeSt.FloatGeometry2D ;
using TELVINO.ConTeSt.Misc ;

namespace TELVINO.ConTeSt.Mesh
    {
    // En wrapper ska finnas så att mesh-bibliotecket är
    // helt frikopplat från painter
    public interface IMeshPainter
        {
        /// <summary>
        /// Receives each triangle to draw, one call per triangle.
        /// </summary>
        void Add(GAbsTri tri) ;
        }
    }
