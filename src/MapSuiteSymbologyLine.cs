namespace LANNOLOR.Chart.Map.ResultMapWithToc
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using Color = System.Drawing.Color;

    using MapSuite.UserControls.Symbology.Data.Interface;

    using ThinkGeo.MapSuite.Core;

    /// <summary>
    /// Class MapSuiteSymbologyLine.
    /// Implements the <see cref="LANNOLOR.Chart.Map.ResultMapWithToc.MapSuiteSymbologyBase" />
    /// Implements the <see cref="LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface.ISymbologyPolylineDefaultSetting" />
    /// Implements the <see cref="LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface.ISymbologyUIControlData" />
    /// </summary>
    /// <seealso cref="LANNOLOR.Chart.Map.ResultMapWithToc.MapSuiteSymbologyBase" />
    /// <seealso cref="LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface.ISymbologyPolylineDefaultSetting" />
    /// <seealso cref="LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface.ISymbologyUIControlData" />
    [Serializable]
    public class MapSuiteSymbologyLine : MapSuiteSymbologyBase, ISymbologyPolylineDefaultSetting, ISymbologyUIControlData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MapSuiteSymbologyLine"/> class.
        /// </summary>
        public MapSuiteSymbologyLine()
        {
            // Line symbology starts with both SingleSymbol and Graduated entries, each with its
            // own style object.
            PolylineStyles = new Dictionary<SymbologyOption, ISymbologyPolylineFeatureStyle>();
            GraduatedColorRamp = StyleConverter.CreateColorRamp();
            // Graduated line thickness defaults to the range 1 to 15.
            GraduatedThicknessRange = StyleConverter.CreateSizeRange(1, 15);

            // Both defaults are a blue solid line, thickness 2, transparency 20, as separate
            // objects.
            PolylineStyles.Add(SymbologyOption.SingleSymbol, StyleConverter.CreateStyleLine(Color.Blue, 2, LineDashStyle.Solid, 20));
            PolylineStyles.Add(SymbologyOption.Graduated, StyleConverter.CreateStyleLine(Color.Blue, 2, LineDashStyle.Solid, 20));
        }

        /// <summary>
        /// Gets the polyline styles.
        /// </summary>
        /// <value>The polyline styles.</value>
        public Dictionary<SymbologyOption, ISymbologyPolylineFeatureStyle> PolylineStyles { get; private set; }

        /// <summary>
        /// Gets or sets the graduated size range.
        /// </summary>
        /// <value>The graduated size range.</value>
        public ISymbologyGraduatedSizeSpecific GraduatedThicknessRange { get; set; }

        /// <summary>
        /// Gets or sets the graduated color ramp.
        /// </summary>
        /// <value>The graduated color ramp.</value>
        public ISymbologyGraduatedColorSpecific GraduatedColorRamp { get; set; }
    }
}
