namespace LANNOLOR.Chart.Map.ResultMapWithToc
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using Color = System.Drawing.Color;

    using Chart.TOC.Interface;

    using MapSuite.UserControls.Symbology.Data.Interface;

    /// <summary>
    /// Class MapSuiteSymbologyBase.
    /// Implements the <see cref="LANNOLOR.Chart.TOC.Interface.IMapSuiteSymbology" />
    /// </summary>
    /// <seealso cref="LANNOLOR.Chart.TOC.Interface.IMapSuiteSymbology" />
    [Serializable]
    public class MapSuiteSymbologyBase : IMapSuiteSymbology, ISymbologyBasicOptionScope, ISymbologyCategorySettings, ISymbologyLabel, ISymbologyUIControlData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MapSuiteSymbologyBase"/> class.
        /// </summary>
        public MapSuiteSymbologyBase()
        {
            // Only the category list is created here; GetSymbolStyles, the field lookups and
            // AllLabelFieldsDescription stay null until a caller sets them.
            SpecifiedSymbols = new List<ISymbologyCategorySetting>();
        }

        /// <summary>
        /// Validations the specified MSG.
        /// </summary>
        /// <param name="msg">The MSG.</param>
        /// <returns>Always <c>true</c>.</returns>
        public bool Validation(out string msg)
        {
            // No rule is checked; every instance passes with a null message.
            msg = null;
            return true;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show Symbol].
        /// </summary>
        /// <value><c>true</c> if [show Symbol]; otherwise, <c>false</c>.</value>
        public bool ShowSymbol { get; set; }

        /// <summary>
        /// Gets or sets the symbol scope.
        /// </summary>
        /// <value>The symbol scope.</value>
        public SymbolScope SymbolScope { get; set; }

        /// <summary>
        /// Gets or sets the symbol expression.
        /// </summary>
        /// <value>The symbol expression.</value>
        public string SymbolExpression { get; set; }

        /// <summary>
        /// Gets or sets the type of the symbology.
        /// </summary>
        /// <value>The type of the symbology.</value>
        public SymbologyOption SymbologyType { get; set; }

        /// <summary>
        /// Gets or sets the get symbol styles.
        /// </summary>
        /// <value>The get symbol styles.</value>
        public List<SymbolStyle> GetSymbolStyles { get; set; }

        /// <summary>
        /// Gets or sets the symbol field.
        /// </summary>
        /// <value>The symbol field.</value>
        public string SymbolField { get; set; }

        /// <summary>
        /// Gets the specified symbols.
        /// </summary>
        /// <value>The specified symbols.</value>
        public List<ISymbologyCategorySetting> SpecifiedSymbols { get; private set; }

        /// <summary>
        /// Gets or sets the get all fields for classify.
        /// </summary>
        /// <value>The get all fields for classify.</value>
        public Func<SymbologyOption, Dictionary<string, string>> GetAllFieldsForClassify { get; set; }

        /// <summary>
        /// Gets or sets the get field value type from name.
        /// </summary>
        /// <value>The get field value type from name.</value>
        public Func<string, FieldValueType> GetFieldValueTypeFromName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to show label.
        /// </summary>
        /// <value><c>true</c> if [show label]; otherwise, <c>false</c>.</value>
        public bool LabelVisible { get; set; }

        /// <summary>
        /// Gets or sets the label field.
        /// </summary>
        /// <value>The label field.</value>
        public string LabelField { get; set; }

        /// <summary>
        /// Gets or sets the size of the font.
        /// </summary>
        /// <value>The size of the font.</value>
        public int FontSize { get; set; }

        /// <summary>
        /// Gets or sets the color of the font.
        /// </summary>
        /// <value>The color of the font.</value>
        public Color FontColor { get; set; }

        /// <summary>
        /// Gets or sets all label fields description.
        /// </summary>
        /// <value>All label fields description.</value>
        public Dictionary<string, string> AllLabelFieldsDescription { get; set; }

        /// <summary>
        /// Creates the category setting.
        /// </summary>
        /// <returns>ISymbologyCategorySetting.</returns>
        public ISymbologyCategorySetting NewCategorySetting()
        {
            // Returns a fresh setting with all members at their defaults; the caller must add it
            // to SpecifiedSymbols itself.
            return new SymbologyCategorySetting();
        }

        /// <summary>
        /// 是否用自定义颜色
        /// </summary>
        /// <value><c>true</c> if [use custom color]; otherwise, <c>false</c>.</value>
        public bool UseCustomColor { get; set; }
    }
}
