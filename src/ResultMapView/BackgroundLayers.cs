/*
 * Background layers are image files or shapefiles that are read once into memory, measured for
 * bounds and drawn with GDI+ through a world-to-screen function the caller supplies.
 * `BackLayerManager` keeps them in a list with index 0 on top. It raises `Changed` after each add,
 * remove, restyle or reorder so that a view can repaint. `GdiStyle` turns the map engine's pen,
 * brush and point styles into GDI+ drawing and is shared with the result layers. `Load` must run
 * before `GetBounds` or `Draw` can report or paint anything.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using LANNOLOR.Chart.Map.ResultMapWithToc;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO.Esri;
using ThinkGeo.MapSuite.Core;

namespace LANNOLOR.Chart.Map.ResultMapViewThinkgeo.BackgroundLayers
{
    /// <summary>
    /// Kinds of background layers.
    /// </summary>
    public enum BackLayerType
    {
        Shape,
        Image,
        ChartRaster,
        MapInfo,
        TileImage,
        TileNoCache
    }

    /// <summary>
    /// A layer drawn under the result layers.
    /// </summary>
    public class BackgroundLayer
    {
        /// <summary>
        /// Set by `Load` only for `Image` layers.
        /// </summary>
        private Image _image;
        /// <summary>
        /// Set by `Load` only for `Shape` layers.
        /// </summary>
        private Geometry[] _geometries;

        /// <summary>
        /// Gets or sets the file path.
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Gets or sets the kind of layer.
        /// </summary>
        public BackLayerType LayerType { get; set; }

        /// <summary>
        /// Gets or sets the kind of shapes in the file.
        /// </summary>
        public ShapeFileType ShapeType { get; set; }

        /// <summary>
        /// Gets or sets the style of points.
        /// </summary>
        public PointStyle PointStyle { get; set; } = new PointStyle(PointSymbolType.Circle,
            new GeoSolidBrush(GeoColor.FromArgb(255, 0, 128, 0)), new GeoPen(GeoColor.FromArgb(255, 0, 0, 0), 1), 6);

        /// <summary>
        /// Gets or sets the style of lines.
        /// </summary>
        public LineStyle LineStyle { get; set; } = new LineStyle(new GeoPen(GeoColor.FromArgb(255, 64, 64, 64), 1));

        /// <summary>
        /// Gets or sets the style of areas.
        /// </summary>
        public AreaStyle AreaStyle { get; set; } = new AreaStyle(new GeoPen(GeoColor.FromArgb(255, 128, 128, 128), 1),
            new GeoSolidBrush(GeoColor.FromArgb(255, 224, 224, 192)));

        /// <summary>
        /// Gets or sets a value telling whether the layer is drawn.
        /// </summary>
        public bool Visible { get; set; } = true;

        /// <summary>
        /// Gets or sets the extent of an image, or null.
        /// </summary>
        public RectangleShape Extent { get; set; }

        /// <summary>
        /// Gets or sets the item number of a chart raster.
        /// </summary>
        public int ItemNo { get; set; }

        /// <summary>
        /// Only `Image` and `Shape` read anything. The other layer types leave both fields null, so
        /// they have empty bounds and draw nothing.
        /// </summary>
        internal void Load()
        {
            if (LayerType == BackLayerType.Image)
            {
                _image = Image.FromFile(Path);
            }
            else if (LayerType == BackLayerType.Shape)
            {
                _geometries = Shapefile.ReadAllGeometries(Path);
                // Polygons win over lines and lines over points: a file with one polygon and ten
                // lines reports `Polygon`, and an empty file reports `Point`.
                ShapeType = _geometries.Any(g => g is IPolygonal) ? ShapeFileType.Polygon
                    : _geometries.Any(g => g is ILineal) ? ShapeFileType.Polyline : ShapeFileType.Point;
            }
        }

        /// <summary>
        /// Returns a null envelope when nothing was loaded; `ResultMapView.GetTransform` merges it
        /// and later tests the total with `IsNull`.
        /// </summary>
        internal Envelope GetBounds()
        {
            var env = new Envelope();
            if (_image != null)
            {
                // Without an extent, the image sits in its own pixel units with y growing upward.
                // An 800×600 image spans from (0, 600) at upper left to (800, 0) at lower right.
                var r = Extent ?? new RectangleShape(0, _image.Height, _image.Width, 0);
                env.ExpandToInclude(r.UpperLeftPoint.X, r.UpperLeftPoint.Y);
                env.ExpandToInclude(r.LowerRightPoint.X, r.LowerRightPoint.Y);
            }
            foreach (var g in _geometries ?? new Geometry[0])
            {
                env.ExpandToInclude(g.EnvelopeInternal);
            }
            return env;
        }

        /// <summary>
        /// `map` converts world x, y to control pixels. Images are drawn first, then the geometries
        /// over them.
        /// </summary>
        internal void Draw(Graphics g, Func<double, double, PointF> map)
        {
            if (_image != null)
            {
                var r = Extent ?? new RectangleShape(0, _image.Height, _image.Width, 0);
                var p1 = map(r.UpperLeftPoint.X, r.UpperLeftPoint.Y);
                var p2 = map(r.LowerRightPoint.X, r.LowerRightPoint.Y);
                // The supplied map flips y, so an upper-left world point with a larger Y becomes
                // the smaller pixel Y and yields a positive-height rectangle.
                g.DrawImage(_image, RectangleF.FromLTRB(p1.X, p1.Y, p2.X, p2.Y));
            }
            foreach (var geometry in _geometries ?? new Geometry[0])
            {
                // Multi-part geometries are drawn one part at a time, so each polygon, line or
                // point in a collection gets its own style.
                for (var i = 0; i < geometry.NumGeometries; i++)
                {
                    var part = geometry.GetGeometryN(i);
                    var polygon = part as Polygon;
                    if (polygon != null)
                    {
                        // The shell and the holes go in as separate rings; the alternate fill in
                        // `DrawArea` leaves the holes unpainted.
                        GdiStyle.DrawArea(g, AreaStyle, new[] { polygon.Shell }.Concat(polygon.Holes).Select(ring => ring.Coordinates.Select(c => map(c.X, c.Y)).ToArray()));
                        continue;
                    }
                    var points = part.Coordinates.Select(c => map(c.X, c.Y)).ToArray();
                    // Anything that is neither a polygon nor a line is drawn as a symbol at its
                    // first coordinate only.
                    if (part is LineString)
                    {
                        GdiStyle.DrawLine(g, LineStyle, points);
                    }
                    else if (points.Length > 0)
                    {
                        GdiStyle.DrawPoint(g, PointStyle, points[0]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Holds the background layers, index 0 on top.
    /// </summary>
    public class BackLayerManager
    {
        /// <summary>
        /// Remove and reorder replace this list rather than editing it, so a reference taken from
        /// `Layers` earlier can go stale.
        /// </summary>
        private List<BackgroundLayer> _layers = new List<BackgroundLayer>();

        /// <summary>
        /// `ResultMapView` subscribes to this event to repaint.
        /// </summary>
        internal event EventHandler Changed;

        internal IList<BackgroundLayer> Layers
        {
            get { return _layers; }
        }

        /// <summary>
        /// Gets the number of background layers.
        /// </summary>
        public int BackLayerCount
        {
            get { return _layers.Count; }
        }

        /// <summary>
        /// Adds a layer on top of the background layers; null when the file does not exist.
        /// </summary>
        public BackgroundLayer AddBackLayer(string path, BackLayerType type, RectangleShape extent, int itemNo)
        {
            if (!File.Exists(path))
            {
                // A missing file adds nothing and raises no `Changed`.
                return null;
            }
            var layer = new BackgroundLayer { Path = path, LayerType = type, Extent = extent, ItemNo = itemNo };
            // If the image or shapefile cannot be read, `Load` fails here before insertion, and
            // the list is left unchanged.
            layer.Load();
            // The newest layer goes on top; painting walks the list in reverse so that index 0 is
            // drawn last.
            _layers.Insert(0, layer);
            OnChanged();
            return layer;
        }

        /// <summary>
        /// Removes the given layers.
        /// </summary>
        public void RemoveBackLayer(IEnumerable<BackgroundLayer> layers)
        {
            // Matching is by reference, and `Except` also collapses any layer held twice into one
            // entry.
            _layers = _layers.Except(layers.ToList()).ToList();
            OnChanged();
        }

        /// <summary>
        /// Redraws a layer whose settings changed.
        /// </summary>
        public void UpdateLayerStyle(BackgroundLayer layer)
        {
            // Styles are read at paint time, so a repaint is all that is needed.
            OnChanged();
        }

        /// <summary>
        /// Orders the layers as given, index 0 on top.
        /// </summary>
        public void RearrangeOverLaysOrder(IList<BackgroundLayer> layers)
        {
            // Known layers in the given order come first, and unmentioned ones keep their order
            // below them; unknown ones are dropped. Holding [A, B, C] and given [C, X, A], the
            // result is [C, A, B].
            _layers = layers.Where(_layers.Contains).Concat(_layers.Except(layers)).ToList();
            OnChanged();
        }

        private void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Draws map engine styles with GDI+.
    /// </summary>
    internal static class GdiStyle
    {
        /// <summary>
        /// The cast relies on `LineDashStyle` and `DashStyle` sharing values. `Custom` becomes
        /// `Solid` because no dash pattern is carried over.
        /// </summary>
        internal static Pen ToPen(GeoPen p)
        {
            return new Pen(StyleConverter.CreateColor(p.Color), p.Width)
            {
                DashStyle = p.DashStyle == LineDashStyle.Custom ? DashStyle.Solid : (DashStyle)p.DashStyle
            };
        }

        internal static void DrawPoint(Graphics g, PointStyle s, PointF p)
        {
            // `r` is the radius, and every vertex and the circle are placed around the centre `p`.
            var r = s.SymbolSize / 2;
            var t = s.SymbolType;
            using (var path = new GraphicsPath())
            {
                if (t == PointSymbolType.Circle)
                {
                    path.AddEllipse(p.X - r, p.Y - r, 2 * r, 2 * r);
                }
                else
                {
                    // Corner count: 3 for a triangle, 5 for the stars and 4 for every other shape.
                    var n = t == PointSymbolType.Triangle ? 3 : t == PointSymbolType.Star || t == PointSymbolType.Star2 ? 5 : 4;
                    // Ratio of inner to outer radius: 0.3 for a cross, 0.45 for a star, and 1 (no
                    // inner vertices) otherwise.
                    var inner = t == PointSymbolType.Cross ? 0.3 : n == 5 ? 0.45 : 1;
                    // Shapes with inner vertices alternate outer and inner points. A cross gets 8
                    // vertices, four at r and four at 0.3 r, and a star gets 10.
                    var k = inner < 1 ? 2 * n : n;
                    // The first vertex points straight up (−π/2 in screen coordinates). Turning a
                    // square by π/4 moves its corners to the diagonals, so its edges are
                    // axis-aligned instead of forming a diamond.
                    var turn = t == PointSymbolType.Square ? Math.PI / 4 : 0;
                    path.AddPolygon(Enumerable.Range(0, k).Select(i =>
                    {
                        var a = i * 2 * Math.PI / k - Math.PI / 2 + turn;
                        // Odd-numbered vertices take the inner radius.
                        var rr = i % 2 == 1 && inner < 1 ? r * inner : r;
                        return new PointF(p.X + (float)(rr * Math.Cos(a)), p.Y + (float)(rr * Math.Sin(a)));
                    }).ToArray());
                }
                Fill(g, s.SymbolSolidBrush, s.SymbolPen, path);
            }
        }

        internal static void DrawLine(Graphics g, LineStyle s, PointF[] points)
        {
            // A line needs at least two points and a positive width to be visible.
            if (points.Length > 1 && s.OuterPen.Width > 0)
            {
                using (var pen = ToPen(s.OuterPen))
                {
                    g.DrawLines(pen, points);
                }
            }
        }

        internal static void DrawArea(Graphics g, AreaStyle s, IEnumerable<PointF[]> rings)
        {
            // With alternate fill, areas covered by an even number of rings stay empty, which
            // makes holes show through.
            using (var path = new GraphicsPath(FillMode.Alternate))
            {
                // Rings with fewer than three points cannot form a polygon and are skipped.
                foreach (var ring in rings.Where(r => r.Length > 2))
                {
                    path.AddPolygon(ring);
                }
                Fill(g, s.FillSolidBrush, s.OutlinePen, path);
            }
        }

        /// <summary>
        /// The fill is drawn first and the outline on top of it; a zero-width pen draws no outline.
        /// </summary>
        private static void Fill(Graphics g, GeoSolidBrush brush, GeoPen pen, GraphicsPath path)
        {
            using (var b = new SolidBrush(StyleConverter.CreateColor(brush.Color)))
            {
                g.FillPath(b, path);
            }
            if (pen.Width > 0)
            {
                using (var p = ToPen(pen))
                {
                    g.DrawPath(p, path);
                }
            }
        }
    }
}
