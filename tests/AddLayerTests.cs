/*
 * Drives the control's add-layer button and checks the outcome in the layer list, in the
 * background layer manager and in rendered pixels. Add registers a callback with TestData.OnDialog
 * before it clicks the button, because the click opens the dialog and the callback fills the
 * dialog's named controls from its arguments. The callback then presses OK or Cancel. Extent, Add,
 * Png and Draws are internal so that TableOfContentTests can reuse them.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LANNOLOR.Chart.Map.ResultMapViewThinkgeo.BackgroundLayers;
using LANNOLOR.Chart.Map.ResultMapWithToc;
using NetTopologySuite.Features;
using NetTopologySuite.IO.Esri;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Job 6: background layers added through the add-layer button and its dialog.
    /// </summary>
    public class AddLayerTests
    {
        /// <summary>
        /// Order is lower-left X, lower-left Y, upper-right X, upper-right Y, the same as the names
        /// array in Add, so this is a 100 by 50 box.
        /// </summary>
        internal static readonly decimal[] Extent = { 0, 0, 100, 50 };

        /// <summary>
        /// Fills the dialog (category 0 shape, 1 chart raster, 2 image) and presses OK or Cancel; when it stays open, returns its message and cancels.
        /// </summary>
        internal static string Add(ResultMapWithTocControl control, int category, string file, decimal[] extent = null, bool worldFile = false, int item = 1, bool cancel = false)
        {
            // This stays null when OK or Cancel closes the dialog; it is set only when the dialog
            // refuses to close.
            string message = null;
            TestData.OnDialog(f =>
            {
                // Find searches nested controls because of the true argument, and the [0] throws
                // IndexOutOfRangeException when no control has the name.
                Func<string, Control> c = n => f.Controls.Find(n, true)[0];
                ((ComboBox)c("comboBoxCategory")).SelectedIndex = category;
                c("textBoxFileName").Text = file;
                ((CheckBox)c("checkBoxUseWorldFile")).Checked = worldFile;
                ((NumericUpDown)c("numericItemNo")).Value = item;
                var names = new[] { "LowerLeftX", "LowerLeftY", "UpperRightX", "UpperRightY" };
                // With a null extent the four numeric boxes keep their defaults, which the
                // world-file test relies on.
                for (var i = 0; extent != null && i < 4; i++)
                {
                    ((NumericUpDown)c("numeric" + names[i])).Value = extent[i];
                }
                ((Button)c(cancel ? "buttonCancel" : "buttonOK")).PerformClick();
                // A DialogResult of None after the click means the dialog kept itself open. The
                // label text is read first and Cancel is pressed afterwards so that the dialog
                // closes.
                if (f.DialogResult == DialogResult.None)
                {
                    message = c("labelMessage").Text;
                    ((Button)c("buttonCancel")).PerformClick();
                }
            });
            TestData.Find<Button>(control, "buttonAddLayer").PerformClick();
            return message;
        }

        /// <summary>
        /// Each call writes a one-colour 20 by 10 PNG under a new GUID name, so repeated calls
        /// never overwrite each other and each gives a layer with its own title.
        /// </summary>
        internal static string Png(Color color)
        {
            var path = Path.Combine(TestData.Folder, Guid.NewGuid().ToString("N") + ".png");
            using (var bitmap = new Bitmap(20, 10))
            {
                using (var g = Graphics.FromImage(bitmap))
                {
                    g.Clear(color);
                }
                bitmap.Save(path, ImageFormat.Png);
            }
            return path;
        }

        /// <summary>
        /// A non-null result from Spot is taken to mean that the colour appears somewhere in the
        /// render.
        /// </summary>
        internal static bool Draws(ResultMapWithTocControl control, Color color)
        {
            return TestData.Spot(TestData.Render(control.MapView), color) != null;
        }

        /// <summary>
        /// The cast throws InvalidCastException when the entry at index is a result entry instead
        /// of a background entry.
        /// </summary>
        private static BackgroundLayer Layer(ResultMapWithTocControl control, int index)
        {
            return ((BackLayerAppearance)control.GetMapLayers().ElementAt(index)).GetBackGroudLayer();
        }

        /// <summary>
        /// Returns the upper-left X and Y, then the lower-right X and Y, so the extent 0, 0, 100,
        /// 50 comes back as 0, 50, 100, 0.
        /// </summary>
        private static double[] Corners(BackgroundLayer layer)
        {
            var e = layer.Extent;
            return new[] { e.UpperLeftPoint.X, e.UpperLeftPoint.Y, e.LowerRightPoint.X, e.LowerRightPoint.Y };
        }

        [Fact]
        public void AddedLayersGoOnTopOfTheBackgroundGroupAndDraw()
        {
            var control = TestData.Control(TestData.Open(), "WaterLevel");
            var shp = Path.Combine(TestData.Folder, "points.shp");
            var point = new Feature(new NetTopologySuite.Geometries.Point(50, 20), new AttributesTable { { "id", 1 } });
            Shapefile.WriteAllFeatures(new[] { point }, shp);
            Add(control, 0, shp);
            Assert.True(Draws(control, Color.FromArgb(0, 128, 0)));
            var png = Png(Color.Magenta);
            Add(control, 2, png, Extent);
            // At this point the list is WaterLevel, the image, then points.shp, so index 1 is the
            // image.
            Assert.Equal(new[] { 0d, 50, 100, 0 }, Corners(Layer(control, 1)));
            Assert.True(Draws(control, Color.Magenta));
            var chart = TestData.Write("chart.bin", string.Empty);
            // Item 0 is typed into the dialog, but the stored layer reports ItemNo 1 at the
            // Layer(control, 1) check below.
            Add(control, 1, chart, item: 0);
            // The result entry stays first and each new background layer goes above the earlier
            // ones.
            Assert.Equal(new[] { "WaterLevel", "chart.bin", Path.GetFileName(png), "points.shp" }, control.GetMapLayers().Select(l => l.Title));
            Assert.Equal(1, Layer(control, 1).ItemNo);
            // Only the three background layers are counted; the result layer is not.
            Assert.Equal(3, control.MapView.BackLayersMng.BackLayerCount);
        }

        [Fact]
        public void ImageExtentMustNotBeInvertedOrComesFromTheWorldFile()
        {
            var control = TestData.Control(TestData.Open(), "WaterLevel");
            var png = Png(Color.Magenta);
            // Lower-left X 120 lies beyond upper-right X 100, so this inverted extent must add
            // nothing; the count check below shows that it doesn't.
            Add(control, 2, png, new decimal[] { 120, 0, 100, 50 });
            // The world file is the image path plus "w". Its x0 = 10, y0 = 20, x1 = 30 and y1 = 60
            // come back from Corners as 10, 60, 30, 20.
            File.WriteAllText(png + "w", "[MIKE_0_Graphical_Images]\n [World_Coordinates]\n  x0 = 10\n  y0 = 20\n  x1 = 30\n  y1 = 60\n EndSect\nEndSect\n");
            // No extent is passed, so the corners can come only from the world file.
            Add(control, 2, png, worldFile: true);
            Assert.Equal(2, control.GetMapLayers().Count());
            Assert.Equal(new[] { 10d, 60, 30, 20 }, Corners(Layer(control, 1)));
        }

        [Fact]
        public void DialogStaysOpenWithoutAFileAndCancelAddsNothing()
        {
            var control = TestData.Control(TestData.Open(), "WaterLevel");
            // An empty file name keeps the dialog open with this message, and Add then cancels it.
            Assert.Equal("Please choose a file.", Add(control, 2, string.Empty));
            Add(control, 1, TestData.Write("cancelled.bin", string.Empty), cancel: true);
            // The one remaining entry is the WaterLevel result layer, so the cancelled chart file
            // was never added.
            Assert.Single(control.GetMapLayers());
            Assert.Equal(0, control.MapView.BackLayersMng.BackLayerCount);
        }
    }
}
