// Stand-in for the projection class of the program's own map extensions, which cannot be had here:
// converts points between two WKT coordinate systems with ProjNET.
using ProjNet.CoordinateSystems;
using ProjNet.CoordinateSystems.Transformations;
using ThinkGeo.MapSuite.Core;

namespace LANNOLOR.MapSuite.Core
{
    /// <summary>
    /// Converts points from an external projection to the map's internal one.
    /// </summary>
    public class PrjProjection
    {
        private readonly string _internalProjection;
        private readonly string _externalProjection;
        private MathTransform _toInternal;

        /// <summary>
        /// Creates a projection between two coordinate systems given as WKT.
        /// </summary>
        public PrjProjection(string internalProjection, string externalProjection)
        {
            _internalProjection = internalProjection;
            _externalProjection = externalProjection;
        }

        /// <summary>
        /// Builds the transform from the external to the internal projection.
        /// </summary>
        public void Open()
        {
            var systems = new CoordinateSystemFactory();
            _toInternal = new CoordinateTransformationFactory().CreateFromCoordinateSystems(
                systems.CreateFromWkt(_externalProjection),
                systems.CreateFromWkt(_internalProjection)).MathTransform;
        }

        /// <summary>
        /// Returns a new point converted from the external to the internal projection.
        /// </summary>
        public PointShape ConvertToInternalProjection(PointShape point)
        {
            double[] xy = _toInternal.Transform(new[] { point.X, point.Y });
            return new PointShape(xy[0], xy[1]);
        }
    }
}
