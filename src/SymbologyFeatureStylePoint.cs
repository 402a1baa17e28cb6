namespace LANNOLOR.Chart.Map.ResultMapWithToc
{
    using System;
    using System.Drawing;
    using Color = System.Drawing.Color;

    using MapSuite.UserControls.Symbology.Data.Interface;

    using ThinkGeo.MapSuite.Core;

    /// <summary>
    /// Class SymbologyFeatureStylePoint.
    /// Implements the <see cref="LANNOLOR.Chart.Map.ResultMapWithToc.SymbologyFeatureStyleBase" />
    /// Implements the <see cref="LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface.ISymbologyPointFeatureStyle" />
    /// </summary>
    /// <seealso cref="LANNOLOR.Chart.Map.ResultMapWithToc.SymbologyFeatureStyleBase" />
    /// <seealso cref="LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface.ISymbologyPointFeatureStyle" />
    [Serializable]
    public class SymbologyFeatureStylePoint : SymbologyFeatureStyleBase, ISymbologyPointFeatureStyle
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SymbologyFeatureStylePoint"/> class.
        /// </summary>
        public SymbologyFeatureStylePoint()
        {
            // The feature type is fixed at construction so point styles are told apart through the
            // base type.
            FeatureType = FeatureType.Point;
        }

        /// <summary>
        /// Gets or sets the symbol style.
        /// </summary>
        /// <value>The symbol style.</value>
        public SymbolStyle SymbolStyle { get; set; }

        /// <summary>
        /// Gets or sets the size of the point.
        /// </summary>
        /// <value>The size of the point.</value>
        public float PointSize { get; set; }

        /// <summary>
        /// Gets or sets the outline thickness.
        /// </summary>
        /// <value>The outline thickness.</value>
        public float OutlineThickness { get; set; }

        /// <summary>
        /// Gets or sets the point style.
        /// </summary>
        /// <value>The point style.</value>
        public PointSymbolType PointStyle { get; set; }

        /// <summary>
        /// Gets or sets the bitmap.
        /// </summary>
        /// <value>The bitmap.</value>
        public ISymbologyPointBitmap Bitmap { get; set; }
    }
}
