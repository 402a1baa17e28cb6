namespace LANNOLOR.Chart.Map.ResultMapWithToc
{
    using System;
    using System.Xml.Serialization;

    using MapSuite.UserControls.Symbology.Data.Interface;
    using MapSuite.UserControls.Symbology.Data.Interface.Utility;

    /// <summary>
    /// Class SymbologyGraduatedColorSpecific.
    /// Implements the <see cref="LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface.ISymbologyGraduatedColorSpecific" />
    /// </summary>
    /// <seealso cref="LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface.ISymbologyGraduatedColorSpecific" />
    [Serializable]
    public class SymbologyGraduatedColorSpecific : ISymbologyGraduatedColorSpecific, ISymbologyUIControlData
    {
        /// <summary>
        /// Gets or sets the color ramp.
        /// </summary>
        /// <value>The color ramp.</value>
        public ColorRamp ColorRamp { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [invert].
        /// </summary>
        /// <value><c>true</c> if [invert]; otherwise, <c>false</c>.</value>
        public bool Invert { get; set; }

        /// <summary>
        /// Validations the specified MSG.
        /// </summary>
        /// <param name="msg">The MSG.</param>
        /// <returns>Always <c>true</c>.</returns>
        public bool Validation(out string msg)
        {
            // No rule is checked; any ramp passes with a null message.
            msg = null;
            return true;
        }
    }
}
