/*
 * Makes edits through the TOC tree and checks that they reach the map or the host. The edits are a
 * double-click on a legend class, the entry and group check boxes, context menu items and a drop
 * on the tree. Tree nodes are found by Tag, which holds the entry or category object. The map is
 * checked by rendering it with the AddLayerTests helpers.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LANNOLOR.Chart.Map.ResultMapWithToc;
using LANNOLOR.Chart.TOC.Interface;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Job 7: edits made in the table of contents reach the map and the host.
    /// </summary>
    public class TableOfContentTests
    {
        /// <summary>
        /// Flattens a tree depth-first, listing each item before its descendants.
        /// </summary>
        private static IEnumerable<T> All<T>(IEnumerable<T> items, System.Func<T, System.Collections.IEnumerable> children)
        {
            return items.SelectMany(i => new[] { i }.Concat(All(children(i).Cast<T>(), children)));
        }

        private static TreeNode Node(TreeView tree, object tag)
        {
            // First throws when no node carries the tag; Equals also copes with nodes whose Tag is
            // null.
            return All(tree.Nodes.Cast<TreeNode>(), n => n.Nodes).First(n => Equals(n.Tag, tag));
        }

        private static void Menu(TreeView tree, object tag, string item)
        {
            // The menu acts on the selected node, so the node is selected before the click. Find
            // with false searches only the top-level menu items.
            tree.SelectedNode = Node(tree, tag);
            tree.ContextMenuStrip.Items.Find(item, false)[0].PerformClick();
        }

        [Fact]
        public void ColourChosenForALegendClassRedrawsTheResultLayer()
        {
            var control = TestData.Control(TestData.Open(), "WaterLevel");
            var tree = TestData.Tree(control);
            var category = control.GetMapLayers().Single().MapSuiteSymbology.SpecifiedSymbols[0];
            category.SymbolFeature.FillColor = Color.Lime;
            // Changing the category's colour by itself does not redraw the layer; that happens
            // only after the dialog is confirmed.
            Assert.False(AddLayerTests.Draws(control, Color.Lime));
            // Registered before the double-click is raised, so that the dialog it opens is
            // confirmed through its nested OK button.
            TestData.OnDialog(f => All(f.Controls.Cast<Control>(), c => c.Controls).OfType<Button>().First(b => b.Text == "OK").PerformClick());
            TestData.Raise(tree, "OnNodeMouseDoubleClick", new TreeNodeMouseClickEventArgs(Node(tree, category), MouseButtons.Left, 2, 0, 0));
            Assert.True(AddLayerTests.Draws(control, Color.Lime));
        }

        [Fact]
        public void UncheckingABackgroundEntryOrItsGroupHidesItsImage()
        {
            var control = TestData.Control(TestData.Open(), "WaterLevel");
            AddLayerTests.Add(control, 2, AddLayerTests.Png(Color.Magenta), AddLayerTests.Extent);
            var entry = (BackLayerAppearance)control.GetMapLayers().Last();
            var layer = entry.GetBackGroudLayer();
            var node = Node(TestData.Tree(control), entry);
            // The check box writes straight to the layer's Visible flag.
            node.Checked = false;
            Assert.False(layer.Visible);
            Assert.False(AddLayerTests.Draws(control, Color.Magenta));
            node.Checked = true;
            Assert.True(layer.Visible);
            // Unchecking the group hides the child again even though the child itself was just
            // rechecked.
            node.Parent.Checked = false;
            Assert.False(layer.Visible);
        }

        [Fact]
        public void UncheckingAResultEntryOrItsGroupHidesItsElements()
        {
            var control = TestData.Control(TestData.Open(), "Discharge", "WaterLevel");
            var node = Node(TestData.Tree(control), control.GetMapLayers().First(l => l.Title == "WaterLevel"));
            node.Checked = false;
            // WaterLevel's red disappears, while blue still comes from the Discharge reach.
            Assert.False(AddLayerTests.Draws(control, Color.Red));
            Assert.True(AddLayerTests.Draws(control, Color.Blue));
            node.Parent.Checked = false;
            Assert.False(AddLayerTests.Draws(control, Color.Blue));
            node.Parent.Checked = true;
            // Rechecking the group brings back WaterLevel even though its own entry had been
            // unchecked.
            Assert.True(AddLayerTests.Draws(control, Color.Red));
            Assert.True(AddLayerTests.Draws(control, Color.Blue));
        }

        [Fact]
        public void RemovingEntriesDropsTheirLayersFromTheMap()
        {
            var control = TestData.Control(TestData.Open(), "WaterLevel");
            AddLayerTests.Add(control, 2, AddLayerTests.Png(Color.Magenta), AddLayerTests.Extent);
            var tree = TestData.Tree(control);
            var entries = control.GetMapLayers().ToList();
            Menu(tree, entries[0], "menuRemove");
            Assert.False(AddLayerTests.Draws(control, Color.Blue));
            // Removing the image entry empties the background manager, and with the result entry
            // already gone no entries remain.
            Menu(tree, entries[1], "menuRemove");
            Assert.Equal(0, control.MapView.BackLayersMng.BackLayerCount);
            Assert.Empty(control.GetMapLayers());
        }

        [Fact]
        public void MovingEntriesChangesWhichLayerDrawsOnTop()
        {
            var control = TestData.Control(TestData.Open(), "WaterLevel", "Flooding");
            AddLayerTests.Add(control, 2, AddLayerTests.Png(Color.Yellow), AddLayerTests.Extent);
            AddLayerTests.Add(control, 2, AddLayerTests.Png(Color.Cyan), AddLayerTests.Extent);
            var tree = TestData.Tree(control);
            // The list is top first: Flooding, WaterLevel, the cyan image, then the yellow image.
            var entries = control.GetMapLayers().ToList();
            var before = TestData.Render(control.MapView);
            // With both images on the same extent, cyan covers yellow, and red is not seen.
            Assert.Null(TestData.Spot(before, Color.Yellow));
            Assert.Null(TestData.Spot(before, Color.Red));
            // Yellow moves up above cyan and Flooding moves down below WaterLevel. Cyan is then
            // covered and red shows, so the higher entry draws on top.
            Menu(tree, entries[3], "menuMoveUp");
            Menu(tree, entries[0], "menuMoveDown");
            var after = TestData.Render(control.MapView);
            Assert.Null(TestData.Spot(after, Color.Cyan));
            Assert.NotNull(TestData.Spot(after, Color.Red));
        }

        [Fact]
        public void TargetMenuAndDropsOnTheTreeReachTheHost()
        {
            var control = TestData.Control(TestData.Open(), "WaterLevel");
            var tree = TestData.Tree(control);
            IStyleAppearance added = null;
            DragEventArgs dropped = null;
            // The host handlers capture what the events pass on, so that the same instances can be
            // compared below.
            control.OnAddItem += (s, e) => added = e;
            control.OnDroppedObject += (s, e) => dropped = e;
            var entry = control.GetMapLayers().Single();
            Menu(tree, entry, "menuTarget");
            // Any data and effect values will do here; the test only checks that the same args
            // object reaches OnDroppedObject.
            var args = new DragEventArgs(new DataObject("x"), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);
            TestData.Raise(tree, "OnDragDrop", args);
            Assert.Same(entry, added);
            Assert.Same(args, dropped);
        }
    }
}
