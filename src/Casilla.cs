using System.Drawing;

namespace EditorRobobo
{
    /// <summary>
    /// One cell of a level: where it is, what it holds and, once a search has passed, which way to go.
    /// </summary>
    public class Casilla
    {
        private char caracter;

        public Casilla(Point posicion, char c)
        {
            Posicion = posicion;
            caracter = c;
            switch (c)
            {
                case 'S': Tipo = TipoCasilla.Ladron; break;
                case 'P': Tipo = TipoCasilla.Poli; break;
                case 'J': Tipo = TipoCasilla.Joya; break;
                case '#': Tipo = TipoCasilla.Pared; break;
                default: Tipo = TipoCasilla.Vacia; break;
            }
        }

        public Casilla(Casilla copia)
        {
            Posicion = copia.Posicion;
            caracter = copia.caracter;
            Tipo = copia.Tipo;
            Direccion = copia.Direccion;
        }

        public Point Posicion { get; private set; }

        public TipoCasilla Tipo { get; private set; }

        public Direcciones Direccion { get; set; }

        /// <summary>
        /// One character: the level's own for Mapa, the digit of the direction for Direcciones.
        /// </summary>
        public string ToString(TipoMatriz tipo)
        {
            if (tipo == TipoMatriz.Mapa)
                return caracter.ToString();
            return ((int)Direccion).ToString();
        }
    }
}
