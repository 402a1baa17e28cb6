/*
 * Wraps a ResultLayer as a table-of-contents style entry. The constructors turn the layer's class
 * breaks into an editable symbology through StyleConverter.CreateMapsuiteSymbology. GetResultLayer
 * does the reverse: it rebuilds the breaks from the edited symbols and copies name, title and
 * visibility back into the layer held since construction.
 */
using System.Globalization;
using System.Linq;
using LANNOLOR.Chart.Map.ResultMapViewThinkgeo;
using LANNOLOR.Chart.TOC;
using LANNOLOR.Chart.TOC.Interface;
using LANNOLOR.MapSuite.UserControls.Symbology.Data;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;
using LANNOLOR.ResultPresenter.ResultDataService.Interface;
using ThinkGeo.MapSuite.Core;

namespace LANNOLOR.Chart.Map.ResultMapWithToc
{
    public class ResultStyleAppearance : StyleAppearance
    {
        #region field

        private readonly ResultLayer _layer;
        public ResultLayer Layer => _layer;

        /// <summary>
        /// Rebuilds the layer's class breaks from the specified symbols whose SymbolType equals the
        /// symbology's current SymbologyType, then returns the same layer it mutated.
        /// </summary>
        public ResultLayer GetResultLayer()
        {
            var classBreaks = _layer.ClassifiedStyle.ClassBreaks;
            // The old breaks are cleared first, so the rebuilt list replaces them instead of being
            // appended to them.
            classBreaks.Clear();
            var sbsms =
                MapSuiteSymbology.SpecifiedSymbols.Where(ss => ss.SymbolType == MapSuiteSymbology.SymbologyType)
                    .ToList();
            foreach (var sm in sbsms)
            {
                var classBreak = new ClassBreak
                {
                    Value = double.Parse(sm.Value, CultureInfo.InvariantCulture)
                };
                if (_layer.LayerType.IsReach())
                    classBreak.DefaultLineStyle = StyleConverter.GetMapStyle(sm.SymbolFeature as ISymbologyPolylineFeatureStyle);
                else if (_layer.LayerType == NetElementType.Node)
                    classBreak.DefaultPointStyle = StyleConverter.GetMapStyle(sm.SymbolFeature as ISymbologyPointFeatureStyle);
                else if (_layer.LayerType == NetElementType.Area)
                    classBreak.DefaultAreaStyle = StyleConverter.GetMapStyle(sm.SymbolFeature as ISymbologyPolygonFeatureStyle);
                classBreaks.Add(classBreak);
            }
            // Name goes to Title and Title goes to Alias, which is the inverse of the second
            // constructor's mapping.
            _layer.Title = Name;
            _layer.Alias = Title;
            _layer.Visible = Visible;
            return _layer;
        }
        #endregion

        #region ctor

        public ResultStyleAppearance(ResultLayer layer)
        {
            AllowRemoveFromToc = true;
            _layer = layer;
            MapSuiteSymbology = StyleConverter.CreateMapsuiteSymbology(layer);
        }
        /// <summary>
        /// Unlike the first constructor, this one also takes visibility and names from the layer,
        /// and uses the source file path as both TOC source and group.
        /// </summary>
        public ResultStyleAppearance(ResultLayer layer, string sourceFilePath)
        {
            Visible = layer.Visible;
            AllowRemoveFromToc = true;
            _layer = layer;
            TocSource = sourceFilePath;
            TocGroupName = sourceFilePath;
            Name = layer.Title;
            // Falls back to the layer title when the alias is null or empty.
            Title = string.IsNullOrEmpty(layer.Alias) ? layer.Title : layer.Alias;
            MapSuiteSymbology = StyleConverter.CreateMapsuiteSymbology(layer);
        }

        #endregion
    }
}
