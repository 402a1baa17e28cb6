namespace LANNOLOR.Chart.Map.ResultMapWithToc
{
    using System;
    using System.Drawing;
    using System.Xml.Serialization;

    using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;

    using ThinkGeo.MapSuite.Core;
    using Color = System.Drawing.Color;

    /// <summary>
    /// Class SymbologyFeatureStyleBase.
    /// Implements the <see cref="LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface.ISymbologyFeatureStyle" />
    /// </summary>
    /// <seealso cref="LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface.ISymbologyFeatureStyle" />
    [Serializable]
    public class SymbologyFeatureStyleBase : ISymbologyFeatureStyle, ISymbologyUIControlData
    {
        /// <summary>
        /// Validations the specified MSG.
        /// </summary>
        /// <param name="msg">The MSG.</param>
        /// <returns>Always <c>true</c>.</returns>
        public bool Validation(out string msg)
        {
            // No rule is checked; every style passes with a null message.
            msg = null;
            return true;
        }

        /// <summary>
        /// Gets or sets the type of the feature.
        /// </summary>
        /// <value>The type of the feature.</value>
        public FeatureType FeatureType { get; set; }

        /// <summary>
        /// Gets or sets the color of the fill.
        /// </summary>
        /// <value>The color of the fill.</value>
        public Color FillColor { get; set; }

        /// <summary>
        /// Gets or sets the color of the outline.
        /// </summary>
        /// <value>The color of the outline.</value>
        public Color OutlineColor { get; set; }

        /// <summary>
        /// Gets or sets the transparency.
        /// </summary>
        /// <value>The transparency.</value>
        public int Transparency { get; set; }
    }
}
