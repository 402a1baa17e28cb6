/*
 * A user control that paints the background layers, then the result layers of the files in
 * `ResultContainer`, with GDI+. Each element is coloured by the class break its value falls in at
 * the current step, and left clicks turn into element ids for `IdenfierHandle`. `InitializeResult`
 * builds a layer with its value range and breaks. The host passes the layer list through
 * `ApplyLayersChange`, the step through `UpdateAnimationResult` and the play state through
 * `UpdateAnimationState`. Every paint and click recomputes a transform that fits all visible
 * content into the control, so the view has no pan or zoom and refits whenever layers change.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LANNOLOR.Chart.Map.ResultMapViewThinkgeo.BackgroundLayers;
using LANNOLOR.ResultPresenter.ResultDataService.Interface;
using NetTopologySuite.Geometries;
using ThinkGeo.MapSuite.Core;

namespace LANNOLOR.Chart.Map.ResultMapViewThinkgeo
{
    /// <summary>
    /// A map that draws background layers and result layers with GDI+.
    /// </summary>
    public class ResultMapView : UserControl
    {
        /// <summary>
        /// Pixel margin kept clear on each side of the fitted map.
        /// </summary>
        private const int Gap = 10;
        /// <summary>
        /// Result layers with index 0 on top; this list is replaced wholesale by
        /// `ApplyLayersChange`.
        /// </summary>
        private List<ResultLayer> _layers = new List<ResultLayer>();
        /// <summary>
        /// Step index into each series; `GetItems` clamps it per series.
        /// </summary>
        private int _step;
        /// <summary>
        /// Read only by the click handler, which ignores clicks while the animation runs.
        /// </summary>
        private AnimateState _state;

        /// <summary>
        /// Initializes a new instance of the <see cref="ResultMapView"/> class.
        /// </summary>
        public ResultMapView()
        {
            // Every paint redraws everything, so double buffering avoids flicker. The transform
            // depends on `ClientSize`, so a resize must repaint.
            DoubleBuffered = true;
            ResizeRedraw = true;
            BackColor = System.Drawing.Color.White;
            // Adding, removing or restyling a background layer triggers a repaint.
            BackLayersMng.Changed += (s, e) => Invalidate();
        }

        /// <summary>
        /// Gets or sets the handler that shows the series of identified elements.
        /// </summary>
        public Func<IList<TsDataId>, bool> IdenfierHandle { get; set; }

        /// <summary>
        /// Gets the background layers.
        /// </summary>
        public BackLayerManager BackLayersMng { get; } = new BackLayerManager();

        /// <summary>
        /// Builds a result layer for an item set of a file; null when there is no such data.
        /// </summary>
        public ResultLayer InitializeResult(ResultMapLayer layer)
        {
            var file = ResultContainer.Instance.ResultFiles.GetResultFile(layer.SourceId);
            // A missing file or an item set with no series yields null, and no layer is built.
            var series = file == null ? null : file.GetSeries(layer.Type).ToList();
            if (series == null || series.Count == 0)
            {
                return null;
            }
            // The range spans every element and every step, so the colours stay fixed for the
            // whole animation.
            var values = series.SelectMany(s => s.Values).ToList();
            var min = values.Min();
            var max = values.Max();
            var result = new ResultLayer
            {
                ItemSet = layer.Type,
                Mode = layer.Mode,
                Alias = layer.Alias,
                Title = layer.Type.Q.EumQuantity.Item,
                Visible = true,
                LayerType = layer.Type.NetType,
                QType = layer.Type.Q,
                SourceFileId = layer.SourceId,
                ValueMin = min,
                ValueMax = max,
                SymbologyType = ResultLayer.SymbolClassifiedType.ClassBreak,
                ClassifiedStyle = new ClassBreakStyle()
            };
            // A flat range gets a single break, because spreading it over five would give equal
            // values.
            var count = min == max ? 1 : 5;
            for (var i = 0; i < count; i++)
            {
                var t = count == 1 ? 0 : i / (count - 1.0);
                // The colour runs from blue at t = 0 to red at t = 1; the middle break (t = 0.5)
                // is (127, 0, 127).
                var color = GeoColor.FromArgb(255, (int)(255 * t), 0, (int)(255 * (1 - t)));
                var outline = GeoColor.FromArgb(255, 0, 0, 0);
                // Break values divide the range by 5 whatever the count. With min 0 and max 10,
                // the breaks are 0, 2, 4, 6 and 8, and 8 is red.
                result.ClassifiedStyle.ClassBreaks.Add(new ClassBreak
                {
                    Value = min + i * (max - min) / 5,
                    DefaultPointStyle = new PointStyle(PointSymbolType.Circle, new GeoSolidBrush(color), new GeoPen(outline, 1), 8),
                    DefaultLineStyle = new LineStyle(new GeoPen(color, 3)),
                    DefaultAreaStyle = new AreaStyle(new GeoPen(outline, 1), new GeoSolidBrush(color))
                });
            }
            return result;
        }

        /// <summary>
        /// Replaces the drawn result layers, index 0 on top.
        /// </summary>
        public void ApplyLayersChange(ResultLayerList layers, ResultLayerList second)
        {
            // The copy keeps later changes to the caller's list from reaching the drawing until
            // this method is called again.
            _layers = layers.ToList();
            Invalidate();
        }

        /// <summary>
        /// Redraws a result layer with its class breaks.
        /// </summary>
        public void UpdateLayerStyle(ResultLayer layer)
        {
            // Class breaks are read at paint time, so a repaint applies the new style.
            Invalidate();
        }

        /// <summary>
        /// Drops the result layers of a file.
        /// </summary>
        public void UpdateFileRemoving(TsFileProperties file)
        {
            // Layers are matched to the file by source id.
            _layers.RemoveAll(l => l.SourceFileId == file.SourceId);
            Invalidate();
        }

        /// <summary>
        /// Drops all result and background layers.
        /// </summary>
        public void ClearAll()
        {
            _layers.Clear();
            // Works on a copy because `RemoveBackLayer` replaces the list. Its `Changed` event
            // then repaints the cleared view.
            BackLayersMng.RemoveBackLayer(BackLayersMng.Layers.ToList());
        }

        /// <summary>
        /// Draws the step of the animation.
        /// </summary>
        public void UpdateAnimationResult(AnimateInfo aInfo, bool surroundingOnly)
        {
            // Only `StepNo1` is used; out-of-range steps are clamped later in `GetItems`.
            _step = aInfo.StepNo1;
            Invalidate();
        }

        /// <summary>
        /// Keeps the animation state.
        /// </summary>
        public void UpdateAnimationState(AnimateState state)
        {
            _state = state;
        }

        /// <summary>
        /// Draws the background layers, then the result layers.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var map = GetTransform();
            // With nothing visible there is no envelope to fit, and the control stays blank.
            if (map == null)
            {
                return;
            }
            // Both loops run bottom-up, so index 0 of each list ends up on top and results are
            // drawn over the background.
            foreach (var layer in BackLayersMng.Layers.Where(l => l.Visible).Reverse())
            {
                layer.Draw(e.Graphics, map);
            }
            foreach (var layer in VisibleLayers().Reverse())
            {
                foreach (var item in GetItems(layer))
                {
                    // The element's value at the current step picks its break, and the break
                    // carries the style.
                    var b = GetBreak(layer, item.Item2);
                    var points = item.Item1.Points.Select(p => map(p.X, p.Y)).ToArray();
                    if (b == null || points.Length == 0)
                    {
                        continue;
                    }
                    // The layer's element kind decides which of the break's styles applies; a
                    // missing style skips the element.
                    if (layer.LayerType == NetElementType.Node && b.DefaultPointStyle != null)
                    {
                        GdiStyle.DrawPoint(e.Graphics, b.DefaultPointStyle, points[0]);
                    }
                    else if (layer.LayerType.IsReach() && b.DefaultLineStyle != null)
                    {
                        GdiStyle.DrawLine(e.Graphics, b.DefaultLineStyle, points);
                    }
                    else if (layer.LayerType == NetElementType.Area && b.DefaultAreaStyle != null)
                    {
                        // An area is drawn as one ring, with no holes.
                        GdiStyle.DrawArea(e.Graphics, b.DefaultAreaStyle, new[] { points });
                    }
                }
            }
        }

        /// <summary>
        /// Hands the ids of the elements under a left click to <see cref="IdenfierHandle"/>.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            var map = GetTransform();
            // Clicks are ignored unless they are left clicks, the animation is not running,
            // something is drawn and a handler is set.
            if (e.Button != MouseButtons.Left || _state == AnimateState.Running || map == null || IdenfierHandle == null)
            {
                return;
            }
            var ids = new List<TsDataId>();
            // Every visible layer is tested, so overlapping elements from several layers are all
            // reported together.
            foreach (var layer in VisibleLayers())
            {
                foreach (var item in GetItems(layer))
                {
                    var b = GetBreak(layer, item.Item2);
                    var points = item.Item1.Points.Select(p => map(p.X, p.Y)).ToArray();
                    if (b != null && points.Length > 0 && IsHit(layer.LayerType, b, points, e.Location))
                    {
                        ids.Add(new TsDataId { DsId = layer.SourceFileId, TsItemType = layer.ItemSet, EId = item.Item1.Id });
                    }
                }
            }
            if (ids.Count > 0)
            {
                IdenfierHandle(ids);
            }
        }

        /// <summary>
        /// Nodes hit within half the symbol size plus 1 pixel; a size-8 symbol gives 5 pixels.
        /// Reaches hit within max(half width, 2) + 1 of any segment; a width-3 line gives 3 pixels.
        /// Areas use an even-odd point-in-polygon test.
        /// </summary>
        private static bool IsHit(NetElementType type, ClassBreak b, PointF[] points, System.Drawing.Point click)
        {
            if (type == NetElementType.Node)
            {
                var size = b.DefaultPointStyle == null ? 0 : b.DefaultPointStyle.SymbolSize;
                // Passing the same point twice makes `Distance` the plain distance to the node.
                return Distance(points[0], points[0], click) <= size / 2 + 1;
            }
            if (type.IsReach())
            {
                var width = b.DefaultLineStyle == null ? 0 : b.DefaultLineStyle.OuterPen.Width;
                var tolerance = Math.Max(width / 2, 2) + 1;
                // `Zip` pairs consecutive points into segments.
                return points.Zip(points.Skip(1), (p, q) => Distance(p, q, click)).Any(d => d <= tolerance);
            }
            var inside = false;
            // A ray cast to the right counts edge crossings, and `j` trails `i` so the last edge
            // closes the ring. The Y test excludes horizontal edges, which keeps the division
            // nonzero.
            for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
            {
                var p = points[i];
                var q = points[j];
                if ((p.Y > click.Y) != (q.Y > click.Y) && click.X < (q.X - p.X) * (click.Y - p.Y) / (q.Y - p.Y) + p.X)
                {
                    inside = !inside;
                }
            }
            return inside;
        }

        /// <summary>
        /// Projects the click onto the segment and clamps the projection to the ends. For p (0, 0),
        /// q (10, 0) and a click at (15, 3), t clamps to 1 and the distance is √34 ≈ 5.83.
        /// </summary>
        private static double Distance(PointF p, PointF q, System.Drawing.Point c)
        {
            double dx = q.X - p.X, dy = q.Y - p.Y;
            var len = dx * dx + dy * dy;
            var t = len == 0 ? 0 : Math.Max(0, Math.Min(1, ((c.X - p.X) * dx + (c.Y - p.Y) * dy) / len));
            double ex = p.X + t * dx - c.X, ey = p.Y + t * dy - c.Y;
            return Math.Sqrt(ex * ex + ey * ey);
        }

        private IEnumerable<ResultLayer> VisibleLayers()
        {
            return _layers.Where(l => l.Visible);
        }

        /// <summary>
        /// Pairs each element of the layer's kind with its value at `_step`, re-reading the file on
        /// every call. Duplicate ids keep the last element, and series without a matching element
        /// or without values are skipped.
        /// </summary>
        private IEnumerable<Tuple<ResultElement, double>> GetItems(ResultLayer layer)
        {
            var file = ResultContainer.Instance.ResultFiles.GetResultFile(layer.SourceFileId);
            if (file == null)
            {
                yield break;
            }
            var elements = new Dictionary<string, ResultElement>();
            foreach (var element in file.Elements.Where(el => el.Type == layer.LayerType))
            {
                elements[element.Id] = element;
            }
            foreach (var series in file.GetSeries(layer.ItemSet))
            {
                ResultElement element;
                if (series.Values.Length > 0 && elements.TryGetValue(series.ElementId, out element))
                {
                    // With 24 values, step 30 reads index 23 and a negative step reads index 0.
                    yield return Tuple.Create(element, series.Values[Math.Min(Math.Max(_step, 0), series.Values.Length - 1)]);
                }
            }
        }

        /// <summary>
        /// Picks the highest break at or below the value, and the lowest break for values below all
        /// of them. With breaks 0, 2, 4, 6 and 8, a value of 5 maps to 4 and −1 maps to 0; the
        /// result is null only when there are no breaks.
        /// </summary>
        private static ClassBreak GetBreak(ResultLayer layer, double value)
        {
            var breaks = layer.ClassifiedStyle == null ? new List<ClassBreak>() : layer.ClassifiedStyle.ClassBreaks;
            return breaks.Where(b => b.Value <= value).OrderBy(b => b.Value).LastOrDefault()
                ?? breaks.OrderBy(b => b.Value).FirstOrDefault();
        }

        /// <summary>
        /// Fits the union of visible background bounds and visible result points; returns null when
        /// that union is empty.
        /// </summary>
        private Func<double, double, PointF> GetTransform()
        {
            var env = new Envelope();
            foreach (var layer in BackLayersMng.Layers.Where(l => l.Visible))
            {
                env.ExpandToInclude(layer.GetBounds());
            }
            foreach (var point in VisibleLayers().SelectMany(GetItems).SelectMany(i => i.Item1.Points))
            {
                env.ExpandToInclude(point.X, point.Y);
            }
            if (env.IsNull)
            {
                return null;
            }
            double w = ClientSize.Width - 2 * Gap, h = ClientSize.Height - 2 * Gap;
            // A zero-size dimension drops out of the fit; a single point has both dimensions zero
            // and falls back to a scale of 1.
            var scale = Math.Min(env.Width > 0 ? w / env.Width : double.MaxValue, env.Height > 0 ? h / env.Height : double.MaxValue);
            if (scale == double.MaxValue)
            {
                scale = 1;
            }
            // Centres the scaled envelope in the space left inside the margins.
            var left = Gap + (w - env.Width * scale) / 2;
            var top = Gap + (h - env.Height * scale) / 2;
            // Y is flipped so that `MaxY` is at the top. With an envelope of 0–100 by 0–50 and a
            // 220×120 client, the scale is 2, and the point (100, 0) maps to (210, 110).
            return (x, y) => new PointF((float)(left + (x - env.MinX) * scale), (float)(top + (env.MaxY - y) * scale));
        }
    }
}
