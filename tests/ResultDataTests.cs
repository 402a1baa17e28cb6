/*
 * Opens result text through TestData.Open and checks what ResultContainer records. Each open gets
 * the next SourceId, and item sets are listed in file order with every set marked as contained.
 * Malformed text makes the open throw a FormatException that starts with "line N:", and the
 * container's file count stays as it was.
 */
using System;
using System.Linq;
using LANNOLOR.ResultPresenter.ResultDataService.Interface;
using Xunit;

namespace Tests
{
    /// <summary>Reading result files: source ids, item sets and the errors of bad lines.</summary>
    public class ResultDataTests
    {
        [Fact]
        public void OpenGivesTheNextSourceIdAndEveryItemSet()
        {
            var first = TestData.Open();
            var second = TestData.Open();
            Assert.Equal(first.SourceId + 1, second.SourceId);
            Assert.Equal(new[] { "Node WaterLevel", "Node Flooding", "Reach Discharge" },
                second.DataTypesContained.Keys.Select(k => k.NetType + " " + k.Q.EumQuantity.Item));
            // The Values flags say whether each item set is still contained; a fresh open must
            // mark every one true.
            Assert.DoesNotContain(false, second.DataTypesContained.Values);
        }

        [Fact]
        public void SeriesOneValueShortFailsWithItsLineNumber()
        {
            // The count is taken first so that the check afterwards proves the failed open added
            // no file.
            var count = ResultContainer.Instance.ResultFiles.Count;
            var error = Assert.Throws<FormatException>(() => TestData.Open(TestData.Sample.Replace("R1;5;6;7", "R1;5;6")));
            Assert.StartsWith("line 10:", error.Message);
            Assert.Equal(count, ResultContainer.Instance.ResultFiles.Count);
        }

        [Fact]
        public void BadRecordsFailOpenAtTheirLine()
        {
            var s = TestData.Sample;
            // Each tuple pairs faulty text with the line number the error must report. The third
            // is a standalone three-line text whose error falls on its first line.
            foreach (var bad in new[]
            {
                Tuple.Create(s.Replace("N2;3;2;1", "N9;3;2;1"), 7),
                Tuple.Create(s.Replace("N1;1;2;3", "N1;1;x;3"), 6),
                Tuple.Create("SERIES;Node;Flooding;N1;1\nTIMES;2026-01-01 00:00\nELEMENT;Node;N1;0 0\n", 1),
                Tuple.Create(s.Replace("N2;100 100", "N2;100 100;0 0"), 4),
            })
            {
                // Assert.Throws fails the test at the first case that does not throw, so later
                // cases run only while earlier ones pass.
                Assert.StartsWith("line " + bad.Item2 + ":", Assert.Throws<FormatException>(() => TestData.Open(bad.Item1)).Message);
            }
        }
    }
}
