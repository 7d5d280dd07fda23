/*
 * Returns a value for a latitude and longitude by bilinear interpolation in a grid that is read
 * from a text file on first use. GridPath must be set before the first Interpolate call, because
 * that call triggers the load. The grid and the loaded flag are static, so every caller shares
 * them. Points outside 20–50 latitude or 120–150 longitude give 0. A point in a cell with a 999.0
 * corner also gives 0.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using Msf.UI;

internal static class GridInterpolator
{
    /// <summary>
    /// Indexed [row][column]. Rows step 1/60 degree of latitude from 20, and columns step 0.025
    /// degree of longitude from 120.
    /// </summary>
    private static double[][] grid;

    private static bool loaded;

    private static string gridPath;

    internal static string GridPath
    {
        private get { return gridPath; }
        set { gridPath = value; }
    }

    internal static double Interpolate(double latitude, double longitude)
    {
        if (!loaded)
        {
            LoadGrid();
        }

        if (latitude < 20.0 || latitude > 50.0)
        {
            return 0.0;
        }
        if (longitude < 120.0 || longitude > 150.0)
        {
            return 0.0;
        }
        // Example: longitude 139.71 gives 19.71/0.025 = 788.4, so column 788. Latitude 35.51 gives
        // 15.51*60 = 930.6, so row 930.
        int column = (int)Math.Floor((longitude - 120.0) / 0.025);
        int row = (int)Math.Floor((latitude - 20.0) / (1.0 / 60.0));
        // If any of the four corners holds 999.0, the whole cell yields 0 instead of being mixed
        // in.
        if (grid[row][column] == 999.0 || grid[row][column + 1] == 999.0 || grid[row + 1][column] == 999.0 || grid[row + 1][column + 1] == 999.0)
        {
            return 0.0;
        }
        double longitude0 = 120.0 + (double)column * 0.025;
        double longitude1 = 120.0 + (double)(column + 1) * 0.025;
        double latitude0 = 20.0 + (double)row * (1.0 / 60.0);
        double latitude1 = 20.0 + (double)(row + 1) * (1.0 / 60.0);
        // t and u are fractional positions within the cell. In the example t=0.6 and u=0.4, so the
        // corner weights are 0.24, 0.16, 0.36 and 0.24.
        double t = (latitude - latitude0) / (latitude1 - latitude0);
        double u = (longitude - longitude0) / (longitude1 - longitude0);
        // The result is rounded half up to four decimals: 1.23456 becomes floor(12345.6+0.5)/10000
        // = 1.2346.
        return Math.Floor(((1.0 - t) * (1.0 - u) * grid[row][column] + (1.0 - t) * u * grid[row][column + 1] + t * (1.0 - u) * grid[row + 1][column] + t * u * grid[row + 1][column + 1]) * 10000.0 + 0.5) / 10000.0;
    }

    private static void LoadGrid()
    {
        // If this throws, loaded stays false, so the next Interpolate call tries to load again.
        if (string.IsNullOrEmpty(GridPath) || !File.Exists(GridPath))
        {
            throw new MException(0);
        }

        using (StreamReader streamReader = new StreamReader(GridPath, Encoding.GetEncoding(ResourceStrings.Get(50269))))
        {
            // The header tokens are split on single spaces. The fifth token gives the row count
            // and the sixth the column count.
            string[] header = streamReader.ReadLine().Trim().Split(' ');
            int rows = int.Parse(header[4], CultureInfo.InvariantCulture);
            int columns = int.Parse(header[5], CultureInfo.InvariantCulture);
            double[][] values = new double[rows][];
            for (int i = 0; i < rows; i++)
            {
                values[i] = new double[columns];
            }
            int row = 0;
            int column = 0;
            while (streamReader.Peek() > -1)
            {
                // The remaining lines hold values in row-major order, any number per line. Empty
                // tokens from repeated spaces are skipped. The column index wraps to 0 after each
                // full row, which advances the row.
                string[] tokens = streamReader.ReadLine().Trim().Split(' ');
                for (int i = 0; i < tokens.Length; i++)
                {
                    string text = tokens[i];
                    if (!string.IsNullOrEmpty(text.Trim()))
                    {
                        values[row][column] = double.Parse(text, CultureInfo.InvariantCulture);
                        column = ++column % columns;
                        if (column == 0)
                        {
                            row++;
                        }
                    }
                }
            }
            // The flag is set only after the grid is fully parsed, so a parse failure leaves the
            // grid unloaded.
            grid = values;
            loaded = true;
        }
    }
}
