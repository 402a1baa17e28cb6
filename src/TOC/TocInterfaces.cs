using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;

namespace LANNOLOR.Chart.TOC.Interface
{
    /// <summary>
    /// An entry of the table of contents: what it shows and how its layer is drawn.
    /// </summary>
    public interface IStyleAppearance
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets the title shown in the table of contents.
        /// </summary>
        string Title { get; set; }

        /// <summary>
        /// Gets or sets the source the entry comes from.
        /// </summary>
        string TocSource { get; set; }

        /// <summary>
        /// Gets or sets the group the entry shows under.
        /// </summary>
        string TocGroupName { get; set; }

        /// <summary>
        /// Gets or sets a value telling whether the layer is shown.
        /// </summary>
        bool Visible { get; set; }

        /// <summary>
        /// Gets or sets a value telling whether the user may remove the entry.
        /// </summary>
        bool AllowRemoveFromToc { get; set; }

        /// <summary>
        /// Gets or sets the classified symbology, or null.
        /// </summary>
        IMapSuiteSymbology MapSuiteSymbology { get; set; }

        /// <summary>
        /// Gets or sets the shape type.
        /// </summary>
        ShapeType ShapeType { get; set; }

        /// <summary>
        /// Gets or sets the fill colour.
        /// </summary>
        Color Color { get; set; }

        /// <summary>
        /// Gets or sets the line colour.
        /// </summary>
        Color LineColor { get; set; }

        /// <summary>
        /// Gets or sets the marker colour.
        /// </summary>
        Color MarkerColor { get; set; }

        /// <summary>
        /// Gets or sets the line width.
        /// </summary>
        int Width { get; set; }

        /// <summary>
        /// Gets or sets the point size.
        /// </summary>
        int Size { get; set; }

        /// <summary>
        /// Gets or sets the marker size.
        /// </summary>
        int MarkerSize { get; set; }

        /// <summary>
        /// Gets or sets the marker style.
        /// </summary>
        PointStyle MarkerStyle { get; set; }

        /// <summary>
        /// Gets or sets a value telling whether markers are shown.
        /// </summary>
        bool ShowMarker { get; set; }

        /// <summary>
        /// Gets or sets the point style.
        /// </summary>
        PointStyle PointStyle { get; set; }

        /// <summary>
        /// Gets or sets the dash style.
        /// </summary>
        DashStyle DashStyle { get; set; }
    }

    /// <summary>
    /// A classified symbology: its type and its categories.
    /// </summary>
    public interface IMapSuiteSymbology
    {
        /// <summary>
        /// Gets the categories.
        /// </summary>
        List<ISymbologyCategorySetting> SpecifiedSymbols { get; }

        /// <summary>
        /// Gets the symbology type.
        /// </summary>
        SymbologyOption SymbologyType { get; }
    }

    /// <summary>
    /// Shape types of an entry. Area is the same value as Polygon.
    /// </summary>
    public enum ShapeType
    {
        Unknown,
        Point,
        Line,
        Polygon,
        Area = Polygon
    }

    /// <summary>
    /// Point styles of an entry.
    /// </summary>
    public enum PointStyle
    {
        None,
        Square,
        Triangle,
        Diamond
    }
}
