/*
 * Tests the style conversions in both directions. BackLayerAppearance copies ThinkGeo point, line
 * and area styles into TOC entry properties, and GetBackGroudLayer writes the edited values back
 * onto the layer. ResultStyleAppearance turns class breaks into symbology categories, and
 * GetResultLayer rebuilds the breaks from edited categories. Each check reads the entry, edits it,
 * converts it back and inspects the layer.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Threading;
using LANNOLOR.Chart.Map.ResultMapViewThinkgeo;
using LANNOLOR.Chart.Map.ResultMapViewThinkgeo.BackgroundLayers;
using LANNOLOR.Chart.Map.ResultMapWithToc;
using LANNOLOR.Chart.TOC.Interface;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;
using ThinkGeo.MapSuite.Core;
using Xunit;
using PointStyle = ThinkGeo.MapSuite.Core.PointStyle;
using TocPoint = LANNOLOR.Chart.TOC.Interface.PointStyle;

namespace Tests
{
    /// <summary>Style conversion between map styles, TOC entries and result symbology.</summary>
    public class StyleConverterTests
    {
        /// <summary>
        /// Pure green, which the asserts compare to Color.Lime.
        /// </summary>
        private static readonly GeoColor Green = GeoColor.FromArgb(255, 0, 255, 0);

        /// <summary>
        /// All three styles share the same green but differ in size, width and dash: point size 7,
        /// a dotted line of width 3 and a dashed outline of width 2. The width an assert sees
        /// therefore shows which style was read.
        /// </summary>
        private static BackLayerAppearance Entry(ShapeFileType shape, BackLayerType type = BackLayerType.MapInfo)
        {
            return new BackLayerAppearance(new BackgroundLayer { LayerType = type, ShapeType = shape,
                PointStyle = new PointStyle(PointSymbolType.Star, new GeoSolidBrush(Green), new GeoPen(Green, 1), 7),
                LineStyle = new LineStyle(new GeoPen(Green, 3) { DashStyle = LineDashStyle.Dot }),
                AreaStyle = new AreaStyle(new GeoPen(Green, 2) { DashStyle = LineDashStyle.Dash }, new GeoSolidBrush(Green)) });
        }

        [Fact]
        public void MapInfoLayerStylesGoToTheEntryAndBack()
        {
            var entry = Entry(ShapeFileType.Point);
            // The star symbol has no TOC counterpart, so the entry shows TocPoint.None.
            Assert.Equal(new object[] { ShapeType.Point, Color.Lime.ToArgb(), 7, TocPoint.None },
                new object[] { entry.ShapeType, entry.Color.ToArgb(), entry.Size, entry.PointStyle });
            entry.MarkerSize = 3;
            entry.Visible = false;
            var layer = entry.GetBackGroudLayer();
            // The layer comes back with a Circle symbol at size 7, not the MarkerSize 3 set above,
            // while the hidden flag does carry over.
            Assert.Equal(new object[] { PointSymbolType.Circle, 7f, false }, new object[] { layer.PointStyle.SymbolType, layer.PointStyle.SymbolSize, layer.Visible });
            entry = Entry(ShapeFileType.Polyline);
            Assert.Equal(new object[] { ShapeType.Line, Color.Lime.ToArgb(), 3, DashStyle.Dot },
                new object[] { entry.ShapeType, entry.LineColor.ToArgb(), entry.Width, entry.DashStyle });
            entry.DashStyle = DashStyle.DashDot;
            // The dash style chosen on the entry reaches the line's outer pen.
            Assert.Equal(LineDashStyle.DashDot, entry.GetBackGroudLayer().LineStyle.OuterPen.DashStyle);
            entry = Entry(ShapeFileType.Polygon);
            Assert.Equal(new object[] { ShapeType.Area, 2, DashStyle.Dash }, new object[] { entry.ShapeType, entry.Width, entry.DashStyle });
            entry.Width = 6;
            // A width set on an area entry reaches the outline pen.
            Assert.Equal(6f, entry.GetBackGroudLayer().AreaStyle.OutlinePen.Width);
            foreach (var type in new[] { BackLayerType.TileImage, BackLayerType.Shape })
            {
                entry = Entry(ShapeFileType.Polygon, type);
                // For TileImage and Shape layers the entry reports Unknown. After ShapeType and
                // Visible are set, the outline keeps width 2 while the hidden flag carries over.
                Assert.Equal(ShapeType.Unknown, entry.ShapeType);
                entry.ShapeType = ShapeType.Area;
                entry.Visible = false;
                layer = entry.GetBackGroudLayer();
                Assert.Equal(new object[] { 2f, false }, new object[] { layer.AreaStyle.OutlinePen.Width, layer.Visible });
            }
        }

        [Fact]
        public void ResultSymbologyHasACategoryPerBreakAndRebuildsTheBreaks()
        {
            // The feature style of an area has a red outline even though the pen given is green.
            Assert.Equal(Color.Red.ToArgb(), new AreaStyle(new GeoPen(Green, 1), new GeoSolidBrush(Green)).GetFeatureStyle().OutlineColor.ToArgb());
            var thread = Thread.CurrentThread;
            var culture = thread.CurrentCulture;
            // Under de-DE the decimal separator is a comma. Values stay in invariant form ("0.2"),
            // while Description uses the current culture ("0,2"). "0.5" must still be read as 0.5.
            thread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var entry = new ResultStyleAppearance(new ResultMapView().InitializeResult(TestData.Item(TestData.Open(), "Flooding")));
                var symbols = entry.MapSuiteSymbology.SpecifiedSymbols;
                // Flooding has five breaks, from 0 to 0.8 in steps of 0.2.
                Assert.Equal(new[] { "0", "0.2", "0.4", "0.6", "0.8" }, symbols.Select(s => s.Value));
                Assert.Equal("TS Value> 0,2", symbols[1].Description);
                ((SymbologyCategorySetting)symbols[0]).Value = "0.5";
                var feature = (SymbologyFeatureStylePoint)symbols[0].SymbolFeature;
                feature.FillColor = Color.Lime;
                feature.PointSize = 5.7f;
                // This sixth category adds no break: five breaks come back, and the edited 0.5
                // stays first rather than being sorted.
                symbols.Add(new SymbologyCategorySetting { SymbolType = SymbologyOption.SingleColor, Value = "9" });
                var breaks = entry.GetResultLayer().ClassifiedStyle.ClassBreaks;
                Assert.Equal(new[] { 0.5, 0.2, 0.4, 0.6, 0.8 }, breaks.Select(b => b.Value));
                var point = breaks[0].DefaultPointStyle;
                // A point size of 5.7 comes out as 5, so the size is truncated rather than
                // rounded.
                Assert.Equal(new object[] { (byte)255, 5f }, new object[] { point.SymbolSolidBrush.Color.GreenComponent, point.SymbolSize });
            }
            finally
            {
                // The culture belongs to the thread, so it is restored in finally so that other
                // tests on the thread are not affected.
                thread.CurrentCulture = culture;
            }
        }
    }
}
