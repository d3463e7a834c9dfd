/*
 * Tests Form1 from end to end through the real message loop. Its private fields are read by
 * reflection, and a WinForms timer answers each file dialog by clicking the button with the wanted
 * caption. Helper methods run a breadth-first search over the sample level and follow a Mapa's
 * arrows. This lets the tests check that each generated direction map gives shortest paths to the
 * jewel and to every police cell. Dispose gets rid of any Form1 still open after a test.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace EditorRobobo.Tests
{
    /// <summary>
    /// Drives Form1 through its own buttons and dialogs, as a user does; a timer answers each dialog.
    /// </summary>
    public class Form1Tests : IDisposable
    {
        private static readonly string nivel = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ejemplo.txt");
        /// <summary>
        /// The rows are indexed as lineas[y][x], and '#' marks a wall. Distancias expects the level
        /// to be 40 wide and 22 tall.
        /// </summary>
        private static readonly string[] lineas = File.ReadAllLines(nivel);

        public void Dispose()
        {
            foreach (Form1 f in Application.OpenForms.OfType<Form1>().ToList())
                f.Dispose();
        }

        private static T Campo<T>(Form1 f, string nombre)
        {
            // GetField returns null for an unknown name, so a misspelt field ends in a
            // NullReferenceException.
            return (T)typeof(Form1).GetField(nombre, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
        }

        /// <summary>
        /// Clicks one of Form1's buttons; the dialog it opens gets fichero as its name and is closed
        /// with the button whose text is respuesta.
        /// </summary>
        private static void Pulsar(Form1 f, string boton, string respuesta = null, string fichero = null)
        {
            if (respuesta != null)
            {
                // button1 opens the field named open; every other button uses the field named
                // save.
                FileDialog dialogo = Campo<FileDialog>(f, boton == "button1" ? "open" : "save");
                if (fichero != null)
                    dialogo.FileName = fichero;
                // The timer has to start before the click, because the modal dialog blocks
                // PerformClick until it closes. Its Tick runs inside the dialog's own message loop
                // and checks every 50 ms for a visible form that is not Form1. It disposes itself
                // before clicking, so it answers only one dialog.
                Timer t = new Timer { Interval = 50 };
                t.Tick += (s, e) =>
                {
                    Form ventana = Application.OpenForms.Cast<Form>().FirstOrDefault(x => !(x is Form1) && x.Visible);
                    if (ventana == null)
                        return;
                    t.Dispose();
                    Todos(ventana).OfType<Button>().First(b => b.Text == respuesta).PerformClick();
                };
                t.Start();
            }
            Campo<Button>(f, boton).PerformClick();
        }

        private static IEnumerable<Control> Todos(Control c)
        {
            // Flattens the control tree depth first, listing each parent before its children.
            return c.Controls.Cast<Control>().SelectMany(h => new[] { h }.Concat(Todos(h)));
        }

        private static Form1 Cargado()
        {
            Form1 f = new Form1();
            f.Show();
            Pulsar(f, "button1", "Open", nivel);
            return f;
        }

        /// <summary>
        /// Shortest step counts to destino over the level's non-wall cells; -1 where it can't be reached.
        /// </summary>
        private static int[,] Distancias(Point destino)
        {
            // -1 means a cell has not been reached yet. The breadth-first queue takes cells in
            // order of increasing distance, so the first value written to a cell is its shortest
            // distance. destino is set to 0 before the loop, so it is never queued again.
            int[,] d = new int[40, 22];
            for (int x = 0; x < 40; x++)
                for (int y = 0; y < 22; y++)
                    d[x, y] = -1;
            d[destino.X, destino.Y] = 0;
            Queue<Point> cola = new Queue<Point>(new[] { destino });
            while (cola.Count > 0)
            {
                Point p = cola.Dequeue();
                foreach (Point v in new[] { new Point(p.X + 1, p.Y), new Point(p.X - 1, p.Y), new Point(p.X, p.Y + 1), new Point(p.X, p.Y - 1) })
                {
                    if (lineas[v.Y][v.X] != '#' && d[v.X, v.Y] < 0)
                    {
                        d[v.X, v.Y] = d[p.X, p.Y] + 1;
                        cola.Enqueue(v);
                    }
                }
            }
            return d;
        }

        /// <summary>
        /// Follows the arrows from p until a cell has none; returns where it stopped and the steps taken.
        /// </summary>
        private static Tuple<Point, int> Seguir(Mapa m, Point p)
        {
            int pasos = 0;
            // The 1000-step cap stops a cycle of arrows from hanging the test. If the cap is hit,
            // the count comes back as 1000 and the comparison in the caller fails.
            for (Direcciones d; (d = m.getCasilla(p.X, p.Y).Direccion) != Direcciones.SinAsignar && pasos < 1000; pasos++)
            {
                p.X += d == Direcciones.Derecha ? 1 : d == Direcciones.Izquierda ? -1 : 0;
                p.Y += d == Direcciones.Abajo ? 1 : d == Direcciones.Arriba ? -1 : 0;
            }
            return Tuple.Create(p, pasos);
        }

        /// <summary>
        /// Every open cell that can reach destino leads there along a shortest path; the rest,
        /// destino included, have no direction.
        /// </summary>
        private static void LlevaA(Mapa m, Point destino)
        {
            int[,] d = Distancias(destino);
            for (int x = 0; x < 40; x++)
            {
                for (int y = 0; y < 22; y++)
                {
                    // A cell with d > 0 must reach destino in exactly d steps. A cell with 0
                    // (destino itself) or -1 (a wall or a cell that can't reach it) must have no
                    // direction.
                    if (d[x, y] > 0)
                        Assert.Equal(Tuple.Create(destino, d[x, y]), Seguir(m, new Point(x, y)));
                    else
                        Assert.Equal(Direcciones.SinAsignar, m.getCasilla(x, y).Direccion);
                }
            }
        }

        [Fact]
        public void ArrancaConLosTresBotonesYElMapaVacio()
        {
            string[] textos = null;
            bool[] activos = null;
            Timer t = new Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                Form1 f = Application.OpenForms.OfType<Form1>().FirstOrDefault();
                if (f == null || !f.Visible)
                    return;
                t.Dispose();
                textos = Todos(f).OfType<Button>().Select(b => b.Text).OrderBy(x => x).ToArray();
                // Sorting by text keeps each enabled flag lined up with the sorted captions.
                activos = Todos(f).OfType<Button>().OrderBy(b => b.Text).Select(b => b.Enabled).ToArray();
                Assert.Null(Campo<GUIMapa>(f, "guiMapa1").Map);
                f.Close();
            };
            t.Start();
            // Invoking the entry point runs Main, which blocks in Application.Run until the timer
            // closes the form. That is why the values are captured inside Tick and asserted only
            // after Main returns.
            typeof(Form1).Assembly.EntryPoint.Invoke(null, null);
            Assert.Equal(new[] { "Cargar", "Generar A*", "Guardar" }, textos);
            // Generar A* and Guardar would meet unset cells before a level is loaded.
            Assert.Equal(new[] { true, false, false }, activos);
        }

        [Fact]
        public void CargarMuestraElNivelConElCaminoDelLadronALaJoya()
        {
            Form1 f = new Form1();
            f.Show();
            Mapa antes = Campo<Mapa>(f, "map");
            // Cancelling keeps the same map and leaves the view empty.
            Pulsar(f, "button1", "Cancel");
            Assert.Same(antes, Campo<Mapa>(f, "map"));
            Assert.Null(Campo<GUIMapa>(f, "guiMapa1").Map);

            Pulsar(f, "button1", "Open", nivel);
            Mapa m = Campo<GUIMapa>(f, "guiMapa1").Map;
            Assert.Same(Campo<Mapa>(f, "map"), m);
            Assert.Equal(TipoCasilla.Pared, m.getCasilla(3, 5).Tipo);
            // Loading alone already sets arrows from the thief at (1,1) to the jewel at (38,20),
            // along a path as short as the breadth-first distance.
            Assert.Equal(Tuple.Create(new Point(38, 20), Distancias(new Point(38, 20))[1, 1]), Seguir(m, new Point(1, 1)));
            Assert.Equal(new[] { new Point(20, 10), new Point(5, 15) }, Campo<List<Point>>(f, "polis"));
        }

        [Fact]
        public void GenerarLlevaCadaCasillaALaJoyaYACadaPoli()
        {
            Form1 f = Cargado();
            Pulsar(f, "button2");
            Mapa joya = Campo<Mapa>(f, "haciajoya");
            Assert.Same(joya, Campo<GUIMapa>(f, "guiMapa1").Map);
            LlevaA(joya, new Point(38, 20));
            List<Mapa> polis = Campo<List<Mapa>>(f, "mapapolis");
            LlevaA(polis[0], new Point(20, 10));
            LlevaA(polis[1], new Point(5, 15));

            // Joins all 880 cells (40x22) row by row: i % 40 is the column and i / 40 the row.
            // Comparing the text before and after a second click shows that generating again gives
            // the same result.
            Func<Mapa, string> texto = m => string.Concat(Enumerable.Range(0, 880).Select(i => m.getCasilla(i % 40, i / 40).ToString(TipoMatriz.Direcciones)));
            string primera = texto(joya) + texto(polis[0]);
            Pulsar(f, "button2");
            Assert.Equal(primera, texto(joya) + texto(polis[0]));
        }

        [Fact]
        public void GuardarEscribeMapaDireccionesYPolis()
        {
            Form1 f = Cargado();
            Pulsar(f, "button2");
            string salida = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            Pulsar(f, "button3", "Cancel", salida);
            Assert.False(File.Exists(salida));

            Pulsar(f, "button3", "Save", salida);
            string[] escrito = File.ReadAllLines(salida);
            File.Delete(salida);
            // 93 lines in total: 22 map rows and 22 jewel direction rows, then the police count,
            // then for each police cell two coordinate lines and 22 direction rows.
            Assert.Equal(44 + 1 + 2 * 24, escrito.Length);
            Assert.Equal(lineas, escrito.Take(22));
            Assert.Equal(new[] { "2", "20", "10" }, escrito.Skip(44).Take(3));
            Assert.Equal(new[] { "5", "15" }, escrito.Skip(69).Take(2));
            foreach (string l in escrito.Skip(22).Take(22).Concat(escrito.Skip(47).Take(22)).Concat(escrito.Skip(71)))
                Assert.Matches("^[0-4]{40}$", l);
            // Cell (37,20) is one step from the jewel at (38,20), so its arrow must point right.
            // This shows that '1' is the code written for Derecha.
            Assert.Equal('1', escrito[22 + 20][37]);
        }

        [Fact]
        public void ElMapaPintaCadaTipoYLasFlechasASuEscala()
        {
            Form1 f = new Form1();
            f.Show();
            GUIMapa g = Campo<GUIMapa>(f, "guiMapa1");
            // 400x220 gives 10 px cells for the 40x22 level, so pixel (15,15) is the centre of
            // cell (1,1). Before loading, only the background colour is there.
            g.Size = new Size(400, 220);
            Func<int, int, Color> pixel = (x, y) =>
            {
                using (Bitmap b = new Bitmap(g.Width, g.Height))
                {
                    g.DrawToBitmap(b, new Rectangle(Point.Empty, g.Size));
                    return b.GetPixel(x, y);
                }
            };
            Assert.Equal(g.BackColor.ToArgb(), pixel(15, 15).ToArgb());
            int repintados = 0;
            g.Invalidated += (s, e) => repintados++;

            Pulsar(f, "button1", "Open", nivel);
            // Pixel (35,55) falls in cell (3,5), which the loading test shows is a wall.
            Assert.Equal(Color.DimGray.ToArgb(), pixel(35, 55).ToArgb());
            Assert.Equal(Color.RoyalBlue.ToArgb(), pixel(11, 11).ToArgb());
            // The centre of the thief cell is under its arrow, so it is black, while (11,11) near
            // the corner stays RoyalBlue.
            Assert.Equal(Color.Black.ToArgb(), pixel(15, 15).ToArgb());
            repintados = 0;
            Pulsar(f, "button2");
            Assert.NotEqual(0, repintados);
            repintados = 0;
            // Doubling the size to 800x440 gives 20 px cells, so (22,22) is near the corner of
            // cell (1,1) and (30,30) is its centre.
            g.Size = new Size(800, 440);
            Assert.NotEqual(0, repintados);
            Assert.Equal(Color.RoyalBlue.ToArgb(), pixel(22, 22).ToArgb());
            Assert.Equal(Color.Black.ToArgb(), pixel(30, 30).ToArgb());
        }
    }
}
