/*
 * Loads a 40×22 character grid from a text file, shows the thief's A* route, fills direction
 * grids, and saves everything to a text file. Loading fills two independent grids from the same
 * characters and records the 'S', 'J' and every 'P' position, then marks the route from S to J on
 * the displayed grid. Generar A* runs one A* search per unvisited free cell toward the jewel, then
 * does the same toward each P on that P's own copy. NodoAStar.Origen and Destino are static and
 * shared by every search, so each is set just before AEstrella runs. Guardar writes the map, the
 * jewel grid, the P count, and then for each P its coordinates and its grid.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace EditorRobobo
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Grid shown after loading; it holds the file's characters plus the directions of the
        /// sample S→J route.
        /// </summary>
        private Mapa map = new Mapa(40, 22);
        /// <summary>
        /// Built from its own Casilla objects, so writing jewel directions here leaves map
        /// untouched.
        /// </summary>
        private Mapa haciajoya = new Mapa(40, 22);
        private Point salida = new Point(0, 0);
        private Point joya = new Point(0, 0);
        private List<Point> polis = new List<Point>();
        /// <summary>
        /// mapapolis[i] belongs to polis[i]; saving walks both lists with the same index.
        /// </summary>
        private List<Mapa> mapapolis = new List<Mapa>();     

        public Form1()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (open.ShowDialog() == DialogResult.OK)
            {
                // All state is rebuilt so a second load does not keep P positions or directions
                // from the previous file.
                map = new Mapa(40, 22);
                polis = new List<Point>();
                mapapolis = new List<Mapa>();
                haciajoya = new Mapa(40, 22);
                // Generar A* and Guardar need every cell set: they stay off until this load ends.
                button2.Enabled = button3.Enabled = false;

                // Read whole, so the file is closed even when a short line throws below.
                StringReader lee = new StringReader(File.ReadAllText(open.FileName));

                //Cargamos la matriz desde el archivo
                for (int i = 0; i < 22; i++)
                {
                    // Each line must hold at least 40 characters; characters past column 40 are
                    // ignored.
                    string line = lee.ReadLine();
                    for (int j = 0; j < 40; j++)
                    {
                        // With several 'S' or 'J' the last one read wins, while every 'P' is added
                        // to polis.
                        switch (line[j])
                        {
                            case 'S':
                                salida = new Point(j, i);
                                break;
                            case 'P':
                                polis.Add(new Point(j, i));
                                break;
                            case 'J':
                                joya = new Point(j, i);
                                break;
                        }

                        map.setCasilla(j, i, new Casilla(new Point(j, i), line[j]));

                        haciajoya.setCasilla(j, i, new Casilla(new Point(j, i), line[j]));
                    }
                }

                // The copies are taken before the sample route is written into map.
                foreach (Point p in polis)
                {
                    mapapolis.Add(new Mapa(map));
                }

                lee.Close();

                AStar busqueda = new AStar(map);

                // Sample path: the thief's way from his start to the jewel.
                NodoAStar.Origen = salida;
                NodoAStar.Destino = joya;

                List<NodoAStar> camino = busqueda.AEstrella();

                // Each node's direction is stamped onto the matching cell of map, which is the
                // grid the view then shows.
                foreach (NodoAStar n in camino)
                {
                    map.getCasilla(n.Posicion.X, n.Posicion.Y).Direccion = n.Direccion;
                }

                guiMapa1.Map = map;
                button2.Enabled = button3.Enabled = true;
            }
        }

        /// <summary>
        /// The same scan runs toward the jewel and then toward each P. A search is skipped for any
        /// cell that an earlier path already gave a direction other than SinAsignar, so one search
        /// can settle many cells.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            //Creamos el mapa de direcciones hacia la joya
            NodoAStar.Destino = joya;
            // Without this reset a second press would find every cell already set and skip every
            // search.
            haciajoya.ResetearDirecciones();

            for (int i = 0; i < haciajoya.Size.Y; i++)
            {
                for (int j = 0; j < haciajoya.Size.X; j++)
                {
                    Casilla c = haciajoya.getCasilla(j, i);
                    // Walls never get a direction.
                    if (c.Tipo != TipoCasilla.Pared && c.Direccion == Direcciones.SinAsignar)
                    {
                        NodoAStar.Origen = c.Posicion;
                        AStar busqueda = new AStar(haciajoya);
                        List<NodoAStar> camino = busqueda.AEstrella();
                        foreach (NodoAStar n in camino)
                        {                        
                            haciajoya.getCasilla(n.Posicion.X, n.Posicion.Y).Direccion = n.Direccion;
                        }
                    }
                }
            }
            // Only the jewel grid is shown; the per-P grids are only saved.
            guiMapa1.Map = haciajoya;

            //Una matriz de direcciones para cada poli
            for (int p = 0; p < polis.Count; p++)
            {
                // The target is the P's own position, and the search runs on that P's grid.
                NodoAStar.Destino = polis[p];
                mapapolis[p].ResetearDirecciones();

                for (int i = 0; i < mapapolis[p].Size.Y; i++)
                {
                    for (int j = 0; j < mapapolis[p].Size.X; j++)
                    {
                        Casilla c = mapapolis[p].getCasilla(j, i);
                        if (c.Tipo != TipoCasilla.Pared && c.Direccion == Direcciones.SinAsignar)
                        {
                            NodoAStar.Origen = c.Posicion;
                            AStar busqueda = new AStar(mapapolis[p]);
                            List<NodoAStar> camino = busqueda.AEstrella();
                            foreach (NodoAStar n in camino)
                            {
                                mapapolis[p].getCasilla(n.Posicion.X, n.Posicion.Y).Direccion = n.Direccion;
                            }
                        }
                    }
                }
                
            }
            
        }

        /// <summary>
        /// Saves in this order: 22 map rows, 22 jewel-direction rows, the P count, then for each P
        /// its X line, its Y line and its 22 direction rows.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            if (save.ShowDialog() == DialogResult.OK)
            {
                // An existing file at this path is overwritten.
                StreamWriter escribe = new StreamWriter(save.FileName);
                VolcarMatriz(map, escribe,TipoMatriz.Mapa);
                VolcarMatriz(haciajoya, escribe, TipoMatriz.Direcciones);
                escribe.WriteLine(polis.Count.ToString());
                for (int i = 0; i < polis.Count; i++)
                {
                    Point p = polis[i];
                    escribe.WriteLine(p.X);
                    escribe.WriteLine(p.Y);
                    VolcarMatriz(mapapolis[i], escribe, TipoMatriz.Direcciones);
                }
                escribe.Close();
            }
        }

        /// <summary>
        /// Writes one text line per row y, built from each cell's ToString(tipo) for x from 0 up to
        /// Size.X - 1.
        /// </summary>
        private void VolcarMatriz(Mapa mapa, StreamWriter w, TipoMatriz tipo)
        {
            for (int i = 0; i < mapa.Size.Y; i++)
            {
                string s = "";
                for (int j = 0; j < mapa.Size.X; j++)
                {
                    s += mapa.getCasilla(j, i).ToString(tipo);
                }
                w.WriteLine(s);
            }
        }
    }
}
