// Stand-in for the map engine's core types (ThinkGeo.MapSuite.Core), which cannot be had here.
// Plain data holders with only the members this library calls; nothing here draws.
using System.Collections.Generic;

namespace ThinkGeo.MapSuite.Core
{
    /// <summary>
    /// A colour with alpha, red, green and blue components.
    /// </summary>
    public struct GeoColor
    {
        /// <summary>
        /// Creates a colour from its four components.
        /// </summary>
        public static GeoColor FromArgb(int alpha, int red, int green, int blue)
        {
            return new GeoColor
            {
                AlphaComponent = (byte)alpha,
                RedComponent = (byte)red,
                GreenComponent = (byte)green,
                BlueComponent = (byte)blue
            };
        }

        /// <summary>
        /// Gets the alpha component.
        /// </summary>
        public byte AlphaComponent { get; private set; }

        /// <summary>
        /// Gets the red component.
        /// </summary>
        public byte RedComponent { get; private set; }

        /// <summary>
        /// Gets the green component.
        /// </summary>
        public byte GreenComponent { get; private set; }

        /// <summary>
        /// Gets the blue component.
        /// </summary>
        public byte BlueComponent { get; private set; }
    }

    /// <summary>
    /// A brush that fills with one colour.
    /// </summary>
    public class GeoSolidBrush
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GeoSolidBrush"/> class.
        /// </summary>
        public GeoSolidBrush(GeoColor color)
        {
            Color = color;
        }

        /// <summary>
        /// Gets or sets the fill colour.
        /// </summary>
        public GeoColor Color { get; set; }
    }

    /// <summary>
    /// A pen with colour, width and dash style.
    /// </summary>
    public class GeoPen
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GeoPen"/> class.
        /// </summary>
        public GeoPen(GeoColor color, float width)
        {
            Color = color;
            Width = width;
        }

        /// <summary>
        /// Gets or sets the colour.
        /// </summary>
        public GeoColor Color { get; set; }

        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        public float Width { get; set; }

        /// <summary>
        /// Gets or sets the dash style.
        /// </summary>
        public LineDashStyle DashStyle { get; set; }
    }

    /// <summary>
    /// Dash styles of a pen.
    /// </summary>
    public enum LineDashStyle
    {
        Solid,
        Dash,
        Dot,
        DashDot,
        DashDotDot,
        Custom
    }

    /// <summary>
    /// Symbols of a point style.
    /// </summary>
    public enum PointSymbolType
    {
        Circle,
        Square,
        Triangle,
        Cross,
        Diamond,
        Diamond2,
        Star,
        Star2
    }

    /// <summary>
    /// How points are drawn.
    /// </summary>
    public class PointStyle
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PointStyle"/> class.
        /// </summary>
        public PointStyle(PointSymbolType symbolType, GeoSolidBrush symbolSolidBrush, GeoPen symbolPen, int symbolSize)
        {
            SymbolType = symbolType;
            SymbolSolidBrush = symbolSolidBrush;
            SymbolPen = symbolPen;
            SymbolSize = symbolSize;
        }

        /// <summary>
        /// Gets or sets the symbol.
        /// </summary>
        public PointSymbolType SymbolType { get; set; }

        /// <summary>
        /// Gets or sets the fill brush.
        /// </summary>
        public GeoSolidBrush SymbolSolidBrush { get; set; }

        /// <summary>
        /// Gets or sets the outline pen.
        /// </summary>
        public GeoPen SymbolPen { get; set; }

        /// <summary>
        /// Gets or sets the symbol size in pixels.
        /// </summary>
        public float SymbolSize { get; set; }
    }

    /// <summary>
    /// How lines are drawn.
    /// </summary>
    public class LineStyle
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LineStyle"/> class.
        /// </summary>
        public LineStyle(GeoPen outerPen)
        {
            OuterPen = outerPen;
        }

        /// <summary>
        /// Gets or sets the pen.
        /// </summary>
        public GeoPen OuterPen { get; set; }
    }

    /// <summary>
    /// How areas are drawn.
    /// </summary>
    public class AreaStyle
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AreaStyle"/> class.
        /// </summary>
        public AreaStyle(GeoPen outlinePen, GeoSolidBrush fillSolidBrush)
        {
            OutlinePen = outlinePen;
            FillSolidBrush = fillSolidBrush;
        }

        /// <summary>
        /// Gets or sets the outline pen.
        /// </summary>
        public GeoPen OutlinePen { get; set; }

        /// <summary>
        /// Gets or sets the fill brush.
        /// </summary>
        public GeoSolidBrush FillSolidBrush { get; set; }
    }

    /// <summary>
    /// The styles used from a value upward.
    /// </summary>
    public class ClassBreak
    {
        /// <summary>
        /// Gets or sets the lowest value of the break.
        /// </summary>
        public double Value { get; set; }

        /// <summary>
        /// Gets or sets the point style.
        /// </summary>
        public PointStyle DefaultPointStyle { get; set; }

        /// <summary>
        /// Gets or sets the line style.
        /// </summary>
        public LineStyle DefaultLineStyle { get; set; }

        /// <summary>
        /// Gets or sets the area style.
        /// </summary>
        public AreaStyle DefaultAreaStyle { get; set; }
    }

    /// <summary>
    /// A style made of class breaks.
    /// </summary>
    public class ClassBreakStyle
    {
        /// <summary>
        /// Gets the class breaks.
        /// </summary>
        public List<ClassBreak> ClassBreaks { get; } = new List<ClassBreak>();
    }

    /// <summary>
    /// Shape kinds of a shape file.
    /// </summary>
    public enum ShapeFileType
    {
        Point,
        Polyline,
        Polygon
    }

    /// <summary>
    /// A point in map units.
    /// </summary>
    public class PointShape
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PointShape"/> class.
        /// </summary>
        public PointShape(double x, double y)
        {
            X = x;
            Y = y;
        }

        /// <summary>
        /// Gets or sets the X coordinate.
        /// </summary>
        public double X { get; set; }

        /// <summary>
        /// Gets or sets the Y coordinate.
        /// </summary>
        public double Y { get; set; }
    }

    /// <summary>
    /// A rectangle in map units, given by its upper-left and lower-right corners.
    /// </summary>
    public class RectangleShape
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RectangleShape"/> class.
        /// </summary>
        public RectangleShape(double upperLeftX, double upperLeftY, double lowerRightX, double lowerRightY)
        {
            UpperLeftPoint = new PointShape(upperLeftX, upperLeftY);
            LowerRightPoint = new PointShape(lowerRightX, lowerRightY);
        }

        /// <summary>
        /// Gets the upper-left corner.
        /// </summary>
        public PointShape UpperLeftPoint { get; private set; }

        /// <summary>
        /// Gets the lower-right corner.
        /// </summary>
        public PointShape LowerRightPoint { get; private set; }
    }
}
