/*
 * Checks for three arguments, makes the output folder, and writes the named country from the
 * contour file three times through the same stream-writing interface, as SVG, DST and PNG. Each
 * goes to NAME plus its extension in that folder, at size 1000, and its path is printed once its
 * file is closed.
 */
using System;
using System.IO;
using ContourLibrary.CoordsStreaming;
using ContourLibrary.Interfaces;

namespace CountryStitches
{
    /// <summary>
    /// Writes one country of a contour XML file as NAME.svg, NAME.dst and NAME.png.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Any other argument count prints the usage to standard error and returns 1 before any
            // folder or file is made.
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: CountryStitches CONTOUR_XML COUNTRY_NAME OUTPUT_FOLDER");
                return 1;
            }

            string filePath = args[0], name = args[1], outputFolder = args[2];
            Directory.CreateDirectory(outputFolder);
            Write(new ContourCoords2SvgStream(), ".svg", filePath, name, outputFolder);
            Write(new ContourCoords2DstStream(), ".dst", filePath, name, outputFolder);
            Write(new ContourCoords2PngStream(), ".png", filePath, name, outputFolder);
            return 0;
        }

        private static void Write(IContourCoordsStreamWriting writer, string extension, string filePath, string name, string outputFolder)
        {
            var outputPath = Path.Combine(outputFolder, name + extension);
            // File.Create replaces an existing file of that name, and the using block disposes the
            // stream after the writer returns, so the writer need not close it.
            using (var stream = File.Create(outputPath))
            {
                writer.WriteContourCoords2Stream(stream, 1000, name, filePath);
            }

            Console.WriteLine(outputPath);
        }
    }
}
