using System.Collections.Generic;
using LANNOLOR.ResultPresenter.ResultDataService.Interface;
using ThinkGeo.MapSuite.Core;

namespace LANNOLOR.Chart.Map.ResultMapViewThinkgeo
{
    /// <summary>
    /// One item set of a result file as the map draws it: its values' range and class breaks.
    /// </summary>
    public class ResultLayer
    {
        /// <summary>
        /// How the layer is classified.
        /// </summary>
        public enum SymbolClassifiedType
        {
            SingleSymbol,
            ClassBreak
        }

        /// <summary>
        /// Gets or sets the item set drawn.
        /// </summary>
        public TsItemSet ItemSet { get; set; }

        /// <summary>
        /// Gets or sets the mode, carried unchanged for the host.
        /// </summary>
        public int Mode { get; set; }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the alias.
        /// </summary>
        public string Alias { get; set; }

        /// <summary>
        /// Gets or sets a value telling whether the layer is drawn.
        /// </summary>
        public bool Visible { get; set; }

        /// <summary>
        /// Gets or sets the element kind.
        /// </summary>
        public NetElementType LayerType { get; set; }

        /// <summary>
        /// Gets or sets the quantity.
        /// </summary>
        public TsQuantity QType { get; set; }

        /// <summary>
        /// Gets or sets the source id of the result file.
        /// </summary>
        public int SourceFileId { get; set; }

        /// <summary>
        /// Gets or sets the smallest value over all steps.
        /// </summary>
        public double ValueMin { get; set; }

        /// <summary>
        /// Gets or sets the largest value over all steps.
        /// </summary>
        public double ValueMax { get; set; }

        /// <summary>
        /// Gets or sets the classification.
        /// </summary>
        public SymbolClassifiedType SymbologyType { get; set; }

        /// <summary>
        /// Gets or sets the class breaks.
        /// </summary>
        public ClassBreakStyle ClassifiedStyle { get; set; }
    }

    /// <summary>
    /// Result layers, index 0 on top.
    /// </summary>
    public class ResultLayerList : List<ResultLayer>
    {
    }

    /// <summary>
    /// Asks for an item set of a file to be shown as a result layer.
    /// </summary>
    public class ResultMapLayer
    {
        /// <summary>
        /// Gets or sets the result file.
        /// </summary>
        public TsFileProperties File { get; set; }

        /// <summary>
        /// Gets or sets the item set.
        /// </summary>
        public TsItemSet Type { get; set; }

        /// <summary>
        /// Gets or sets the mode, carried unchanged.
        /// </summary>
        public int Mode { get; set; }

        /// <summary>
        /// Gets or sets the alias shown instead of the title.
        /// </summary>
        public string Alias { get; set; }

        /// <summary>
        /// Gets or sets the source id of the file.
        /// </summary>
        public int SourceId { get; set; }
    }
}
