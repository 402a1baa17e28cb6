namespace LANNOLOR.Chart.Map.ResultMapWithToc
{
    using System;
    using System.Xml.Serialization;

    using MapSuite.UserControls.Symbology.Data.Interface;

    /// <summary>
    /// Class SymbologyGraduatedSizeSpecific.
    /// Implements the <see cref="LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface.ISymbologyGraduatedSizeSpecific" />
    /// </summary>
    /// <seealso cref="LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface.ISymbologyGraduatedSizeSpecific" />
    [Serializable]
    public class SymbologyGraduatedSizeSpecific : ISymbologyGraduatedSizeSpecific, ISymbologyUIControlData
    {
        /// <summary>
        /// Gets or sets from size.
        /// </summary>
        /// <value>From size.</value>
        public float SizeFrom { get; set; }

        /// <summary>
        /// Gets or sets to size.
        /// </summary>
        /// <value>To size.</value>
        public float SizeTo { get; set; }

        /// <summary>
        /// Validations the specified MSG.
        /// </summary>
        /// <param name="msg">The MSG.</param>
        /// <returns>Always <c>true</c>.</returns>
        public bool Validation(out string msg)
        {
            // No rule is checked; any pair passes, even SizeFrom above SizeTo.
            msg = null;
            return true;
        }
    }
}
