namespace LANNOLOR.Chart.Map.ResultMapWithToc
{
    using System.Collections.Generic;
    using System.Linq;
    using ResultMapViewThinkgeo;
    using ResultMapViewThinkgeo.BackgroundLayers;
    using LANNOLOR.ResultPresenter.ResultDataService.Interface;
    using TOC.Interface;

    /// <summary>
    /// Class ResultLayerStyleEx.
    /// </summary>
    public static class ResultLayerStyleEx
    {
        /// <summary>
        /// Gets the matched.
        /// </summary>
        /// <param name="stylesInToc">The styles in toc.</param>
        /// <param name="candidateTsItemSets">The candidate ts item sets.</param>
        /// <param name="file">The file.</param>
        /// <returns>IList&lt;ResultStyleAppearance&gt;.</returns>
        public static IList<ResultStyleAppearance> GetMatched(this IEnumerable<IStyleAppearance> stylesInToc, IList<TsItemSet> candidateTsItemSets, string file)
        {
            // Cross-joins each candidate item set with every result entry, so an entry matching
            // several item sets is listed once per match; duplicates are kept.
            var styles = candidateTsItemSets.SelectMany(ti => stylesInToc.OfType<ResultStyleAppearance>(), (ti, style) => new { ti, style }).Where(e => e.style.TocSource.Equals(file, System.StringComparison.OrdinalIgnoreCase) && Match(e.ti, e.style)).Select(e => e.style).ToList();
            return styles;
        }

        /// <summary>
        /// Gets the matched.
        /// </summary>
        /// <param name="stylesInToc">The styles in toc.</param>
        /// <param name="file">The file.</param>
        public static IList<ResultStyleAppearance> GetMatched(this IEnumerable<IStyleAppearance> stylesInToc, string file)
        {
            // Compares file paths without regard to case; entries of other types are skipped.
            var styles = stylesInToc.OfType<ResultStyleAppearance>().Where(style => style.TocSource.Equals(file, System.StringComparison.OrdinalIgnoreCase)).ToList();
            return styles;
        }

        /// <summary>
        /// Match the specified ti.
        /// </summary>
        /// <param name="itemSet">The ti.</param>
        /// <param name="style">The style.</param>
        /// <returns><c>true</c> if quantity and network type match, <c>false</c> otherwise.</returns>
        public static bool Match(this TsItemSet itemSet, ResultStyleAppearance style)
        {
            // Matches on the quantity item and network type only; unit and other quantity details
            // are not compared.
            var resultLayer = style.GetResultLayer();
            return resultLayer.QType.EumQuantity.Item == itemSet.Q.EumQuantity.Item && resultLayer.LayerType == itemSet.NetType;
        }

        /// <summary>
        /// Gets the inside layers.
        /// </summary>
        /// <param name="stylesInToc">The styles in toc.</param>
        /// <param name="visibleOnly">if set to <c>true</c> [visible only].</param>
        /// <returns>ResultLayerList.</returns>
        public static ResultLayerList GetInsideLayers(this IEnumerable<IStyleAppearance> stylesInToc, bool visibleOnly = false)
        {
            var layerSet = new ResultLayerList();

            // Entries that are not result entries are skipped; with visibleOnly the hidden ones
            // are left out as well.
            layerSet.AddRange(stylesInToc.Select(style => style as ResultStyleAppearance).Where(rStyle => rStyle != null && (!visibleOnly || rStyle.Visible)).Select(rStyle => rStyle.GetResultLayer()));
            return layerSet;
        }

        /// <summary>
        /// Gets the back layers.
        /// </summary>
        /// <param name="stylesInToc">The styles in toc.</param>
        /// <param name="visibleOnly">if set to <c>true</c> [visible only].</param>
        public static IList<BackgroundLayer> GetBackLayers(this IEnumerable<IStyleAppearance> stylesInToc, bool visibleOnly = false)
        {
            var layerSet = new List<BackgroundLayer>();

            // Calls GetBackGroudLayer, which writes the legend settings back into each layer
            // before it is listed.
            layerSet.AddRange(stylesInToc.Select(style => style as BackLayerAppearance).Where(rStyle => rStyle != null && (!visibleOnly || rStyle.Visible)).Select(rStyle => rStyle.GetBackGroudLayer()));
            return layerSet;
        }

        /// <summary>
        /// Creates the final result layers.
        /// </summary>
        /// <param name="layerSet">The layer set.</param>
        public static IList<ResultStyleAppearance> CreateStyleList(this ResultLayerList layerSet)
        {
            var styleSet = new List<ResultStyleAppearance>();
            var resultFiles = ResultContainer.Instance.ResultFiles;
            // Layers without a classified style get no legend entry, so the result can be shorter
            // than the input.
            foreach (var layer in (List<ResultLayer>)layerSet)
            {
                if (layer.ClassifiedStyle == null)
                {
                    continue;
                }

                // Each layer must name a source file known to the result container, because its
                // path becomes the entry's source.
                var resultFile = resultFiles.GetResultFile(layer.SourceFileId);

                var style = new ResultStyleAppearance(layer, resultFile.ResultFilePath);

                styleSet.Add(style);
            }

            // The list is reversed so the last layer comes first, e.g. layers A, B, C give entries
            // C, B, A.
            styleSet.Reverse();
            return styleSet;
        }

        /// <summary>
        /// Creates the style appearance.
        /// </summary>
        /// <param name="layer">The layer.</param>
        public static ResultStyleAppearance CreateStyleAppearance(this ResultLayer layer)
        {
            var layerSet = new ResultLayerList { layer };

            // Null when the layer has no classified style, since it is then skipped.
            return CreateStyleList(layerSet).FirstOrDefault();
        }
    }
}
