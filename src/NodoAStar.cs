using System.Drawing;

namespace EditorRobobo
{
    /// <summary>
    /// One step of a path found by AStar. Origen and Destino are shared by every search and must be
    /// set before each AEstrella call.
    /// </summary>
    public class NodoAStar
    {
        public static Point Origen;
        public static Point Destino;

        public Point Posicion { get; set; }

        /// <summary>
        /// The step from this node to the next one on the path; SinAsignar on the last node.
        /// </summary>
        public Direcciones Direccion { get; set; }
    }
}
