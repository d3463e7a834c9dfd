using System;
using System.Collections.Generic;
using System.Drawing;

namespace EditorRobobo
{
    /// <summary>
    /// A* over a Mapa from NodoAStar.Origen to NodoAStar.Destino: steps of one cell right, left, up
    /// or down, each costing 1, never onto a Pared; the Manhattan distance is the estimate.
    /// </summary>
    public class AStar
    {
        // Indexed by (int)Direcciones - 1: Derecha, Izquierda, Arriba, Abajo.
        private static readonly int[] dx = { 1, -1, 0, 0 };
        private static readonly int[] dy = { 0, 0, -1, 1 };

        private Mapa mapa;

        public AStar(Mapa mapa)
        {
            this.mapa = mapa;
        }

        /// <summary>
        /// The shortest path from Origen to Destino, both included, or an empty list when Destino
        /// can't be reached.
        /// </summary>
        public List<NodoAStar> AEstrella()
        {
            Point origen = NodoAStar.Origen;
            Point destino = NodoAStar.Destino;
            int tamx = mapa.Size.X;
            int tamy = mapa.Size.Y;
            int[,] coste = new int[tamx, tamy];
            bool[,] visto = new bool[tamx, tamy];
            bool[,] cerrado = new bool[tamx, tamy];
            // The step that reached each cell from its parent.
            Direcciones[,] paso = new Direcciones[tamx, tamy];

            List<Point> abiertos = new List<Point> { origen };
            visto[origen.X, origen.Y] = true;
            while (abiertos.Count > 0)
            {
                Point actual = abiertos[0];
                foreach (Point p in abiertos)
                {
                    if (coste[p.X, p.Y] + Estimacion(p, destino) < coste[actual.X, actual.Y] + Estimacion(actual, destino))
                        actual = p;
                }
                if (actual == destino)
                    return Camino(origen, destino, paso);
                abiertos.Remove(actual);
                cerrado[actual.X, actual.Y] = true;

                for (int k = 0; k < 4; k++)
                {
                    Point v = new Point(actual.X + dx[k], actual.Y + dy[k]);
                    if (v.X < 0 || v.Y < 0 || v.X >= tamx || v.Y >= tamy || cerrado[v.X, v.Y]
                        || mapa.getCasilla(v.X, v.Y).Tipo == TipoCasilla.Pared)
                        continue;
                    int g = coste[actual.X, actual.Y] + 1;
                    if (!visto[v.X, v.Y] || g < coste[v.X, v.Y])
                    {
                        if (!visto[v.X, v.Y])
                            abiertos.Add(v);
                        visto[v.X, v.Y] = true;
                        coste[v.X, v.Y] = g;
                        paso[v.X, v.Y] = (Direcciones)(k + 1);
                    }
                }
            }
            return new List<NodoAStar>();
        }

        private static int Estimacion(Point a, Point b)
        {
            return Math.Abs(a.X - b.X) + Math.Abs(a.Y - b.Y);
        }

        /// <summary>
        /// Walks the steps back from Destino; each node gets the step that leads out of it.
        /// </summary>
        private static List<NodoAStar> Camino(Point origen, Point destino, Direcciones[,] paso)
        {
            List<NodoAStar> camino = new List<NodoAStar>();
            Direcciones siguiente = Direcciones.SinAsignar;
            Point p = destino;
            while (true)
            {
                camino.Insert(0, new NodoAStar { Posicion = p, Direccion = siguiente });
                if (p == origen)
                    return camino;
                siguiente = paso[p.X, p.Y];
                int k = (int)siguiente - 1;
                p = new Point(p.X - dx[k], p.Y - dy[k]);
            }
        }
    }
}
