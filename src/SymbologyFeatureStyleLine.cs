namespace LANNOLOR.Chart.Map.ResultMapWithToc
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using Color = System.Drawing.Color;

    using MapSuite.UserControls.Symbology.Data.Interface;

    using ThinkGeo.MapSuite.Core;

    /// <summary>
    /// Class SymbologyFeatureStyleLine.
    /// Implements the <see cref="LANNOLOR.Chart.Map.ResultMapWithToc.SymbologyFeatureStyleBase" />
    /// Implements the <see cref="LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface.ISymbologyPolylineFeatureStyle" />
    /// </summary>
    /// <seealso cref="LANNOLOR.Chart.Map.ResultMapWithToc.SymbologyFeatureStyleBase" />
    /// <seealso cref="LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface.ISymbologyPolylineFeatureStyle" />
    [Serializable]
    public class SymbologyFeatureStyleLine : SymbologyFeatureStyleBase, ISymbologyPolylineFeatureStyle
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SymbologyFeatureStyleLine"/> class.
        /// </summary>
        public SymbologyFeatureStyleLine()
        {
            // The feature type is fixed at construction so line styles are told apart through the
            // base type.
            FeatureType = FeatureType.Line;
        }

        /// <summary>
        /// Gets or sets the line thickness.
        /// </summary>
        /// <value>The line thickness.</value>
        public float LineThickness { get; set; }

        /// <summary>
        /// Gets or sets the line style.
        /// </summary>
        /// <value>The line style.</value>
        public LineDashStyle LineStyle { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [draw direction arrow].
        /// </summary>
        /// <value><c>true</c> if [draw direction arrow]; otherwise, <c>false</c>.</value>
        public bool DrawDirectionArrow { get; set; }

        /// <summary>
        /// Gets or sets the position of the arrow.
        /// </summary>
        /// <value>The position of the arrow.</value>
        public PositionOfArrow PositionOfArrow { get; set; }

        /// <summary>
        /// Gets or sets the get all positions arrows.
        /// </summary>
        /// <value>The get all positions arrows.</value>
        public List<PositionOfArrow> GetPostionArrowSources { get; set; }
    }
}
