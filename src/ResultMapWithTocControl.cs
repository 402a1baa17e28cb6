/*
 * Keeps a table of contents of style appearances (result layers and background layers) in step
 * with a map view, and drives a result browser in a collapsible panel under the table of contents.
 * Most layer changes copy the TOC list, edit the copy, push its result layers to the map with
 * ApplyLayersChange, then assign the copy back to the TOC and call UpdateContent. TOC events run
 * the other way, restyling, reordering or removing map layers, or are re-raised to the host.
 * Background layers go through the map's BackLayersMng, and animation state and results are
 * forwarded to both the map and the browser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LANNOLOR.Chart.Map.ResultMapViewThinkgeo;
using LANNOLOR.Chart.TOC;
using LANNOLOR.Chart.TOC.Interface;
using LANNOLOR.ResultPresenter.ResultDataService.Interface;
using LANNOLOR.ResultPresenter.ResultTocControl.Interface;

namespace LANNOLOR.Chart.Map.ResultMapWithToc
{
    public partial class ResultMapWithTocControl : UserControl
    {
        /// <summary>
        /// Re-raised unchanged whenever the TOC reports a drop.
        /// </summary>
        public event DragEventHandler OnDroppedObject;
        /// <summary>
        /// Raised after the TOC adds an item, carrying the TOC's current appearance as the event
        /// data.
        /// </summary>
        public event EventHandler<IStyleAppearance> OnAddItem;

        public ResultMapView MapView { get { return resultMapView1; } }

        public ResultPresenter.ResultBrowser.ResultBrowserControl ResultBrowser { get { return resultBrowserControl1; } }

        public ResultMapWithTocControl()
        {
            InitializeComponent();
            // The TOC handlers are attached once here, and each one routes a TOC change back into
            // the map or out to the host.
            this.toc.OnAppearanceChanged += toc_OnAppearanceChanged;
            this.toc.OnStyleRemoved += toc_OnStyleRemoved;
            this.toc.OnDroppedObject += toc_OnDroppedObject;
            this.toc.OnSequenceChanged += toc_OnSequenceChanged;
            this.toc.OnAddItem += toc_OnAddItem;
            // The map calls this with identified time series ids; a true result means something
            // was shown in the browser.
            MapView.IdenfierHandle = IdentifierBrowser;
        }

        public IEnumerable<IStyleAppearance> GetMapLayers()
        {
            return toc.StyleAppeareanceList;
        }

        /// <summary>
        /// Returns false for null or empty input. Otherwise only ids matching the first one on
        /// DsId, item NetType and EId are shown, so ids from two datasets plot just the first id's
        /// dataset. The lower panel starts collapsed and is opened here.
        /// </summary>
        private bool IdentifierBrowser(IList<TsDataId> tsIds)
        {
            if (tsIds == null || tsIds.Count == 0) return false;
            var first = tsIds.First();
            var tss =tsIds.Where(id => id.DsId==first.DsId 
                && id.TsItemType.NetType == first.TsItemType.NetType 
                && id.EId.Equals(first.EId)).ToList();
            splitContainer2.Collapsed = false;
            resultBrowserControl1.MapView_DisplayTsData(null,new ResultPresenter.ResultTocControl.Interface.NewTsPlotArgs(tss));
            return true;
        }

   


        void toc_OnAddItem(object sender, EventArgs e)
        {
            // The appearance comes from the TOC's current item, not from the event arguments.
            var s = (IStyleAppearance)(toc.StyleAppeareanceCurrent);
            if (OnAddItem != null)
            {
                OnAddItem(sender, s);
            }
        }

        /// <summary>
        /// The sender is the removed appearance. A result appearance makes the map rebuild its
        /// result layers from the TOC list, and a background appearance has its layer removed from
        /// BackLayersMng; the two checks are independent.
        /// </summary>
        void toc_OnStyleRemoved(object sender, EventArgs e)
        {
            if (sender is ResultStyleAppearance)
            {
                var list = toc.StyleAppeareanceList.ToList();
                resultMapView1.ApplyLayersChange(list.GetInsideLayers(), null);
            }
            var s = sender as BackLayerAppearance;
            if (s != null)
            {
                resultMapView1.BackLayersMng.RemoveBackLayer(new[] { s.GetBackGroudLayer() });
            }
        }

        public void HandleAnimateStateChange(AnimateState newState)
        {
            // The TOC is disabled only while the state is Running, which blocks layer edits during
            // playback.
            toc.Enabled = !(newState == AnimateState.Running);
            MapView.UpdateAnimationState(newState);
            ResultBrowser.UpdateAnimationState(newState);
        }

        /// <param name="surroundingOnly">Applying for surround-assembling only</param>
        public void UpdateAnimationResult(AnimateInfo aInfo, bool surroundingOnly = false)
        {
            // Only the map receives surroundingOnly; the browser always gets the whole animation
            // info.
            MapView.UpdateAnimationResult(aInfo, surroundingOnly);
            ResultBrowser.UpdateAnimationResult(aInfo);
        }

        public void ClearAll()
        {
            resultMapView1.ClearAll();
            resultBrowserControl1.ClearDataGrid();
            // The map was cleared directly above, so the TOC just gets a fresh empty list and no
            // ApplyLayersChange is needed.
            toc.StyleAppeareanceList = new List<IStyleAppearance>();
            toc.UpdateContent();
        }

        /// <summary>
        /// Drops every appearance matched to the file's path, tells the map about the removed file
        /// before rebuilding its result layers, and returns how many entries remain, background
        /// layers included.
        /// </summary>
        public int UpdateTsFileRemoved(TsFileProperties tsFile)
        {
            var file = tsFile.FilePath;
            var appList = toc.StyleAppeareanceList.ToList();
            var matches = appList.GetMatched(file);
            foreach (var match in matches)
            {
                appList.Remove(match);
            }
            resultMapView1.UpdateFileRemoving(tsFile);
            resultMapView1.ApplyLayersChange(appList.GetInsideLayers(), null);
            toc.StyleAppeareanceList = appList;
            toc.UpdateContent();
            return appList.Count;
        }

        /// <summary>
        /// For updating when time-serie files properties(such as datasetName) changed
        /// </summary>
        public int UpdateTsFileProperties(TsFileProperties tsFile)
        {
            var file = tsFile.FilePath;
            // Collects the data types whose flag is false; for example {A: true, B: false} gives
            // [B].
            var removedItems = (from ts in tsFile.DataTypesContained where !ts.Value select ts.Key).ToList();
            var appList = toc.StyleAppeareanceList.ToList();
            // With an empty list it returns 0 at once, leaving the map and the TOC untouched.
            if (appList.Count == 0) return 0;
            var matches = appList.GetMatched(removedItems, file);
            foreach (var match in matches)
            {
                appList.Remove(match);
            }
            resultMapView1.ApplyLayersChange(appList.GetInsideLayers(), null);
            toc.StyleAppeareanceList = appList;
            toc.UpdateContent();
            return appList.Count;
        }

        /// <summary>
        /// Rebuilds result layers from saved appearances. A saved layer is kept only if its
        /// TocSource equals a loaded file path, ignoring case, and the map can initialise it;
        /// otherwise it is skipped without notice. Saved symbology and visibility are copied onto
        /// the new appearance.
        /// </summary>
        public void RestoreResultLayers(IList<IStyleAppearance> layers, IList<TsFileProperties> loadedFiles)
        {
            var appList = new List<IStyleAppearance>();
            var resultLayers = layers.OfType<ResultStyleAppearance>();
            foreach (var layer in resultLayers)
            {
                var tLayer = layer.Layer;
                var file = loadedFiles.FirstOrDefault(f => f.FilePath.Equals(layer.TocSource, StringComparison.InvariantCultureIgnoreCase));
                if (file == null)continue;
                var dataLayer = new ResultMapLayer
                    {
                        File = file,
                        Type = tLayer.ItemSet,
                        Mode = tLayer.Mode,
                        Alias = layer.Title,
                        SourceId = file.SourceId
                    };
                var res = resultMapView1.InitializeResult(dataLayer);
                if (res == null) continue;
                var newLayer = res.CreateStyleAppearance();
                newLayer.MapSuiteSymbology = layer.MapSuiteSymbology;
                newLayer.Visible = layer.Visible;
                appList.Add(newLayer);
            }
            // Layers are applied to the map before the saved styles are pushed to each result
            // layer.
            resultMapView1.ApplyLayersChange(appList.GetInsideLayers(), null);
            foreach (var newLayer in appList.OfType<ResultStyleAppearance>())
            {
                resultMapView1.UpdateLayerStyle(newLayer.GetResultLayer());
            }
            // Background appearances are reused as the same objects and only restyled, never
            // reinitialised.
            var backGroundLayers = layers.OfType<BackLayerAppearance>().ToList();
            foreach (var backGroundLayer in backGroundLayers)
            {
                resultMapView1.BackLayersMng.UpdateLayerStyle(backGroundLayer.GetBackGroudLayer());
            }
            // Background entries are appended after all result entries in the TOC list.
            appList.AddRange(backGroundLayers);
            toc.StyleAppeareanceList = appList;
            toc.UpdateContent();
        }

        /// <summary>
        /// Inserts the new layer at position, which defaults to 0 (the top); List.Insert throws if
        /// position is greater than the list count. Nothing changes if the map cannot initialise
        /// the layer.
        /// </summary>
        public void DisplayResult(ResultMapLayer tsResultLayer, int position = 0)
        {
            var appList = toc.StyleAppeareanceList.ToList();
            var res = resultMapView1.InitializeResult(tsResultLayer);
            if (res == null) return;
            // An empty or null alias keeps the alias the map assigned.
            if (!string.IsNullOrEmpty(tsResultLayer.Alias)) res.Alias = tsResultLayer.Alias;
            var newLayer = res.CreateStyleAppearance();
            appList.Insert(position, newLayer);
            resultMapView1.ApplyLayersChange(appList.GetInsideLayers(), null);
            var aInfo = AnimateService.Instance.CurrentAnimateInfo;
            // When an animation has passed step 0, the map is refreshed with surroundingOnly set
            // so the new layer shows the current step.
            if (aInfo != null && aInfo.StepNo1 > 0)
            {
                UpdateAnimationResult(aInfo, true);
            }
            toc.StyleAppeareanceList = appList;
            toc.UpdateContent();
        }

        void toc_OnSequenceChanged(object sender, EventArgs e)
        {
            // Background overlays are reordered first, then result layers are reapplied in the
            // TOC's new order.
            resultMapView1.BackLayersMng.RearrangeOverLaysOrder(toc.StyleAppeareanceList.GetBackLayers(false));
            resultMapView1.ApplyLayersChange(toc.StyleAppeareanceList.GetInsideLayers(), null);
        }

        /// <summary>
        /// The sender can be a collection of appearances, a single background appearance or a
        /// single result appearance.
        /// </summary>
        void toc_OnAppearanceChanged(object sender, TocEventArgs e)
        {
            var layers = sender as IEnumerable<IStyleAppearance>;
            if (layers != null)
            {
                // For a collection, each background entry is handled again as its own sender. The
                // collection itself then falls through to the trigger checks, where only a
                // sequence or visibility change has any effect.
                foreach (var layer in layers.OfType<BackLayerAppearance>())
                {
                    this.toc_OnAppearanceChanged(layer, e);
                }
            }
            var bLayer = sender as BackLayerAppearance;
            if (bLayer != null)
            {
                resultMapView1.BackLayersMng.UpdateLayerStyle(bLayer.GetBackGroudLayer());
                return;
            }
            // A sequence or visibility change rebuilds all result layers, which copies each entry's
            // order and Visible onto the map; no style update is needed.
            if (e.Trigger==Trigger.SeqChanged || e.Trigger == Trigger.VisibilityChanged)
            {
                resultMapView1.ApplyLayersChange(toc.StyleAppeareanceList.GetInsideLayers(), null);
                return;
            }
            // Alias changes skip the style update. Every other trigger restyles a result layer.
            if (e.Trigger != Trigger.AliasChanged)
            {
                var rLayer = sender as ResultStyleAppearance;
                if (rLayer != null)
                {
                    resultMapView1.UpdateLayerStyle(rLayer.GetResultLayer());
                }
            }
        }

        void toc_OnDroppedObject(object sender, DragEventArgs e)
        {
            if (OnDroppedObject != null)
            {
                OnDroppedObject(sender, e);
            }
        }

        /// <summary>
        /// Lets the user add a shape, image or chart raster file as a background layer. On OK, the
        /// layer is created through BackLayersMng according to the chosen category and then added
        /// to the TOC.
        /// </summary>
        private void buttonAddLayer_Click(object sender, EventArgs e)
        {
            var dialog = new MapSuite.UserControls.Symbology.AddLayerForm();
          dialog.SupportedLayerType(MapSuite.UserControls.Symbology.Data.Interface.CustomerLayerCatogary.ShapeLayer,
            MapSuite.UserControls.Symbology.Data.Interface.CustomerLayerCatogary.MikeZeroChartRasterLayer,
            MapSuite.UserControls.Symbology.Data.Interface.CustomerLayerCatogary.RasterImageLayer);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
            var p = dialog.SymbologySetting;
                ResultMapViewThinkgeo.BackgroundLayers.BackgroundLayer bLayer = null;
                switch (dialog.CatogaryType)
                {
                case MapSuite.UserControls.Symbology.Data.Interface.CustomerLayerCatogary.ShapeLayer:
                var sP = p as MapSuite.UserControls.Symbology.Data.Interface.IFeatureFileLayerSymbology;
                    if (sP != null)
                    {
                       bLayer= resultMapView1.BackLayersMng.AddBackLayer(sP.FileName, ResultMapViewThinkgeo.BackgroundLayers.BackLayerType.Shape, null, 1);
                    }
                    break;
                case MapSuite.UserControls.Symbology.Data.Interface.CustomerLayerCatogary.RasterImageLayer:
                var iP = p as MapSuite.UserControls.Symbology.Data.Interface.IImageLayerSymbology;
                    if (iP != null)
                    {
                        ThinkGeo.MapSuite.Core.RectangleShape rect=null;
                        // Corners typed in by hand must satisfy lx < ux and ly < uy; otherwise the
                        // dialog is disposed and nothing is added.
                        if(!iP.UseWorldFile)
                        {
                            var lx = iP.LowerLeftX;
                            var ly = iP.LowerLeftY;
                            var ux = iP.UpperRightX;
                            var uy = iP.UpperRightY;
                            if (lx < ux && ly < uy)
                            {
                                // The rectangle takes the upper-left corner first, then the
                                // lower-right corner, so lower-left (0,0) and upper-right (10,5)
                                // give RectangleShape(0, 5, 10, 0).
                                rect = new ThinkGeo.MapSuite.Core.RectangleShape(lx, uy, ux, ly);
                            }
                            else
                            {
                                dialog.Dispose();
                                return;
                            }
                        }
                        else
                        {
                            var pWorldFile = WorldFile.ReadWorldFile(iP.FileName,null);
                            // If the world file cannot be read, rect stays null and the image
                            // layer is still added with a null rectangle.
                            if (pWorldFile != null)
                            {
                                rect = new ThinkGeo.MapSuite.Core.RectangleShape(pWorldFile.X0, pWorldFile.Y1,
                                    pWorldFile.X1, pWorldFile.Y0);
                            }

                        }
                        bLayer = resultMapView1.BackLayersMng.AddBackLayer(iP.FileName, ResultMapViewThinkgeo.BackgroundLayers.BackLayerType.Image, rect, 1);
                    }
                    break;
                case MapSuite.UserControls.Symbology.Data.Interface.CustomerLayerCatogary.MikeZeroChartRasterLayer:
                var mP = p as MapSuite.UserControls.Symbology.Data.Interface.IMzChartRasterSymbology;
                    if (mP != null)
                    {
                        bLayer = resultMapView1.BackLayersMng.AddBackLayer(mP.FileName, ResultMapViewThinkgeo.BackgroundLayers.BackLayerType.ChartRaster,
                            null, Math.Max(1, mP.ItemNo));
                    }
                    break;
                }
                if (bLayer != null)
                {
                    var appList = toc.StyleAppeareanceList.ToList();
                    // The insert index comes from the TOC count and the manager's background layer
                    // count; for example, 5 entries and a count of 3 give index 5 - 2 = 3.
                    var position = appList.Count - (resultMapView1.BackLayersMng.BackLayerCount - 1);
                    var newAp = new BackLayerAppearance(bLayer)
                        {
                            LayerType = dialog.CatogaryType,
                            DataSource = dialog.SymbologySetting
                        };
                    appList.Insert(position, newAp);
                    toc.StyleAppeareanceList = appList;
                    toc.UpdateContent();
                }
            }
            // Reached on both cancel and success; the invalid-corner path disposes the dialog
            // itself before returning.
            dialog.Dispose();
        }
    }
}
