using System;
using System.Collections.Generic;
using System.Drawing;
using ThinkGeo.MapSuite.Core;

namespace LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface
{
    /// <summary>
    /// Settings that an editor fills and checks before use.
    /// </summary>
    public interface ISymbologyUIControlData
    {
        /// <summary>
        /// Checks the settings; on failure <paramref name="msg"/> says what is wrong.
        /// </summary>
        bool Validation(out string msg);
    }

    /// <summary>
    /// Colours shared by every feature style.
    /// </summary>
    public interface ISymbologyFeatureStyle
    {
        /// <summary>
        /// Gets or sets the fill colour.
        /// </summary>
        Color FillColor { get; set; }

        /// <summary>
        /// Gets the outline colour.
        /// </summary>
        Color OutlineColor { get; }
    }

    /// <summary>
    /// Style of a point feature.
    /// </summary>
    public interface ISymbologyPointFeatureStyle : ISymbologyFeatureStyle
    {
        /// <summary>
        /// Gets the symbol.
        /// </summary>
        PointSymbolType PointStyle { get; }

        /// <summary>
        /// Gets the symbol size.
        /// </summary>
        float PointSize { get; }

        /// <summary>
        /// Gets the outline thickness.
        /// </summary>
        float OutlineThickness { get; }
    }

    /// <summary>
    /// Style of a line feature.
    /// </summary>
    public interface ISymbologyPolylineFeatureStyle : ISymbologyFeatureStyle
    {
        /// <summary>
        /// Gets the line thickness.
        /// </summary>
        float LineThickness { get; }

        /// <summary>
        /// Gets the dash style.
        /// </summary>
        LineDashStyle LineStyle { get; }
    }

    /// <summary>
    /// Style of an area feature.
    /// </summary>
    public interface ISymbologyPolygonFeatureStyle : ISymbologyFeatureStyle
    {
        /// <summary>
        /// Gets the outline thickness.
        /// </summary>
        float LineThickness { get; }

        /// <summary>
        /// Gets the outline dash style.
        /// </summary>
        LineDashStyle OutlineStyle { get; }
    }

    /// <summary>
    /// One category of a classified symbology.
    /// </summary>
    public interface ISymbologyCategorySetting
    {
        /// <summary>
        /// Gets the symbology type the category belongs to.
        /// </summary>
        SymbologyOption SymbolType { get; }

        /// <summary>
        /// Gets the feature style of the category.
        /// </summary>
        ISymbologyFeatureStyle SymbolFeature { get; }

        /// <summary>
        /// Gets the value the category starts at.
        /// </summary>
        string Value { get; }

        /// <summary>
        /// Gets the text shown for the category.
        /// </summary>
        string Description { get; }
    }

    /// <summary>
    /// Marks basic symbology options.
    /// </summary>
    public interface ISymbologyBasicOptionScope
    {
    }

    /// <summary>
    /// Marks a symbology with category settings.
    /// </summary>
    public interface ISymbologyCategorySettings
    {
    }

    /// <summary>
    /// Marks a symbology with labels.
    /// </summary>
    public interface ISymbologyLabel
    {
    }

    /// <summary>
    /// Marks default point settings.
    /// </summary>
    public interface ISymbologyPointDefaultSetting
    {
    }

    /// <summary>
    /// Marks default line settings.
    /// </summary>
    public interface ISymbologyPolylineDefaultSetting
    {
    }

    /// <summary>
    /// Marks default area settings.
    /// </summary>
    public interface ISymbologyPolygonDefaultSetting
    {
    }

    /// <summary>
    /// Marks graduated colour settings.
    /// </summary>
    public interface ISymbologyGraduatedColorSpecific
    {
    }

    /// <summary>
    /// Marks graduated size settings.
    /// </summary>
    public interface ISymbologyGraduatedSizeSpecific
    {
    }

    /// <summary>
    /// Marks a point bitmap.
    /// </summary>
    public interface ISymbologyPointBitmap
    {
    }

    /// <summary>
    /// Settings of a background layer read from a feature file.
    /// </summary>
    public interface IFeatureFileLayerSymbology : ISymbologyUIControlData
    {
        /// <summary>
        /// Gets the file name.
        /// </summary>
        string FileName { get; }
    }

    /// <summary>
    /// Settings of a background raster image.
    /// </summary>
    public interface IImageLayerSymbology : ISymbologyUIControlData
    {
        /// <summary>
        /// Gets the file name.
        /// </summary>
        string FileName { get; }

        /// <summary>
        /// Gets a value telling whether the extent comes from the image's world file.
        /// </summary>
        bool UseWorldFile { get; }

        /// <summary>
        /// Gets the lower-left X of the extent.
        /// </summary>
        double LowerLeftX { get; }

        /// <summary>
        /// Gets the lower-left Y of the extent.
        /// </summary>
        double LowerLeftY { get; }

        /// <summary>
        /// Gets the upper-right X of the extent.
        /// </summary>
        double UpperRightX { get; }

        /// <summary>
        /// Gets the upper-right Y of the extent.
        /// </summary>
        double UpperRightY { get; }
    }

    /// <summary>
    /// Settings of a background chart raster.
    /// </summary>
    public interface IMzChartRasterSymbology : ISymbologyUIControlData
    {
        /// <summary>
        /// Gets the file name.
        /// </summary>
        string FileName { get; }

        /// <summary>
        /// Gets the item number.
        /// </summary>
        int ItemNo { get; }
    }

    /// <summary>
    /// Kinds of symbology.
    /// </summary>
    public enum SymbologyOption
    {
        SingleSymbol,
        SingleColor,
        Graduated,
        GraduatedColor
    }

    /// <summary>
    /// What a symbol varies by.
    /// </summary>
    public enum SymbolStyle
    {
        Shape,
        Color
    }

    /// <summary>
    /// Kinds of features.
    /// </summary>
    public enum FeatureType
    {
        Point,
        Line,
        Area
    }

    /// <summary>
    /// Scopes of a symbology.
    /// </summary>
    public enum SymbolScope
    {
    }

    /// <summary>
    /// Positions of a direction arrow.
    /// </summary>
    public enum PositionOfArrow
    {
    }

    /// <summary>
    /// Categories of background layers.
    /// </summary>
    public enum CustomerLayerCatogary
    {
        ShapeLayer,
        RasterImageLayer,
        MikeZeroChartRasterLayer
    }

    /// <summary>
    /// The value type of a field and the descriptions of its values.
    /// </summary>
    public class FieldValueType
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FieldValueType"/> class.
        /// </summary>
        public FieldValueType(Type valueType, bool isUnique)
        {
            FieldValuesDescriptions = new Dictionary<string, string>();
        }

        /// <summary>
        /// Gets the descriptions by value.
        /// </summary>
        public Dictionary<string, string> FieldValuesDescriptions { get; private set; }
    }
}

namespace LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface.Utility
{
    /// <summary>
    /// A ramp of colours between two ends.
    /// </summary>
    [Serializable]
    public class ColorRamp
    {
        /// <summary>
        /// Gets or sets the first colour.
        /// </summary>
        public Color FromColor { get; set; }

        /// <summary>
        /// Gets or sets the last colour.
        /// </summary>
        public Color ToColor { get; set; }
    }
}
