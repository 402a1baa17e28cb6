namespace LANNOLOR.Chart.Map.ResultMapWithToc
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using MapSuite.UserControls.Symbology.Data.Interface;
    using ThinkGeo.MapSuite.Core;
    using Color = System.Drawing.Color;

    /// <summary>
    /// Class MapSuiteSymbologyArea.
    /// Implements the <see cref="LANNOLOR.Chart.Map.ResultMapWithToc.MapSuiteSymbologyBase" />
    /// Implements the <see cref="LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface.ISymbologyPolygonDefaultSetting" />
    /// Implements the <see cref="LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface.ISymbologyUIControlData" />
    /// </summary>
    /// <seealso cref="LANNOLOR.Chart.Map.ResultMapWithToc.MapSuiteSymbologyBase" />
    /// <seealso cref="LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface.ISymbologyPolygonDefaultSetting" />
    /// <seealso cref="LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface.ISymbologyUIControlData" />
    [Serializable]
    public class MapSuiteSymbologyArea : MapSuiteSymbologyBase, ISymbologyPolygonDefaultSetting, ISymbologyUIControlData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MapSuiteSymbologyArea"/> class.
        /// </summary>
        public MapSuiteSymbologyArea()
        {
            // Area symbology holds only a Graduated entry; looking up SingleSymbol here finds no
            // key.
            PolygonStyles = new Dictionary<SymbologyOption, ISymbologyPolygonFeatureStyle>();
            // Every new instance gets its own ramp, so edits to one layer's ramp do not reach
            // another.
            GraduatedColorRamp = StyleConverter.CreateColorRamp();
            // Default outline is blue, thickness 2, solid, with transparency 20.
            PolygonStyles.Add(SymbologyOption.Graduated, StyleConverter.CreateStyleArea(Color.Blue, 2, LineDashStyle.Solid, 20));
        }

        /// <summary>
        /// Gets the polygon styles.
        /// </summary>
        /// <value>The polygon styles.</value>
        public Dictionary<SymbologyOption, ISymbologyPolygonFeatureStyle> PolygonStyles { get; private set; }

        /// <summary>
        /// Gets or sets the graduated color.
        /// </summary>
        /// <value>The graduated color.</value>
        public ISymbologyGraduatedColorSpecific GraduatedColorRamp { get; set; }
    }
}
