/*
 * Checks the extension methods that filter lists of TOC entries, together with the control's
 * reaction to changed or removed result files. GetMatched selects result entries by file path, or
 * by item set and path. GetInsideLayers and GetBackLayers split result and background entries and
 * can filter for visibility. UpdateTsFileProperties and UpdateTsFileRemoved each return the number
 * of entries left, not the number dropped.
 */
using System.Linq;
using LANNOLOR.Chart.Map.ResultMapViewThinkgeo;
using LANNOLOR.Chart.Map.ResultMapViewThinkgeo.BackgroundLayers;
using LANNOLOR.Chart.Map.ResultMapWithToc;
using LANNOLOR.Chart.TOC.Interface;
using LANNOLOR.ResultPresenter.ResultDataService.Interface;
using Xunit;

namespace Tests
{
    /// <summary>Finding, building and listing the TOC entries of result and background layers.</summary>
    public class ResultLayerStyleExTests
    {
        [Fact]
        public void FileChangesDropTheMatchingResultEntriesOnly()
        {
            var file = TestData.Open();
            var control = TestData.Control(file, "WaterLevel", "Flooding", "Discharge");
            // The path is upper-cased, and the matches below must hold even so.
            var path = file.FilePath.ToUpperInvariant();
            var entries = control.GetMapLayers().Concat(new[] { new BackLayerAppearance(new BackgroundLayer { Path = path }) }).ToList();
            // There are four entries, but the background entry that has the same path is not
            // counted, which gives 3.
            Assert.Equal(3, entries.GetMatched(path).Count);
            var level = TestData.Item(file, "WaterLevel").Type;
            // The first two sets are both Node WaterLevel, and the Reach set matches nothing. Two
            // titles come back, so duplicates are kept, with one match per set.
            var sets = new[] { level, new TsItemSet { NetType = NetElementType.Node, Q = level.Q }, new TsItemSet { NetType = NetElementType.Reach, Q = level.Q } };
            Assert.Equal(new[] { "WaterLevel", "WaterLevel" }, entries.GetMatched(sets, path).Select(m => m.Title));
            file.DataTypesContained[TestData.Item(file, "Flooding").Type] = false;
            file.FilePath = path;
            // Three entries minus the dropped Flooding entry leaves 2, which is the value
            // returned.
            Assert.Equal(2, control.UpdateTsFileProperties(file));
            Assert.Equal(new[] { "Discharge", "WaterLevel" }, control.GetMapLayers().Select(s => s.Title));
            // The file is removed and 0 is returned, because each remaining entry came from this
            // file.
            Assert.Equal(0, control.UpdateTsFileRemoved(file));
        }

        [Fact]
        public void StyleListIsReversedAndListsHonourVisibility()
        {
            var file = TestData.Open();
            var view = new ResultMapView();
            // The middle ResultLayer has no item and is left out. The list is reversed, so the
            // last layer comes first.
            var styles = new ResultLayerList { view.InitializeResult(TestData.Item(file, "WaterLevel")), new ResultLayer(), view.InitializeResult(TestData.Item(file, "Discharge")) }.CreateStyleList();
            Assert.Equal(new[] { "Discharge", "WaterLevel" }, styles.Select(s => s.Title));
            Assert.Equal(file.FilePath, styles[1].TocSource);
            styles[0].Visible = false;
            // The entries are hidden Discharge, WaterLevel, a hidden background and a visible
            // background, so each visible-only call finds one entry.
            var entries = styles.Concat<IStyleAppearance>(new[] { new BackLayerAppearance(new BackgroundLayer { Visible = false }), new BackLayerAppearance(new BackgroundLayer()) }).ToList();
            Assert.Equal("WaterLevel", entries.GetInsideLayers(true).Single().Title);
            Assert.Equal(2, entries.GetInsideLayers().Count);
            Assert.Single(entries.GetBackLayers(true));
            Assert.Equal(2, entries.GetBackLayers().Count);
        }
    }
}
