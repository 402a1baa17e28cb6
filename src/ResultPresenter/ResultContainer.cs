using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using ThinkGeo.MapSuite.Core;

namespace LANNOLOR.ResultPresenter.ResultDataService.Interface
{
    /// <summary>
    /// Holds the open result files.
    /// </summary>
    public class ResultContainer
    {
        private int _lastSourceId;

        /// <summary>
        /// Gets the one container.
        /// </summary>
        public static ResultContainer Instance { get; } = new ResultContainer();

        /// <summary>
        /// Gets the open result files.
        /// </summary>
        public ResultFileList ResultFiles { get; } = new ResultFileList();

        /// <summary>
        /// Reads a result file, gives it the next source id and adds it to the open files.
        /// </summary>
        public TsFileProperties Open(string path)
        {
            var file = new ResultFile { ResultFilePath = path };
            var lines = File.ReadAllLines(path);
            for (int i = 0; i < lines.Length; i++)
            {
                var line = lines[i].Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }

                try
                {
                    ReadRecord(file, line.Split(';').Select(f => f.Trim()).ToArray());
                }
                catch (Exception ex) when (ex is FormatException || ex is OverflowException)
                {
                    throw new FormatException("line " + (i + 1) + ": " + ex.Message, ex);
                }
            }

            file.SourceId = ++_lastSourceId;
            ResultFiles.Add(file);
            return new TsFileProperties
            {
                FilePath = path,
                SourceId = file.SourceId,
                DataTypesContained = file.ItemSets.ToDictionary(s => s, s => true)
            };
        }

        private static void ReadRecord(ResultFile file, string[] f)
        {
            switch (f[0])
            {
                case "TIMES":
                    if (file.Times.Count > 0 || f.Length < 2)
                    {
                        throw new FormatException("one TIMES record with at least one time expected");
                    }

                    file.Times.AddRange(f.Skip(1).Select(t => DateTime.Parse(t, CultureInfo.InvariantCulture)));
                    break;
                case "ELEMENT":
                    var type = ParseType(f);
                    int count = f.Length - 3;
                    if (type == NetElementType.Node ? count != 1 : count < (type == NetElementType.Reach ? 2 : 3))
                    {
                        throw new FormatException("wrong number of points for " + type);
                    }

                    var element = new ResultElement { Type = type, Id = f[2] };
                    element.Points.AddRange(f.Skip(3).Select(ParsePoint));
                    file.Elements.Add(element);
                    break;
                case "SERIES":
                    if (file.Times.Count == 0)
                    {
                        throw new FormatException("SERIES before TIMES");
                    }

                    var netType = ParseType(f);
                    if (f.Length < 4 || !file.Elements.Any(e => e.Type == netType && e.Id == f[3]))
                    {
                        throw new FormatException("unknown element");
                    }

                    if (f.Length - 4 != file.Times.Count)
                    {
                        throw new FormatException(file.Times.Count + " values expected, " + (f.Length - 4) + " found");
                    }

                    var itemSet = file.ItemSets.FirstOrDefault(s => s.NetType == netType && s.Q.EumQuantity.Item == f[2]);
                    if (itemSet == null)
                    {
                        itemSet = new TsItemSet { NetType = netType, Q = new TsQuantity { EumQuantity = new EumQuantity { Item = f[2] } } };
                        file.ItemSets.Add(itemSet);
                    }

                    file.Series.Add(new ResultSeries
                    {
                        ItemSet = itemSet,
                        ElementId = f[3],
                        Values = f.Skip(4).Select(ParseNumber).ToArray()
                    });
                    break;
                default:
                    throw new FormatException("unknown record '" + f[0] + "'");
            }
        }

        private static NetElementType ParseType(string[] f)
        {
            NetElementType type;
            if (f.Length < 3 || !Enum.TryParse(f[1], out type) || !Enum.IsDefined(typeof(NetElementType), type))
            {
                throw new FormatException("bad element type");
            }

            return type;
        }

        private static PointShape ParsePoint(string text)
        {
            var xy = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (xy.Length != 2)
            {
                throw new FormatException("bad point '" + text + "'");
            }

            return new PointShape(ParseNumber(xy[0]), ParseNumber(xy[1]));
        }

        private static double ParseNumber(string text)
        {
            return double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// The list of open result files.
    /// </summary>
    public class ResultFileList : List<ResultFile>
    {
        /// <summary>
        /// Gets the file with the given source id, or null.
        /// </summary>
        public ResultFile GetResultFile(int sourceId)
        {
            return Find(f => f.SourceId == sourceId);
        }
    }

    /// <summary>
    /// One result file read into memory.
    /// </summary>
    public class ResultFile
    {
        /// <summary>
        /// Gets or sets the path the file was opened with.
        /// </summary>
        public string ResultFilePath { get; set; }

        /// <summary>
        /// Gets or sets the source id the container gave the file.
        /// </summary>
        public int SourceId { get; set; }

        /// <summary>
        /// Gets the time steps.
        /// </summary>
        public List<DateTime> Times { get; } = new List<DateTime>();

        /// <summary>
        /// Gets the item sets in order of first appearance.
        /// </summary>
        public List<TsItemSet> ItemSets { get; } = new List<TsItemSet>();

        /// <summary>
        /// Gets the elements with their geometry.
        /// </summary>
        public List<ResultElement> Elements { get; } = new List<ResultElement>();

        /// <summary>
        /// Gets the time series.
        /// </summary>
        public List<ResultSeries> Series { get; } = new List<ResultSeries>();

        /// <summary>
        /// Gets the series of the item set with the same element kind and quantity.
        /// </summary>
        public IEnumerable<ResultSeries> GetSeries(TsItemSet itemSet)
        {
            return Series.Where(s => s.ItemSet.NetType == itemSet.NetType
                && s.ItemSet.Q.EumQuantity.Item == itemSet.Q.EumQuantity.Item);
        }
    }

    /// <summary>
    /// One network element and its geometry.
    /// </summary>
    public class ResultElement
    {
        /// <summary>
        /// Gets or sets the element kind.
        /// </summary>
        public NetElementType Type { get; set; }

        /// <summary>
        /// Gets or sets the element id.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Gets the points: one for a node, a line for a reach, a ring for an area.
        /// </summary>
        public List<PointShape> Points { get; } = new List<PointShape>();
    }

    /// <summary>
    /// The values of one quantity on one element, one per time.
    /// </summary>
    public class ResultSeries
    {
        /// <summary>
        /// Gets or sets the item set.
        /// </summary>
        public TsItemSet ItemSet { get; set; }

        /// <summary>
        /// Gets or sets the element id.
        /// </summary>
        public string ElementId { get; set; }

        /// <summary>
        /// Gets or sets the values, one per time.
        /// </summary>
        public double[] Values { get; set; }
    }
}
