namespace LANNOLOR.Chart.Map.ResultMapWithToc
{
    using System;
    using System.Drawing;

    using MapSuite.UserControls.Symbology.Data.Interface;

    using ThinkGeo.MapSuite.Core;
    using Color = System.Drawing.Color;

    /// <summary>
    /// Class SymbologyFeatureStyleArea.
    /// Implements the <see cref="LANNOLOR.Chart.Map.ResultMapWithToc.SymbologyFeatureStyleBase" />
    /// Implements the <see cref="LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface.ISymbologyPolygonFeatureStyle" />
    /// </summary>
    /// <seealso cref="LANNOLOR.Chart.Map.ResultMapWithToc.SymbologyFeatureStyleBase" />
    /// <seealso cref="LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface.ISymbologyPolygonFeatureStyle" />
    [Serializable]
    public class SymbologyFeatureStyleArea : SymbologyFeatureStyleBase, ISymbologyPolygonFeatureStyle
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SymbologyFeatureStyleArea"/> class.
        /// </summary>
        public SymbologyFeatureStyleArea()
        {
            // The feature type is fixed at construction so area styles are told apart from point
            // and line styles through the base type.
            FeatureType = FeatureType.Area;
        }

        /// <summary>
        /// Gets or sets the thickness of the line.
        /// </summary>
        /// <value>The thickness of the line.</value>
        public float LineThickness { get; set; }

        /// <summary>
        /// Gets or sets the outline style.
        /// </summary>
        /// <value>The outline style.</value>
        public LineDashStyle OutlineStyle { get; set; }
    }
}
