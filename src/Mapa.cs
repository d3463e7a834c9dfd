/*
 * A width×height grid of Casilla cells indexed [x, y]. Cells stay null until setCasilla fills
 * them. The copy constructor builds a new Casilla for every cell, so the copy can change its own
 * cells' directions.
 */
using System.Drawing;

namespace EditorRobobo
{
    public class Mapa
    {
        /// <summary>
        /// Indexed [column, row]. ResetearDirecciones and the copy constructor expect every cell to
        /// be set.
        /// </summary>
        private Casilla[,] mapa;
        private int tamx;
        private int tamy;

        public Mapa(int tamx, int tamy)
        {
            this.tamx = tamx;
            this.tamy = tamy;
            mapa = new Casilla[tamx, tamy];
        }

        public Mapa(Mapa copia)
        {
            this.tamy = copia.tamy;
            this.tamx = copia.tamx;
            mapa = new Casilla[tamx, tamy];
            for (int i = 0; i < tamy; i++)
            {
                for (int j = 0; j < tamx; j++)
                {
                    mapa[j, i] = new Casilla(copia.mapa[j,i]);
                }
            }
        }

        /// <summary>
        /// X is the width and Y the height, for example (40, 22) for a loaded file.
        /// </summary>
        public Point Size
        {
            get
            {
                return new Point(this.tamx, this.tamy);
            }
        }

        public Casilla getCasilla(int x, int y)
        {
            return mapa[x, y];
        }

        public void setCasilla(int x, int y, Casilla c)
        {
            mapa[x, y] = c;
        }

        /// <summary>
        /// Sets every cell back to SinAsignar so that direction scans treat each cell as open
        /// again.
        /// </summary>
        public void ResetearDirecciones()
        {
            for (int i = 0; i < tamy; i++)
            {
                for (int j = 0; j < tamx; j++)
                    mapa[j, i].Direccion = Direcciones.SinAsignar;
            }
        }
    }

    public enum Direcciones
    {
        SinAsignar, Derecha, Izquierda, Arriba, Abajo
    }

    public enum TipoCasilla
    {
        Vacia, Pared, Ladron, Poli, Joya
    }

    public enum TipoMatriz
    {
        Mapa, Direcciones
    }
}
