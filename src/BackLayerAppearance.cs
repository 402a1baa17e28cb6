namespace LANNOLOR.Chart.Map.ResultMapWithToc
{
    using System.IO;
    using Chart.Map.ResultMapViewThinkgeo.BackgroundLayers;
    using MapSuite.UserControls.Symbology.Data.Interface;
    using TOC.Interface;
    using Chart.TOC;
    using ThinkGeo.MapSuite.Core;

    /// <summary>
    /// Class BackLayerAppearance.
    /// Implements the <see cref="LANNOLOR.Chart.TOC.StyleAppearance" />
    /// </summary>
    /// <seealso cref="LANNOLOR.Chart.TOC.StyleAppearance" />
    public class BackLayerAppearance : StyleAppearance
    {
        /// <summary>
        /// The layer
        /// </summary>
        private readonly BackgroundLayer _layer;

        /// <summary>
        /// Gets or sets the type of the layer.
        /// </summary>
        /// <value>The type of the layer.</value>
        public CustomerLayerCatogary LayerType { get; set; }

        /// <summary>
        /// Gets or sets the data source.
        /// </summary>
        /// <value>The data source.</value>
        public ISymbologyUIControlData DataSource { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="BackLayerAppearance"/> class.
        /// </summary>
        /// <param name="layer">The layer.</param>
        public BackLayerAppearance(BackgroundLayer layer = null)
        {
            // A legend entry starts visible and removable; with a layer, AssignStyle then
            // overwrites Visible with the layer's own flag.
            Visible = true;
            AllowRemoveFromToc = true;
            _layer = layer;
            // Without a layer the entry keeps no source, name or style, and GetBackGroudLayer
            // would dereference the null layer.
            if (layer == null)
            {
                return;
            }

            // The full path serves as both source and group, so entries from one file group
            // together; the shown name is only the file name, e.g. "C:\maps\pipes.tab" shows as
            // "pipes.tab".
            TocSource = layer.Path;
            TocGroupName = layer.Path;
            Name = Path.GetFileName(layer.Path);
            Title = Path.GetFileName(layer.Path);

            // Runs last so the style copy sees the layer set above.
            AssignStyle(layer);
        }

        /// <summary>
        /// Gets the back ground layer.
        /// </summary>
        /// <returns>BackgroundLayer.</returns>
        public BackgroundLayer GetBackGroudLayer()
        {
            // Only MapInfo layers carry editable symbology; other layer types get back just their
            // visibility.
            if (_layer.LayerType == BackLayerType.MapInfo)
            {
                // The legend shape type decides both the layer's file shape and which of its three
                // styles receives the settings; Unknown writes no style.
                switch (ShapeType)
                {
                    case ShapeType.Point:
                        _layer.ShapeType = ShapeFileType.Point;
                        StyleConverter.AssignTo(this, _layer.PointStyle);
                        break;

                    case ShapeType.Line:
                        _layer.ShapeType = ShapeFileType.Polyline;
                        StyleConverter.AssignTo(this, _layer.LineStyle);
                        break;

                    case ShapeType.Area:
                        _layer.ShapeType = ShapeFileType.Polygon;
                        StyleConverter.AssignTo(this, _layer.AreaStyle);
                        break;
                }
            }

            // Visibility is copied back for every layer type, and the same layer instance is
            // returned, not a copy.
            _layer.Visible = Visible;
            return _layer;
        }

        /// <summary>
        /// Assign style.
        /// </summary>
        /// <param name="layer">The layer.</param>
        private void AssignStyle(BackgroundLayer layer)
        {
            // Reverse of GetBackGroudLayer: the layer's file shape picks the style read into this
            // entry; other shape types leave the style untouched.
            if (layer.LayerType == BackLayerType.MapInfo)
            {
                switch (layer.ShapeType)
                {
                    case ShapeFileType.Point:
                        StyleConverter.AssignTo(layer.PointStyle, this);
                        break;

                    case ShapeFileType.Polyline:
                        StyleConverter.AssignTo(layer.LineStyle, this);
                        break;

                    case ShapeFileType.Polygon:
                        StyleConverter.AssignTo(layer.AreaStyle, this);
                        break;
                }
            }

            // Tile layers have no vector shapes, so the shape type is forced to Unknown and
            // GetBackGroudLayer will write no style for them.
            if (layer.LayerType == BackLayerType.TileImage || layer.LayerType == BackLayerType.TileNoCache)
            {
                ShapeType = ShapeType.Unknown;
            }

            // Set last so the layer's visibility wins over the default set in the constructor.
            Visible = layer.Visible;
        }
    }
}
