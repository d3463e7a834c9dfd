/*
 * Draws a grid map inside a user control. Each cell is filled with a colour chosen from its type,
 * and a black triangle is laid over any cell that has a direction. Setting Map stores the
 * reference and invalidates the control, and a resize also forces a repaint. OnPaint works out the
 * cell size again from the current client size on every paint, so the grid always fills the
 * control.
 */
using System.Drawing;
using System.Windows.Forms;

namespace EditorRobobo
{
    /// <summary>
    /// Shows a Mapa scaled to the control: one colour per TipoCasilla and an arrow on each cell that
    /// has a direction. Shows nothing while Map is null.
    /// </summary>
    public class GUIMapa : UserControl
    {
        private Mapa map;

        public GUIMapa()
        {
            // Double buffering builds the whole grid off screen before it is shown. ResizeRedraw
            // repaints on every resize, so the cell size worked out in OnPaint keeps up with the
            // control.
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public Mapa Map
        {
            get { return map; }
            set
            {
                map = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (map == null)
                return;

            // Float division lets the cells cover the client area exactly even when the sizes
            // don't divide evenly. For example, a 400x220 client with a 40x22 map gives 10x10 px
            // cells.
            float ancho = ClientSize.Width / (float)map.Size.X;
            float alto = ClientSize.Height / (float)map.Size.Y;
            for (int i = 0; i < map.Size.Y; i++)
            {
                for (int j = 0; j < map.Size.X; j++)
                {
                    // getCasilla takes the column first (j) and then the row (i).
                    Casilla c = map.getCasilla(j, i);
                    RectangleF r = new RectangleF(j * ancho, i * alto, ancho, alto);
                    // A new brush is made and disposed for every cell.
                    using (Brush b = new SolidBrush(ColorDe(c.Tipo)))
                        e.Graphics.FillRectangle(b, r);
                    if (c.Direccion != Direcciones.SinAsignar)
                        e.Graphics.FillPolygon(Brushes.Black, Flecha(r, c.Direccion));
                }
            }
        }

        private static Color ColorDe(TipoCasilla tipo)
        {
            switch (tipo)
            {
                case TipoCasilla.Pared: return Color.DimGray;
                case TipoCasilla.Ladron: return Color.RoyalBlue;
                case TipoCasilla.Poli: return Color.Red;
                case TipoCasilla.Joya: return Color.Gold;
                default: return Color.White;
            }
        }

        /// <summary>
        /// A triangle inside the cell whose tip points the cell's way.
        /// </summary>
        private static PointF[] Flecha(RectangleF r, Direcciones d)
        {
            // (ux, uy) is the unit step for the direction. For Derecha in a 30x30 cell at the
            // origin, the tip is at (25,15) and the base corners are at (5,25) and (5,5).
            float ux = d == Direcciones.Derecha ? 1 : d == Direcciones.Izquierda ? -1 : 0;
            float uy = d == Direcciones.Abajo ? 1 : d == Direcciones.Arriba ? -1 : 0;
            float cx = r.X + r.Width / 2, cy = r.Y + r.Height / 2;
            float rx = r.Width / 3, ry = r.Height / 3;
            return new[]
            {
                new PointF(cx + ux * rx, cy + uy * ry),
                new PointF(cx - ux * rx - uy * rx, cy - uy * ry + ux * ry),
                new PointF(cx - ux * rx + uy * rx, cy - uy * ry - ux * ry),
            };
        }
    }
}
