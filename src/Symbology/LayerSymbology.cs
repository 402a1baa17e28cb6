using System.IO;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;

namespace LANNOLOR.MapSuite.UserControls.Symbology.Data
{
    /// <summary>
    /// Settings of a background layer read from a file.
    /// </summary>
    public abstract class FileLayerSymbology : ISymbologyUIControlData
    {
        /// <summary>
        /// Gets or sets the file name.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Fails when the file name is empty or the file does not exist.
        /// </summary>
        public bool Validation(out string msg)
        {
            msg = null;
            if (string.IsNullOrWhiteSpace(FileName))
            {
                msg = "Please choose a file.";
            }
            else if (!File.Exists(FileName))
            {
                msg = "File not found: " + FileName;
            }
            return msg == null;
        }
    }

    /// <summary>
    /// Settings of a background layer read from a feature file.
    /// </summary>
    public class FeatureFileLayerSymbology : FileLayerSymbology, IFeatureFileLayerSymbology
    {
    }

    /// <summary>
    /// Settings of a background raster image.
    /// </summary>
    public class ImageLayerSymbology : FileLayerSymbology, IImageLayerSymbology
    {
        /// <summary>
        /// Gets or sets a value telling whether the extent comes from the world file.
        /// </summary>
        public bool UseWorldFile { get; set; }

        /// <summary>
        /// Gets or sets the lower-left X of the extent.
        /// </summary>
        public double LowerLeftX { get; set; }

        /// <summary>
        /// Gets or sets the lower-left Y of the extent.
        /// </summary>
        public double LowerLeftY { get; set; }

        /// <summary>
        /// Gets or sets the upper-right X of the extent.
        /// </summary>
        public double UpperRightX { get; set; }

        /// <summary>
        /// Gets or sets the upper-right Y of the extent.
        /// </summary>
        public double UpperRightY { get; set; }
    }

    /// <summary>
    /// Settings of a background chart raster.
    /// </summary>
    public class MzChartRasterSymbology : FileLayerSymbology, IMzChartRasterSymbology
    {
        /// <summary>
        /// Gets or sets the item number.
        /// </summary>
        public int ItemNo { get; set; }
    }
}
