/*
 * Checks that a world file beside an image yields its corner coordinates, both in the
 * parameter-file form and in the six-line form. Helpers write an empty image and its world file
 * into the shared test folder, so only the paths and the text matter.
 */
using System;
using System.Drawing;
using System.IO;
using LANNOLOR.Chart.Map.ResultMapWithToc;
using Xunit;

namespace Tests
{
    /// <summary>Image world files in the parameter-file and the six-line form.</summary>
    public class WorldFileTests
    {
        private const string Wgs84 = "GEOGCS[\"GCS_WGS_1984\",DATUM[\"D_WGS_1984\",SPHEROID[\"WGS_1984\",6378137,298.257223563]],PRIMEM[\"Greenwich\",0],UNIT[\"Degree\",0.0174532925199433]]";

        /// <summary>
        /// Builds the world-coordinates section nested in the image section; rest holds y1 and any
        /// extra keys, so an empty string drops y1.
        /// </summary>
        private static string Pfs(string rest = "y1 = 49\n")
        {
            return "[MIKE_0_Graphical_Images] // image\n[World_Coordinates]\nx0 = 9\ny0 = 48\nx1 = 10\n" + rest + "EndSect\nEndSect\n";
        }

        /// <summary>
        /// The image is empty, since only its path is read; the world file shares its name with the
        /// given extension.
        /// </summary>
        private static string Image(string world, string worldExtension = ".pngw")
        {
            var image = TestData.Write(Guid.NewGuid().ToString("N") + ".png", "");
            File.WriteAllText(Path.ChangeExtension(image, worldExtension), world);
            return image;
        }

        [Fact]
        public void ParameterWorldFileGivesCornersInTheMapProjection()
        {
            var plain = WorldFile.ReadWorldFile(Image(Pfs()), null);
            Assert.Equal(new[] { 9.0, 48, 10, 49 }, new[] { plain.X0, plain.Y0, plain.X1, plain.Y1 });
            var image = Image(Pfs("y1 = 49\nMapProjection = '" + Wgs84 + "'\n"));
            Assert.Equal(9.0, WorldFile.ReadWorldFile(image, null).X0);
            // Projected to UTM zone 32N, whose central meridian is 9 degrees, x0 lands on the
            // 500000 m false easting.
            var utm = WorldFile.ReadWorldFile(image, "PROJCS[\"WGS_1984_UTM_Zone_32N\"," + Wgs84
                + ",PROJECTION[\"Transverse_Mercator\"],PARAMETER[\"False_Easting\",500000.0],PARAMETER[\"False_Northing\",0.0],PARAMETER[\"Central_Meridian\",9.0],PARAMETER[\"Scale_Factor\",0.9996],PARAMETER[\"Latitude_Of_Origin\",0.0],UNIT[\"Meter\",1.0]]");
            Assert.Equal(500000, utm.X0, 0);
            Assert.Equal(5316300.2, utm.Y0, 1);
        }

        [Fact]
        public void ShortNamedWorldFileIsFoundBesideTheImage()
        {
            var w = WorldFile.ReadWorldFile(Image(Pfs(), ".pgw"), null);
            Assert.Equal(new[] { 9.0, 48, 10, 49 }, new[] { w.X0, w.Y0, w.X1, w.Y1 });
        }

        [Fact]
        public void IncompleteParameterWorldFileGivesNull()
        {
            // A missing y1, an empty MapProjection and a renamed section each count as incomplete.
            foreach (var text in new[] { Pfs(""), Pfs("y1 = 49\nMapProjection =\n"), Pfs().Replace("World_", "") })
            {
                Assert.Null(WorldFile.ParseWorldFileByLannolor(TestData.Write("bad.pfs", text)));
            }
        }

        [Fact]
        public void SixLineWorldFileGivesExtentOrNullWhenMalformed()
        {
            using (var image = new Bitmap(10, 5))
            {
                // Pixels are 2 by -2, the first pixel centre is at 100, 500, and the image is 10
                // by 5; edges lie half a pixel out, so x runs 99 to 99 + 10*2 = 119 and y runs 501
                // down to 501 - 5*2 = 491.
                var w = WorldFile.ParseWorldFileByEsri(image, TestData.Write("e.tfw", "2\n0\n0\n-2\n100\n500\n"));
                Assert.Equal(new[] { 99.0, 491, 119, 501 }, new[] { w.X0, w.Y0, w.X1, w.Y1 });
                // Five lines, unequal pixel sizes, a rotation term and flipped signs each give
                // null.
                foreach (var text in new[] { "2\n0\n0\n-2\n100", "2\n0\n0\n-3\n100\n500", "2\n1\n0\n-2\n100\n500", "-2\n0\n0\n2\n100\n500" })
                {
                    Assert.Null(WorldFile.ParseWorldFileByEsri(image, TestData.Write("e.tfw", text)));
                }
            }
        }
    }
}
