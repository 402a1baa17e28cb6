/*
 * Finds and reads the georeferencing file that sits beside an image, and returns two corner
 * coordinates and an optional projection name in a WorldFile. ReadWorldFile derives the companion
 * file name from the image's extension and parses it with ParseWorldFileByLannolor through the PFS
 * library. When a projection was read, it passes the result to _ConvertProjection to re-express
 * the corners in the map's projection. ParseWorldFileByEsri is a separate route that reads a
 * six-line text file and needs the image's pixel size to compute the corners. Failures come back
 * as null, and ReadWorldFile also shows a message box for some of them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LANNOLOR.MapSuite.Core;
using LANNOLOR.PFS;
using ThinkGeo.MapSuite.Core;

namespace LANNOLOR.Chart.Map.ResultMapWithToc
{

    public class WorldFile
    {
        #region Fields
        /// <summary>
        /// Tolerance used by IsSameFloat; two doubles closer than this count as equal.
        /// </summary>
        public const double FloatThreshold = 1E-05;

        /// <summary>
        /// Corner coordinates: ParseWorldFileByEsri sets X0/Y0 to the lower bounds and X1/Y1 to the
        /// upper bounds and rejects the opposite order, while the PFS reader copies the x0, y0, x1
        /// and y1 keywords as found.
        /// </summary>
        public double X0;
        public double Y0;
        public double X1;
        public double Y1;
        /// <summary>
        /// Projection name read from the file; empty means none was given, and ReadWorldFile then
        /// skips conversion.
        /// </summary>
        public string Projection;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public WorldFile()
        {
            X0 = .0;
            Y0 = .0;
            X1 = .0;
            Y1 = .0;
            Projection = string.Empty;
        }
        #endregion

        #region Functions
        /// <summary>
        /// read world file
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static WorldFile ReadWorldFile(string filename, string mapProjectionString)
        {
            // Any exception from the file checks or parsing is shown in an error message box and
            // turned into null.
            try
            {
                string extension = Path.GetExtension(filename);

                if (!string.IsNullOrEmpty(extension))
                {
                    // The extension keeps its dot, so "photo.png" first tries "photo.pngw".
                    string worldFilename = Path.ChangeExtension(filename, extension + "w");

                    // A three-letter extension, four characters with its dot, also tries its first
                    // and last letters plus "w", so ".png" gives ".pgw" and ".tif" gives ".tfw".
                    if ( !File.Exists(worldFilename) && extension.Length == 4 )
                    {
                        worldFilename = Path.ChangeExtension(filename, extension.Remove(2, 1) + "w");
                    }

                    // If neither candidate exists, or the name has no extension, the method falls
                    // through to return null without any message.
                    if (File.Exists(worldFilename))
                    {
                        WorldFile worldFile;

                        // A null parse means the PFS file could not be read or lacked a required
                        // entry, so a warning is shown in place of an exception.
                        if ((worldFile = ParseWorldFileByLannolor(worldFilename)) == null)
                        {
                            System.Windows.Forms.MessageBox.Show("Read image world file error: " + filename, "MIKE URBAN", System.Windows.Forms.MessageBoxButtons.OK,
                                System.Windows.Forms.MessageBoxIcon.Warning);

                            return null;
                        }

                        // Only a file that names its projection is converted; otherwise the
                        // corners are returned as read.
                        if (!string.IsNullOrEmpty(worldFile.Projection))
                        {
                            worldFile = _ConvertProjection(worldFile, mapProjectionString);
                        }

                        return worldFile;
                    }
                }
            }
            catch (Exception exc)
            {
                System.Windows.Forms.MessageBox.Show(exc.Message, "MIKE URBAN", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                return null;
            }

            return null;
        }

        /// <summary>
        /// Returns a new WorldFile copied from the input, so the input is left unchanged. The
        /// corners are converted only when both the file's projection and the map projection name a
        /// real projection.
        /// </summary>
        private static WorldFile _ConvertProjection(WorldFile worldFile, string mapProjectionString)
        {
            WorldFile retWorldFile = new WorldFile();
            retWorldFile.Projection = worldFile.Projection;
            retWorldFile.X0 = worldFile.X0;
            retWorldFile.Y0 = worldFile.Y0;
            retWorldFile.X1 = worldFile.X1;
            retWorldFile.Y1 = worldFile.Y1;

            // This check ignores case, so "non-utm" in the file also skips conversion.
            if (string.IsNullOrEmpty(worldFile.Projection) || worldFile.Projection.ToUpper() == "NON-UTM")
            {
                return retWorldFile;
            }

            // A null map projection string skips conversion; the checks below compare "NON-UTM"
            // and "Local Coordinates" case-sensitively.
            if (mapProjectionString != null)
            {
                if (mapProjectionString == "NON-UTM" || string.IsNullOrEmpty(mapProjectionString) ||
                    mapProjectionString == "Local Coordinates")
                {
                    return retWorldFile;
                }

                // Built from the map string first and the file's projection second; both corners
                // then go through the same ConvertToInternalProjection call, one point at a time.
                var projection = new LANNOLOR.MapSuite.Core.PrjProjection(mapProjectionString, retWorldFile.Projection);
                projection.Open();

                PointShape p1 = new PointShape(retWorldFile.X0, retWorldFile.Y0);
                p1 = projection.ConvertToInternalProjection(p1) as PointShape;

                PointShape p2 = new PointShape(retWorldFile.X1, retWorldFile.Y1);
                p2 = projection.ConvertToInternalProjection(p2) as PointShape;

                retWorldFile.X0 = p1.X;
                retWorldFile.Y0 = p1.Y;
                retWorldFile.X1 = p2.X;
                retWorldFile.Y1 = p2.Y;
            }

            return retWorldFile;
        }

        /// <summary>
        /// read world file by PFS
        /// </summary>
        /// <param name="worldFile"></param>
        /// <returns></returns>
        public static WorldFile ParseWorldFileByLannolor(string worldFile)
        {
            // Declared outside the try so the finally block can close the PFS file whether parsing
            // succeeds or fails.
            IntPtr handle = IntPtr.Zero;
            try
            {
                handle = PFSDllWrapper.pfsLoadFile(worldFile, true);
                if (handle == IntPtr.Zero)
                {
                    // Each missing handle, section or parameter throws a bare exception only to
                    // jump to the catch block, which returns null.
                    throw new Exception();
                }


                // Only the first MIKE_0_Graphical_Images target and its first World_Coordinates
                // section are read; later ones are ignored.
                IntPtr target = PFSDllWrapper.pfsTargetByNameNum(handle, "MIKE_0_Graphical_Images", 1);
   
                if (target == IntPtr.Zero)
                {
                    throw new Exception();
                }

                target = PFSDllWrapper.pfsSectionByNameNum(target, "World_Coordinates", 1);
                if (target == IntPtr.Zero)
                {
                    throw new Exception();
                }

                WorldFile worldFileInfo = new WorldFile();

                // Each coordinate is the first parameter of the first keyword with that name, read
                // as a double, and all four are required.
                IntPtr section = PFSDllWrapper.pfsKeywordByNameNum(target, "x0", 1);
                if (section == IntPtr.Zero)
                    throw new Exception();

                IntPtr param = PFSDllWrapper.pfsParamByNum(section, 1);
                if (param == IntPtr.Zero)
                    throw new Exception();
                worldFileInfo.X0 = PFSDllWrapper.pfsGetDouble(param);

                section = PFSDllWrapper.pfsKeywordByNameNum(target, "y0", 1);
                if (section == IntPtr.Zero)
                    throw new Exception();

                param = PFSDllWrapper.pfsParamByNum(section, 1);
                if (param == IntPtr.Zero)
                    throw new Exception();
                worldFileInfo.Y0 = PFSDllWrapper.pfsGetDouble(param);

                section = PFSDllWrapper.pfsKeywordByNameNum(target, "x1", 1);
                if (section == IntPtr.Zero)
                    throw new Exception();

                param = PFSDllWrapper.pfsParamByNum(section, 1);
                if (param == IntPtr.Zero)
                    throw new Exception();
                worldFileInfo.X1 = PFSDllWrapper.pfsGetDouble(param);

                section = PFSDllWrapper.pfsKeywordByNameNum(target, "y1", 1);
                if (section == IntPtr.Zero)
                    throw new Exception();

                param = PFSDllWrapper.pfsParamByNum(section, 1);
                if (param == IntPtr.Zero)
                    throw new Exception();
                worldFileInfo.Y1 = PFSDllWrapper.pfsGetDouble(param);

                // MapProjection is optional. When it is absent, Projection stays empty from the
                // constructor, but a keyword present without a parameter still fails the whole
                // parse.
                section = PFSDllWrapper.pfsKeywordByNameNum(target, "MapProjection", 1);
                if (section != IntPtr.Zero)
                {
                    param = PFSDllWrapper.pfsParamByNum(section, 1);
                    if (param == IntPtr.Zero)
                        throw new Exception();
                    string projection = PFSDllWrapper.pfsGetString(param);
                    worldFileInfo.Projection = projection;
                }
                return worldFileInfo;
            }
            catch
            {
                // Calls the library's global error query, then returns null.
                PFSDllWrapper.pfsGetErrorGlb();
                return null;
            }
            finally
            {
                if (handle != IntPtr.Zero)
                {
                    // Closes through a ref to the handle, on both the success and the failure
                    // path.
                    PFSDllWrapper.pfsClose(ref handle);
                }
            }
        }

        /// <summary>
        /// Reads a six-line text file and checks that the first line equals minus the fourth and
        /// that the second and third lines are zero. It then builds the image's extent from the
        /// fifth and sixth lines, the first line's value and the image's pixel dimensions.
        /// </summary>
        public static WorldFile ParseWorldFileByEsri(System.Drawing.Image image, string worldFile)
        {
            string[] lines = File.ReadAllLines(worldFile);
            // Fewer than six lines returns null; extra lines are ignored.
            if (lines.Length < 6)
            {
                return null;
            }

            double cellSizeX;
            double cellSizeY;
            double ul_centerX;
            double ul_centerY;
            double lr_centerX;
            double lr_centerY;

            try
            {
                // Double.Parse uses the current culture, and a malformed number is caught below
                // and returns null.
                cellSizeX = Double.Parse(lines[0]);
                cellSizeY = Double.Parse(lines[1]);
                ul_centerX = Double.Parse(lines[2]);
                ul_centerY = Double.Parse(lines[3]);
                lr_centerX = Double.Parse(lines[4]);
                lr_centerY = Double.Parse(lines[5]);

                if (!IsSameFloat(cellSizeX, -ul_centerY))
                {
                    throw new Exception();
                }
                if (!IsSameFloat(cellSizeY, 0.0))
                {
                    throw new Exception();
                }
                if (!IsSameFloat(ul_centerX, 0.0))
                {
                    throw new Exception();
                }
            }
            catch
            {
                return null;
            }

            WorldFile parsedWorldFile = new WorldFile();
            parsedWorldFile.X0 = lr_centerX - cellSizeX * 0.5;
            parsedWorldFile.Y0 = lr_centerY - (image.Height - 0.5) * cellSizeX;
            parsedWorldFile.X1 = parsedWorldFile.X0 + image.Width * cellSizeX;
            parsedWorldFile.Y1 = parsedWorldFile.Y0 + image.Height * cellSizeX;

            if (parsedWorldFile.X1 < parsedWorldFile.X0 || parsedWorldFile.Y1 < parsedWorldFile.Y0)
            {
                return null;
            }

            return parsedWorldFile;
        }

        public static bool IsSameFloat(double n1, double n2)
        {
            // The interval is open: a difference of exactly FloatThreshold counts as different,
            // while 1.000001 against 1 counts as equal.
            double temp = n1 - n2;
            return temp > -FloatThreshold && temp < FloatThreshold;
        }

        #endregion
    }
}
