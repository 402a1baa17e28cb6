namespace LANNOLOR.Chart.Map.ResultMapWithToc
{
    using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;

    /// <summary>
    /// Class SymbologyCategorySetting.
    /// Implements the <see cref="LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface.ISymbologyCategorySetting" />
    /// </summary>
    /// <seealso cref="LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface.ISymbologyCategorySetting" />
    public class SymbologyCategorySetting : ISymbologyCategorySetting
    {
        /// <summary>
        /// Gets or sets the type of the symbol.
        /// </summary>
        /// <value>The type of the symbol.</value>
        public SymbologyOption SymbolType { get; set; }

        /// <summary>
        /// Gets or sets the symbol feature.
        /// </summary>
        /// <value>The symbol feature.</value>
        public ISymbologyFeatureStyle SymbolFeature { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description { get; set; }

        /// <summary>
        /// 是否是其它风格（其它只适用于 unique）
        /// </summary>
        /// <value><c>true</c> if this instance is others style; otherwise, <c>false</c>.</value>
        public bool IsOthersStyle { get; set; }
    }
}
