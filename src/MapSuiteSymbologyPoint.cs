namespace LANNOLOR.Chart.Map.ResultMapWithToc
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using Color = System.Drawing.Color;

    using MapSuite.UserControls.Symbology.Data.Interface;

    using ThinkGeo.MapSuite.Core;

    /// <summary>
    /// Class MapSuiteSymbologyPoint.
    /// Implements the <see cref="LANNOLOR.Chart.Map.ResultMapWithToc.MapSuiteSymbologyBase" />
    /// Implements the <see cref="LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface.ISymbologyPointDefaultSetting" />
    /// Implements the <see cref="LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface.ISymbologyUIControlData" />
    /// </summary>
    /// <seealso cref="LANNOLOR.Chart.Map.ResultMapWithToc.MapSuiteSymbologyBase" />
    /// <seealso cref="LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface.ISymbologyPointDefaultSetting" />
    /// <seealso cref="LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface.ISymbologyUIControlData" />
    [Serializable]
    public class MapSuiteSymbologyPoint : MapSuiteSymbologyBase, ISymbologyPointDefaultSetting, ISymbologyUIControlData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MapSuiteSymbologyPoint"/> class.
        /// </summary>
        public MapSuiteSymbologyPoint()
        {
            // Point symbology starts with both SingleSymbol and Graduated entries, each with its
            // own style object.
            PointStyles = new Dictionary<SymbologyOption, ISymbologyPointFeatureStyle>();
            GraduatedColorRamp = StyleConverter.CreateColorRamp();
            // Graduated point sizes default to the range 1 to 15.
            GraduatedSizeRange = StyleConverter.CreateSizeRange(1, 15);

            // Both defaults are a blue circle, outline 0, size 5, transparency 20; they are
            // separate objects so editing one leaves the other as is.
            PointStyles.Add(SymbologyOption.SingleSymbol, StyleConverter.CreateStylePoint(Color.Blue, System.Drawing.Color.Blue, 0, 5, PointSymbolType.Circle, 20));
            PointStyles.Add(SymbologyOption.Graduated, StyleConverter.CreateStylePoint(Color.Blue, System.Drawing.Color.Blue, 0, 5, PointSymbolType.Circle, 20));
        }

        /// <summary>
        /// Gets the point styles.
        /// </summary>
        /// <value>The point styles.</value>
        public Dictionary<SymbologyOption, ISymbologyPointFeatureStyle> PointStyles { get; private set; }

        /// <summary>
        /// Gets or sets the graduated size range.
        /// </summary>
        /// <value>The graduated size range.</value>
        public ISymbologyGraduatedSizeSpecific GraduatedSizeRange { get; set; }

        /// <summary>
        /// Gets or sets the graduated color.
        /// </summary>
        /// <value>The graduated color.</value>
        public ISymbologyGraduatedColorSpecific GraduatedColorRamp { get; set; }
    }
}
