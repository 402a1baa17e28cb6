/*
 * Builds the control with TestData and checks three views of it that must agree: GetMapLayers, the
 * TOC tree and the rendered map. The tree has one group per file, an entry per layer and legend
 * classes under each entry. In the render, the helpers find the lower-left and upper-right sample
 * nodes by their black outlines and read the fill colour at the centre of each. Identify is driven
 * by raising mouse clicks at those centres, which fills the browser grid. AnimateService.Instance
 * is shared state, so any test that sets it clears it in finally.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LANNOLOR.Chart.Map.ResultMapViewThinkgeo.BackgroundLayers;
using LANNOLOR.Chart.Map.ResultMapWithToc;
using LANNOLOR.Chart.TOC.GUI;
using LANNOLOR.ResultPresenter.ResultDataService.Interface;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The control's jobs: showing, restoring and removing result layers, identify and animation.
    /// </summary>
    public class ResultMapWithTocControlTests
    {
        [Fact]
        public void DisplayResultAddsLegendEntryUnderFileGroupAndDrawsBreaks()
        {
            var file = TestData.Open();
            var control = TestData.Control(file, "WaterLevel");

            // A single group node is expected because only one file is shown.
            var group = TestData.Tree(control).Nodes.Cast<TreeNode>().Single();
            Assert.Equal(file.FilePath, group.Text);
            Assert.Equal(new[] { "WaterLevel" }, Titles(control));
            // There are five breaks, starting at 1 and rising in steps of 0.4: 1, 1.4, 1.8, 2.2
            // and 2.6.
            Assert.Equal(new[] { "TS Value> 1", "TS Value> 1.4", "TS Value> 1.8", "TS Value> 2.2", "TS Value> 2.6" },
                group.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
            // At the first step the lower-left node is blue and the upper-right node is red.
            Assert.Equal(Color.Blue.ToArgb(), At(control, true));
            Assert.Equal(Color.Red.ToArgb(), At(control, false));
        }

        [Fact]
        public void DisplayResultShowsPlaybackStepAndTakesAliasAndPosition()
        {
            var file = TestData.Open();
            var control = TestData.Control(file);
            // This has to be set before DisplayResult so that the new layer draws step 2; the two
            // node colours come out swapped compared with step 0.
            AnimateService.Instance.CurrentAnimateInfo = new AnimateInfo { StepNo1 = 2 };
            try
            {
                control.DisplayResult(TestData.Item(file, "WaterLevel"));
            }
            finally
            {
                // Cleared in finally so that the shared instance cannot leak a step into other
                // tests.
                AnimateService.Instance.CurrentAnimateInfo = null;
            }
            Assert.Equal(Color.Red.ToArgb(), At(control, true));
            Assert.Equal(Color.Blue.ToArgb(), At(control, false));

            var item = TestData.Item(file, "Flooding");
            item.Alias = "Flood";
            // Position 2 is beyond the single existing layer and throws. Position 1 puts the layer
            // below WaterLevel, and the alias becomes its title.
            Assert.Throws<ArgumentOutOfRangeException>(() => control.DisplayResult(item, 2));
            control.DisplayResult(item, 1);
            Assert.Equal(new[] { "WaterLevel", "Flood" }, Titles(control));
        }

        [Fact]
        public void RestoreResultLayersKeepsLoadedFilesStylesAndPutsBackgroundLast()
        {
            var file = TestData.Open();
            var source = TestData.Control(file, "Discharge", "WaterLevel");
            // This Flooding layer comes from a second file, which is not passed to
            // RestoreResultLayers below.
            source.DisplayResult(TestData.Item(TestData.Open(), "Flooding"));
            // The list is top first: Flooding, WaterLevel, Discharge. Index 1 is therefore
            // WaterLevel and index 2 is Discharge.
            var saved = source.GetMapLayers().ToList();
            saved[1].MapSuiteSymbology.SpecifiedSymbols[0].SymbolFeature.FillColor = Color.Lime;
            saved[2].Visible = false;
            saved.Insert(0, new BackLayerAppearance(new BackgroundLayer
            {
                Path = Path.Combine(TestData.Folder, "back.png"),
                LayerType = BackLayerType.Image
            }));

            var control = TestData.Control(file);
            control.RestoreResultLayers(saved, new[] { file });

            // Flooding is dropped because its file is not loaded, and the background entry moves
            // from first place to last.
            Assert.Equal(new[] { "WaterLevel", "Discharge", "back.png" }, Titles(control));
            Assert.Equal(Color.Lime.ToArgb(), At(control, true));
            Assert.Equal(Color.Red.ToArgb(), At(control, false));
            // Discharge is kept but hidden, so no blue reach is drawn.
            Assert.Null(TestData.Spot(TestData.Render(control.MapView), Color.Blue));
        }

        [Fact]
        public void UpdateTsFileRemovedDropsOnlyThatFilesLayers()
        {
            var file = TestData.Open();
            var other = TestData.Open();
            var control = TestData.Control(file, "WaterLevel", "Flooding");
            control.DisplayResult(TestData.Item(other, "Discharge"));

            // One layer is left, the Discharge layer from the other file.
            Assert.Equal(1, control.UpdateTsFileRemoved(file));

            Assert.Equal(new[] { "Discharge" }, Titles(control));
            Assert.Equal(other.FilePath, control.GetMapLayers().Single().TocSource);
            // With the nodes gone no black outline remains, while the blue reach still draws.
            AssertOnlyReachDrawn(control);
        }

        [Fact]
        public void UpdateTsFilePropertiesDropsOnlyItemSetsNoLongerContained()
        {
            var file = TestData.Open();
            var control = TestData.Control(file, "Discharge", "WaterLevel");
            file.DataTypesContained[TestData.Item(file, "WaterLevel").Type] = false;

            Assert.Equal(1, control.UpdateTsFileProperties(file));

            Assert.Equal(new[] { "Discharge" }, Titles(control));
            AssertOnlyReachDrawn(control);
            // A control that has no layers returns 0 from the same call.
            Assert.Equal(0, TestData.Control(file).UpdateTsFileProperties(file));
        }

        [Fact]
        public void ClearAllEmptiesMapBrowserAndTocAfterListingTopFirst()
        {
            var file = TestData.Open();
            var control = TestData.Control(file, "Discharge", "WaterLevel");
            Assert.Equal(new[] { "WaterLevel", "Discharge" }, Titles(control));
            var image = Path.Combine(TestData.Folder, "clear.png");
            using (var bitmap = new Bitmap(4, 4))
            {
                Graphics.FromImage(bitmap).Clear(Color.Lime);
                bitmap.Save(image);
            }
            // The background image is added straight through the manager, and the click below
            // fills the grid so that ClearAll has to empty it too.
            Assert.NotNull(control.MapView.BackLayersMng.AddBackLayer(image, BackLayerType.Image, null, 1));
            Click(control, Node(control, true));
            Assert.NotEqual(0, Grid(control).Rows.Count);

            control.ClearAll();

            Assert.Empty(control.GetMapLayers());
            Assert.Empty(TestData.Tree(control).Nodes);
            Assert.Equal(0, Grid(control).Rows.Count + Grid(control).Columns.Count);
            Assert.Equal(0, control.MapView.BackLayersMng.BackLayerCount);
            using (var map = TestData.Render(control.MapView))
            {
                // After clearing, every pixel must be white, with no image or node left.
                Assert.All(Pixels(map), p => Assert.Equal(Color.White.ToArgb(), map.GetPixel(p.X, p.Y).ToArgb()));
            }
        }

        [Fact]
        public void MapClickShowsSeriesOfFirstHitElementInOpenedBrowser()
        {
            // Adds a node N3 at 0 0 and a reach that is also named N1, each with its own series.
            var text = TestData.Sample + "ELEMENT;Node;N3;0 0\nELEMENT;Reach;N1;0 0;100 0\n"
                + "SERIES;Node;WaterLevel;N3;1;2;3\nSERIES;Reach;Discharge;N1;5;6;7\n";
            var control = TestData.Control(TestData.Open(text), "Discharge", "Flooding", "WaterLevel");
            // The same text is opened a second time, and its WaterLevel goes at position 3, the
            // bottom of the list.
            control.DisplayResult(TestData.Item(TestData.Open(text), "WaterLevel"), 3);
            var split = TestData.Find<SplitContainerControl>(control, "splitContainer2");
            // The browser panel stays collapsed until the first identify.
            Assert.True(split.Collapsed);

            Click(control, Node(control, true));

            Assert.False(split.Collapsed);
            var grid = Grid(control);
            // Column 0 holds times and columns 1 and 2 hold values; row 2 is the step at 02:00.
            Assert.Equal(3, grid.Columns.Count);
            Assert.Equal(new[] { 1.0, 2, 3 }, Column(grid, 1));
            Assert.Equal(new[] { 0, 0.5, 1 }, Column(grid, 2));
            Assert.Equal(new DateTime(2026, 1, 1, 2, 0, 0), grid.Rows[2].Cells[0].Value);
            // An empty id list hits nothing, and IdenfierHandle returns false.
            Assert.False(control.MapView.IdenfierHandle(new List<TsDataId>()));
        }

        [Fact]
        public void AnimationLocksWhileRunningAndShowsStepInMapAndBrowser()
        {
            var file = TestData.Open();
            var control = TestData.Control(file, "WaterLevel");
            var n1 = Node(control, true);
            var toc = TestData.Find<TableOfContent>(control, "toc");
            var grid = Grid(control);

            // While running, the click is ignored: the TOC and grid are disabled and the grid
            // stays empty.
            control.HandleAnimateStateChange(AnimateState.Running);
            Click(control, n1);
            Assert.False(toc.Enabled);
            Assert.False(grid.Enabled);
            Assert.Equal(0, grid.Rows.Count);

            control.HandleAnimateStateChange(AnimateState.Stopped);
            Assert.True(toc.Enabled);
            Assert.True(grid.Enabled);
            Click(control, n1);
            // The step index moves the grid's current row to 2 and recolours the map the way
            // StepNo1 2 did earlier.
            control.UpdateAnimationResult(new AnimateInfo { StepNo1 = 2 });
            Assert.Equal(2, grid.CurrentCell.RowIndex);
            Assert.Equal(Color.Red.ToArgb(), At(control, true));
        }

        [Fact]
        public void ElementTakesLargestBreakNotAboveItsValueElseTheLowest()
        {
            var file = TestData.Open();
            var control = TestData.Control(file, "WaterLevel");
            var symbols = control.GetMapLayers().Single().MapSuiteSymbology.SpecifiedSymbols;
            // The break values are set out of order, and RestoreResultLayers then rebuilds the
            // breaks from them.
            var values = new[] { "2.5", "1.5", "10", "20", "3" };
            for (var i = 0; i < values.Length; i++)
            {
                ((SymbologyCategorySetting)symbols[i]).Value = values[i];
            }

            control.RestoreResultLayers(control.GetMapLayers().ToList(), new[] { file });

            // The lower-left node takes symbols[1], because 1.5 is the largest break not above its
            // value among 1.5, 2.5, 3, 10 and 20.
            Assert.Equal(symbols[1].SymbolFeature.FillColor.ToArgb(), At(control, true));
            Assert.Equal(Color.Red.ToArgb(), At(control, false));
        }

        private static string[] Titles(ResultMapWithTocControl control)
        {
            var titles = control.GetMapLayers().Select(e => e.Title).ToArray();
            // Each call also checks that the tree's entry texts, read group by group, equal the
            // layer titles in the same order.
            Assert.Equal(titles, TestData.Tree(control).Nodes.Cast<TreeNode>()
                .SelectMany(g => g.Nodes.Cast<TreeNode>()).Select(n => n.Text));
            return titles;
        }

        private static DataGridView Grid(Control control)
        {
            return TestData.Find<DataGridView>(control, "dataGridView");
        }

        private static IEnumerable<double> Column(DataGridView grid, int index)
        {
            // The cast throws InvalidCastException when a cell holds something other than a boxed
            // double.
            return grid.Rows.Cast<DataGridViewRow>().Select(r => (double)r.Cells[index].Value);
        }

        private static IEnumerable<Point> Pixels(Bitmap map)
        {
            // Row-major order: index i maps to (i % width, i / width), so with width 10, index 23
            // gives (3, 2).
            return Enumerable.Range(0, map.Width * map.Height).Select(i => new Point(i % map.Width, i / map.Width));
        }

        /// <summary>
        /// Centre of the node drawn in the lower left (N1) or upper right (N2), found by its black outline.
        /// </summary>
        private static Point Node(ResultMapWithTocControl control, bool lowerLeft)
        {
            using (var map = TestData.Render(control.MapView))
            {
                // Splits the image at half its width. The mask ignores alpha, so only RGB 0 counts
                // as black. The centre is the rounded mean of the outline pixels, and Average
                // throws when that half has no black pixel.
                var outline = Pixels(map).Where(p => p.X < map.Width / 2 == lowerLeft
                    && (map.GetPixel(p.X, p.Y).ToArgb() & 0xFFFFFF) == 0).ToList();
                return new Point((int)Math.Round(outline.Average(p => p.X)), (int)Math.Round(outline.Average(p => p.Y)));
            }
        }

        private static int At(ResultMapWithTocControl control, bool lowerLeft)
        {
            // Renders once to find the centre and again to read it; the centre lies inside the
            // outline, so the colour read is the fill.
            var node = Node(control, lowerLeft);
            using (var map = TestData.Render(control.MapView))
            {
                return map.GetPixel(node.X, node.Y).ToArgb();
            }
        }

        private static void Click(ResultMapWithTocControl control, Point at)
        {
            // OnMouseClick is protected, so TestData.Raise invokes it by name with one left click
            // at the point.
            TestData.Raise(control.MapView, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0));
        }

        private static void AssertOnlyReachDrawn(ResultMapWithTocControl control)
        {
            using (var map = TestData.Render(control.MapView))
            {
                // In these tests a black outline marks a node and blue marks the reach, so no
                // black with some blue means only the reach is drawn.
                Assert.Null(TestData.Spot(map, Color.Black));
                Assert.NotNull(TestData.Spot(map, Color.Blue));
            }
        }
    }
}
