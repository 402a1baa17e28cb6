using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using LANNOLOR.Chart.TOC.Interface;

namespace LANNOLOR.Chart.TOC
{
    /// <summary>
    /// A plain table-of-contents entry.
    /// </summary>
    public class StyleAppearance : IStyleAppearance
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the title shown in the table of contents.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the source the entry comes from.
        /// </summary>
        public string TocSource { get; set; }

        /// <summary>
        /// Gets or sets the group the entry shows under.
        /// </summary>
        public string TocGroupName { get; set; }

        /// <summary>
        /// Gets or sets a value telling whether the layer is shown.
        /// </summary>
        public bool Visible { get; set; }

        /// <summary>
        /// Gets or sets a value telling whether the user may remove the entry.
        /// </summary>
        public bool AllowRemoveFromToc { get; set; }

        /// <summary>
        /// Gets or sets the classified symbology, or null.
        /// </summary>
        public IMapSuiteSymbology MapSuiteSymbology { get; set; }

        /// <summary>
        /// Gets or sets the shape type.
        /// </summary>
        public ShapeType ShapeType { get; set; }

        /// <summary>
        /// Gets or sets the fill colour.
        /// </summary>
        public Color Color { get; set; }

        /// <summary>
        /// Gets or sets the line colour.
        /// </summary>
        public Color LineColor { get; set; }

        /// <summary>
        /// Gets or sets the marker colour.
        /// </summary>
        public Color MarkerColor { get; set; }

        /// <summary>
        /// Gets or sets the line width.
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// Gets or sets the point size.
        /// </summary>
        public int Size { get; set; }

        /// <summary>
        /// Gets or sets the marker size.
        /// </summary>
        public int MarkerSize { get; set; }

        /// <summary>
        /// Gets or sets the marker style.
        /// </summary>
        public PointStyle MarkerStyle { get; set; }

        /// <summary>
        /// Gets or sets a value telling whether markers are shown.
        /// </summary>
        public bool ShowMarker { get; set; }

        /// <summary>
        /// Gets or sets the point style.
        /// </summary>
        public PointStyle PointStyle { get; set; }

        /// <summary>
        /// Gets or sets the dash style.
        /// </summary>
        public DashStyle DashStyle { get; set; }
    }

    /// <summary>
    /// What changed in the table of contents.
    /// </summary>
    public enum Trigger
    {
        VisibilityChanged,
        AliasChanged,
        ColorChanged,
        SeqChanged
    }

    /// <summary>
    /// Tells what changed in the table of contents.
    /// </summary>
    public class TocEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TocEventArgs"/> class.
        /// </summary>
        public TocEventArgs(Trigger trigger)
        {
            Trigger = trigger;
        }

        /// <summary>
        /// Gets what changed.
        /// </summary>
        public Trigger Trigger { get; private set; }
    }
}
