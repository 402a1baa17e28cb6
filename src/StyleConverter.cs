/*
 * Converts styles between three forms: ThinkGeo map styles, symbology feature styles, and the
 * TOC's IStyleAppearance properties. CreateMapsuiteSymbology turns a layer's class breaks into a
 * symbology with one category per break. It stores each break value as invariant-culture text so
 * ResultStyleAppearance can parse it back. Dash styles and point shapes cross between forms
 * through the two lookup tables. The point table is many-to-one, so converting back loses the
 * exact shape. The colour helpers copy the ARGB channels unchanged.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using LANNOLOR.Chart.Map.ResultMapViewThinkgeo;
using LANNOLOR.Chart.TOC;
using LANNOLOR.Chart.TOC.Interface;
using LANNOLOR.MapSuite.UserControls.Symbology.Data;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface.Utility;
using LANNOLOR.ResultPresenter.ResultDataService.Interface;
using ThinkGeo.MapSuite.Core;
using PointStyle = ThinkGeo.MapSuite.Core.PointStyle;
using TocPointStyle = LANNOLOR.Chart.TOC.Interface.PointStyle;

namespace LANNOLOR.Chart.Map.ResultMapWithToc
{
    public static class StyleConverter
    {
        #region field 

        /// <summary>
        /// A one-to-one table from the map-side LineDashStyle to the System.Drawing DashStyle used
        /// by the TOC, so the reverse lookup in GetDashType finds at most one entry. Indexing it
        /// with a LineDashStyle not listed here throws KeyNotFoundException.
        /// </summary>
        public static readonly Dictionary<LineDashStyle, DashStyle> DashStyleDic = new Dictionary
            <LineDashStyle, DashStyle>
        {
            {LineDashStyle.Dash, DashStyle.Dash},
            {LineDashStyle.DashDot, DashStyle.DashDot},
            {LineDashStyle.DashDotDot, DashStyle.DashDotDot},
            {LineDashStyle.Dot, DashStyle.Dot},
            {LineDashStyle.Solid, DashStyle.Solid},
            {LineDashStyle.Custom, DashStyle.Custom}
        };

        /// <summary>
        /// A many-to-one table: Circle, Cross, Star and Star2 all map to None, and Diamond and
        /// Diamond2 both map to Diamond, so a reverse lookup cannot recover the original shape.
        /// </summary>
        public static readonly Dictionary<PointSymbolType, TocPointStyle> StyleDic = new Dictionary
            <PointSymbolType, TocPointStyle>
        {
            {PointSymbolType.Circle, TocPointStyle.None},
            {PointSymbolType.Cross, TocPointStyle.None},
            {PointSymbolType.Diamond, TocPointStyle.Diamond},
            {PointSymbolType.Diamond2, TocPointStyle.Diamond},
            {PointSymbolType.Square, TocPointStyle.Square},
            {PointSymbolType.Star2, TocPointStyle.None},
            {PointSymbolType.Star, TocPointStyle.None},
            {PointSymbolType.Triangle, TocPointStyle.Triangle}
        };
        #endregion

        /// <summary>
        /// A reverse lookup by value. When no entry matches, FirstOrDefault yields a default pair,
        /// so the result is the enum's default value.
        /// </summary>
        public static LineDashStyle GetDashType(this DashStyle tocStyle)
        {
            var mapStyle = DashStyleDic.FirstOrDefault(s => s.Value == tocStyle);
            return mapStyle.Key;
        }
        /// <summary>
        /// None is mapped to Circle explicitly. Diamond returns whichever of Diamond or Diamond2
        /// the enumeration meets first, and an unlisted TOC style yields the enum's default value.
        /// </summary>
        public static PointSymbolType GetSymbolType(this TocPointStyle tocStyle)
        {
            var mapStyle = StyleDic.FirstOrDefault(s => s.Value == tocStyle);
            return tocStyle == TocPointStyle.None ? PointSymbolType.Circle : mapStyle.Key;
        }

        /// <summary>
        /// The point size is truncated to an int, so 5.7 becomes 5.
        /// </summary>
        public static PointStyle GetMapStyle(this ISymbologyPointFeatureStyle style)
        {
            var pointStyle = new PointStyle(style.PointStyle,
                new GeoSolidBrush(style.FillColor.CreateGeoColor()),
                new GeoPen(style.OutlineColor.CreateGeoColor(), style.OutlineThickness), (int)style.PointSize);
            return pointStyle;
        }

        /// <summary>
        /// The pen colour comes from the symbology's FillColor; OutlineColor is not used for lines.
        /// </summary>
        public static LineStyle GetMapStyle(this ISymbologyPolylineFeatureStyle style)
        {
            var lineStyle = new LineStyle(new GeoPen(style.FillColor.CreateGeoColor(), style.LineThickness)
            {
                DashStyle = style.LineStyle
            });
            return lineStyle;
        }

        /// <summary>
        /// The outline pen takes OutlineColor, LineThickness and OutlineStyle, and the fill is a
        /// solid brush of FillColor.
        /// </summary>
        public static AreaStyle GetMapStyle(this ISymbologyPolygonFeatureStyle style)
        {
            var areaStyle = new AreaStyle(new GeoPen(style.OutlineColor.CreateGeoColor(), style.LineThickness)
            {
                DashStyle = style.OutlineStyle
            },
                new GeoSolidBrush(style.FillColor.CreateGeoColor()));
            return areaStyle;
        }

        /// <summary>
        /// Transparency is not carried over, so the created point style gets CreateStylePoint's
        /// default of 20.
        /// </summary>
        public static SymbologyFeatureStylePoint GetFeatureStyle(this PointStyle style)
        {
            var pointStyle = CreateStylePoint(style.SymbolSolidBrush.Color.CreateColor(),
                style.SymbolPen.Color.CreateColor(),
                style.SymbolPen.Width, style.SymbolSize, style.SymbolType);
            return pointStyle;
        }

        /// <summary>
        /// The outline colour is not passed, so the result's OutlineColor is the fixed red from
        /// CreateStyleArea. Converting that back with GetMapStyle therefore draws a red outline.
        /// </summary>
        public static SymbologyFeatureStyleArea GetFeatureStyle(this AreaStyle style)
        {
            var areaStyle = CreateStyleArea(style.FillSolidBrush.Color.CreateColor(),
                style.OutlinePen.Width, style.OutlinePen.DashStyle);
            return areaStyle;
        }

        /// <summary>
        /// Only colour, width and dash style are taken from the outer pen. OutlineColor and
        /// transparency come from CreateStyleLine's fixed values.
        /// </summary>
        public static SymbologyFeatureStyleLine GetFeatureStyle(this LineStyle style)
        {
            var lineStyle = CreateStyleLine(style.OuterPen.Color.CreateColor(), style.OuterPen.Width,
                style.OuterPen.DashStyle);
            return lineStyle;
        }

        /// <summary>
        /// MarkerSize and Size both receive the truncated symbol size. A symbol type missing from
        /// StyleDic throws KeyNotFoundException.
        /// </summary>
        public static void AssignTo(this PointStyle style, IStyleAppearance target)
        {
            target.ShapeType = ShapeType.Point;
            target.Color = style.SymbolSolidBrush.Color.CreateColor();
            target.MarkerSize = (int)style.SymbolSize;
            target.Size = (int)style.SymbolSize;
            target.PointStyle = StyleDic[style.SymbolType];
        }

        public static void AssignTo(this LineStyle style, IStyleAppearance target)
        {
            target.ShapeType = ShapeType.Line;
            target.LineColor = style.OuterPen.Color.CreateColor();
            target.Width = (int)style.OuterPen.Width;
            // Indexes DashStyleDic directly, so a pen dash style outside its six entries throws
            // here.
            target.DashStyle = DashStyleDic[style.OuterPen.DashStyle];
        }

        public static void AssignTo(this AreaStyle style, IStyleAppearance target)
        {
            target.ShapeType = ShapeType.Polygon;
            target.Color = style.FillSolidBrush.Color.CreateColor();
            target.Width = (int)style.OutlinePen.Width;
            target.LineColor = style.OutlinePen.Color.CreateColor();
            target.DashStyle = DashStyleDic[style.OutlinePen.DashStyle];
        }

        /// <summary>
        /// Both MarkerSize and Size are written to SymbolSize in turn, so the final SymbolSize is
        /// Size.
        /// </summary>
        public static void AssignTo(this IStyleAppearance style, PointStyle target)
        {
            target.SymbolSolidBrush.Color = style.Color.CreateGeoColor();
            target.SymbolSize = style.MarkerSize;
            target.SymbolSize = style.Size;
            target.SymbolType = GetSymbolType(style.PointStyle);
        }

        /// <summary>
        /// Uses GetDashType, so an unmapped TOC dash style becomes the enum's default instead of
        /// throwing.
        /// </summary>
        public static void AssignTo(this IStyleAppearance style, LineStyle target)
        {
            target.OuterPen.Color = style.LineColor.CreateGeoColor();
            target.OuterPen.Width = style.Width;
            target.OuterPen.DashStyle = GetDashType(style.DashStyle);
        }

        public static void AssignTo(this IStyleAppearance style, AreaStyle target)
        {
            target.FillSolidBrush.Color = style.Color.CreateGeoColor();
            target.OutlinePen.Width = style.Width;
            target.OutlinePen.Color = style.LineColor.CreateGeoColor();
            target.OutlinePen.DashStyle = GetDashType(style.DashStyle);
        }

        /// <summary>
        /// Copies visibility and the symbology to the other appearance. The plain drawing
        /// properties are copied only when there is no symbology to carry the styling.
        /// </summary>
        public static void AssignSymbologyTo(this IStyleAppearance style, IStyleAppearance other)
        {
            other.Visible = style.Visible;
            other.MapSuiteSymbology = style.MapSuiteSymbology;

            if (style.MapSuiteSymbology != null) return;

            other.Width = style.Width;
            other.LineColor = style.LineColor;
            other.MarkerColor = style.MarkerColor;
            other.Color = style.Color;
            other.DashStyle = style.DashStyle;
            other.MarkerSize = style.MarkerSize;
            other.MarkerStyle = style.MarkerStyle;
            other.ShowMarker = style.ShowMarker;
            other.PointStyle = style.PointStyle;
            other.Size = style.Size;
        }
        #region internal symbology 
        /// <summary>
        /// The single field name offered for classifying and labelling in CreateMapsuiteSymbology.
        /// </summary>
        private const string FakeSymbolField = "TS Value";

        /// <summary>
        /// Builds a point feature style whose defaults are a 5-unit circle with no outline and
        /// transparency 20.
        /// </summary>
        public static SymbologyFeatureStylePoint CreateStylePoint(Color fillColor, Color outlineColor,
            float outlineThickness = 0, float size = 5, PointSymbolType pStyle = PointSymbolType.Circle, int trans = 20)
        {
            return new SymbologyFeatureStylePoint()
            {
                FillColor = fillColor,
                OutlineColor = outlineColor,
                OutlineThickness = outlineThickness,
                PointSize = size,
                Transparency = trans,
                PointStyle = pStyle,
            };
        }

        /// <summary>
        /// OutlineColor is always red here; only fill colour, thickness, dash style and
        /// transparency come from the caller.
        /// </summary>
        public static SymbologyFeatureStyleLine CreateStyleLine(Color fillColor, float lineThickness = 2,
            LineDashStyle lStyle = LineDashStyle.Solid, int trans = 20)
        {
            return new SymbologyFeatureStyleLine()
            {
                FillColor = fillColor,
                OutlineColor = Color.Red,
                LineThickness = lineThickness,
                Transparency = trans,
                LineStyle = lStyle,
            };
        }

        /// <summary>
        /// Like CreateStyleLine, but the dash style goes to OutlineStyle, and OutlineColor is again
        /// fixed red.
        /// </summary>
        public static SymbologyFeatureStyleArea CreateStyleArea(Color fillColor, float lineThickness = 2,
            LineDashStyle lStyle =
                LineDashStyle.Solid, int trans = 20)
        {
            return new SymbologyFeatureStyleArea()
            {
                FillColor = fillColor,
                OutlineColor = Color.Red,
                LineThickness = lineThickness,
                Transparency = trans,
                OutlineStyle = lStyle
            };
        }
        #endregion

        /// <summary>
        /// Copies alpha, red, green and blue one-to-one, so a round trip through CreateGeoColor
        /// keeps the colour unchanged.
        /// </summary>
        public static Color CreateColor(this GeoColor gColor)
        {
            return Color.FromArgb(gColor.AlphaComponent, gColor.RedComponent, gColor.GreenComponent,
                  gColor.BlueComponent);
        }

        public static GeoColor CreateGeoColor(this Color color)
        {
            return GeoColor.FromArgb(color.A,
                                     color.R, color.G,
                                     color.B);
        }

        /// <summary>
        /// Returns null for layer types that are neither a reach, a node nor an area, because no
        /// symbology class is chosen for them.
        /// </summary>
        public static IMapSuiteSymbology CreateMapsuiteSymbology(this ResultLayer layer)
        {
            var type = layer.LayerType;
            var style = layer.ClassifiedStyle;

            MapSuiteSymbologyBase mapSuiteSymbology = null;
            if (type.IsReach())
                mapSuiteSymbology = new MapSuiteSymbologyLine();
            else if (type == NetElementType.Node)
                mapSuiteSymbology = new MapSuiteSymbologyPoint();
            else if (type == NetElementType.Area)
                mapSuiteSymbology = new MapSuiteSymbologyArea();

            if (mapSuiteSymbology != null)
            {
                // Fixed settings: graduated colour, labels shown, empty label field, font size 5
                // in yellow, and FakeSymbolField as the symbol field.
                mapSuiteSymbology.SymbologyType = SymbologyOption.GraduatedColor;
                mapSuiteSymbology.LabelVisible = true;
                mapSuiteSymbology.LabelField = "";
                mapSuiteSymbology.FontSize = 5;
                mapSuiteSymbology.FontColor = Color.Yellow;
                mapSuiteSymbology.ShowSymbol = true;
                mapSuiteSymbology.SymbolField = FakeSymbolField;
                // The delegate ignores its argument and always offers FakeSymbolField as the only
                // classification field.
                mapSuiteSymbology.GetAllFieldsForClassify = (param0) => new Dictionary<string, string>()
                                                                           {

                                                                               {
                                                                                   FakeSymbolField,
                                                                                   FakeSymbolField
                                                                               }
                                                                           };
                mapSuiteSymbology.AllLabelFieldsDescription = new Dictionary<string, string>()
                                                                  {
                                                                      {
                                                                          FakeSymbolField,
                                                                          FakeSymbolField
                                                                      }
                                                                  };
                mapSuiteSymbology.GetSymbolStyles = new List<SymbolStyle>() { SymbolStyle.Shape, SymbolStyle.Color };


                // Each class break becomes one category setting, in break order.
                foreach (ClassBreak classBreak in style.ClassBreaks)
                {
                    // "g6" keeps six significant digits for the description only. For example,
                    // 3.14159265 is described as "TS Value> 3.14159", while Value keeps the full
                    // invariant text that GetResultLayer parses back.
                    var sValue = string.Format("{0:g6}", classBreak.Value);
                    var set = new SymbologyCategorySetting()
                    {
                        SymbolType = layer.SymbologyType.GetSymbologyOption(),
                        Value = classBreak.Value.ToString(CultureInfo.InvariantCulture),
                        Description = string.Format("TS Value> {0}", sValue)
                    };
                    // The break's style that is read matches the layer type. Reach and node are
                    // tested in the opposite order from the type test above.
                    if (type == NetElementType.Node)
                        set.SymbolFeature = classBreak.DefaultPointStyle.GetFeatureStyle();
                    else if (type.IsReach())
                        set.SymbolFeature = classBreak.DefaultLineStyle.GetFeatureStyle();
                    else if (type == NetElementType.Area)
                        set.SymbolFeature = classBreak.DefaultAreaStyle.GetFeatureStyle();

                    mapSuiteSymbology.SpecifiedSymbols.Add(set);
                }
                // Describes the field's value range with the layer's min and max formatted in the
                // current culture. For min 0 and max 10 it adds "0" and "10"; when min equals max,
                // for example 3 and 3, it adds only one entry.
                var fieldAllValues = new FieldValueType(typeof(float), false);
                var min = layer.ValueMin;
                var max = layer.ValueMax;
                fieldAllValues.FieldValuesDescriptions.Add(min.ToString(CultureInfo.CurrentCulture),
                    min.ToString(CultureInfo.CurrentCulture));
                if (!max.Equals(min))
                    fieldAllValues.FieldValuesDescriptions.Add(max.ToString(CultureInfo.CurrentCulture),
                           max.ToString(CultureInfo.CurrentCulture));

                // Whatever field name is asked for, the same value range is returned.
                mapSuiteSymbology.GetFieldValueTypeFromName = (param0) => fieldAllValues;
            }


            return mapSuiteSymbology;
        }

        /// <summary>
        /// SingleSymbol maps to SingleColor, and every other classification maps to GraduatedColor.
        /// </summary>
        public static SymbologyOption GetSymbologyOption(this ResultLayer.SymbolClassifiedType symType)
        {
            return symType == ResultLayer.SymbolClassifiedType.SingleSymbol ? SymbologyOption.SingleColor : SymbologyOption.GraduatedColor;
        }

        /// <summary>
        /// A ramp from opaque black to opaque white, not inverted.
        /// </summary>
        public static SymbologyGraduatedColorSpecific CreateColorRamp()
        {
            return new SymbologyGraduatedColorSpecific()
            {
                ColorRamp = new ColorRamp()
                {
                    FromColor = Color.FromArgb(0, 0, 0),
                    ToColor = Color.FromArgb(255, 255, 255),
                },
                Invert = false
            };
        }

        /// <summary>
        /// A size range that defaults to 1 to 15.
        /// </summary>
        public static SymbologyGraduatedSizeSpecific CreateSizeRange(float f = 1.0f, float t = 15.0f)
        {
            return new SymbologyGraduatedSizeSpecific()
            {
                SizeFrom = f,
                SizeTo = t,
            };
        }
    }
}
