using System;
using Coordinate = Msf.Geometry.Point;

namespace MsfView.TileMap
{
    /// <summary>
    /// Transverse Mercator projection between a plane coordinate system given by its EPSG code and
    /// longitude/latitude in degrees (Krüger series to the third order of n). World coordinates
    /// are X = easting, Y = northing, in metres. Known codes: the 19 Japanese plane rectangular
    /// zones on JGD2000 (2443-2461) and JGD2011 (6669-6687), and WGS 84 UTM (32601-32660 north,
    /// 32701-32760 south). With any other code the results are NaN.
    /// </summary>
    public sealed class CoordinateProjector
    {
        /// <summary> Origins (latitude, longitude in degrees) of the Japanese zones I to XIX. </summary>
        private static readonly double[,] japanOrigins = {
            { 33, 129.5 }, { 33, 131 }, { 36, 132 + 1 / 6.0 }, { 33, 133.5 }, { 36, 134 + 1 / 3.0 },
            { 36, 136 }, { 36, 137 + 1 / 6.0 }, { 36, 138.5 }, { 36, 139 + 5 / 6.0 }, { 40, 140 + 5 / 6.0 },
            { 44, 140.25 }, { 44, 142.25 }, { 44, 144.25 }, { 26, 142 }, { 26, 127.5 },
            { 26, 124 }, { 26, 131 }, { 20, 136 }, { 26, 154 },
        };

        private bool valid;
        private double k0, lon0, falseEasting, falseNorthing, a, n, meridianOrigin;
        private double[] alpha, beta, delta;

        public void SetEpsgCode(int epsgCode)
        {
            valid = true;
            if (epsgCode >= 2443 && epsgCode <= 2461)
                SetJapanZone(epsgCode - 2443);
            else if (epsgCode >= 6669 && epsgCode <= 6687)
                SetJapanZone(epsgCode - 6669);
            else if (epsgCode >= 32601 && epsgCode <= 32660)
                Set(6378137.0, 1 / 298.257223563, 0.9996, 0, -183 + 6 * (epsgCode - 32600), 500000, 0);
            else if (epsgCode >= 32701 && epsgCode <= 32760)
                Set(6378137.0, 1 / 298.257223563, 0.9996, 0, -183 + 6 * (epsgCode - 32700), 500000, 10000000);
            else
                valid = false;
        }

        /// <summary> Plane coordinate of a longitude and latitude. </summary>
        public Coordinate ToWorld(double longitude, double latitude)
        {
            if (!valid) return Coordinate.NaN;
            double phi = latitude * Math.PI / 180, dl = (longitude - lon0) * Math.PI / 180;
            double c = 2 * Math.Sqrt(n) / (1 + n);
            double t = Math.Sinh(Atanh(Math.Sin(phi)) - c * Atanh(c * Math.Sin(phi)));
            double xi = Math.Atan2(t, Math.Cos(dl));
            double eta = Atanh(Math.Sin(dl) / Math.Sqrt(1 + t * t));
            double x = xi, y = eta;
            for (int j = 1; j <= 3; j++)
            {
                x += alpha[j] * Math.Sin(2 * j * xi) * Math.Cosh(2 * j * eta);
                y += alpha[j] * Math.Cos(2 * j * xi) * Math.Sinh(2 * j * eta);
            }
            return new Coordinate(falseEasting + k0 * a * y, falseNorthing + k0 * a * x - meridianOrigin);
        }

        /// <summary> Longitude (X) and latitude (Y) of a plane coordinate. </summary>
        public Coordinate ToGsiMap(double x, double y)
        {
            if (!valid) return Coordinate.NaN;
            double xi = (y - falseNorthing + meridianOrigin) / (k0 * a);
            double eta = (x - falseEasting) / (k0 * a);
            double xi1 = xi, eta1 = eta;
            for (int j = 1; j <= 3; j++)
            {
                xi1 -= beta[j] * Math.Sin(2 * j * xi) * Math.Cosh(2 * j * eta);
                eta1 -= beta[j] * Math.Cos(2 * j * xi) * Math.Sinh(2 * j * eta);
            }
            double chi = Math.Asin(Math.Sin(xi1) / Math.Cosh(eta1));
            double phi = chi;
            for (int j = 1; j <= 3; j++)
                phi += delta[j] * Math.Sin(2 * j * chi);
            double lon = lon0 + Math.Atan2(Math.Sinh(eta1), Math.Cos(xi1)) * 180 / Math.PI;
            return new Coordinate(lon, phi * 180 / Math.PI);
        }

        private void SetJapanZone(int zone)
        {
            Set(6378137.0, 1 / 298.257222101, 0.9999, japanOrigins[zone, 0], japanOrigins[zone, 1], 0, 0);
        }

        private void Set(double semiMajor, double flattening, double scale, double lat0, double originLon, double east, double north)
        {
            n = flattening / (2 - flattening);
            double n2 = n * n, n3 = n2 * n;
            a = semiMajor / (1 + n) * (1 + n2 / 4 + n2 * n2 / 64);
            alpha = new[] { 0, n / 2 - 2 * n2 / 3 + 5 * n3 / 16, 13 * n2 / 48 - 3 * n3 / 5, 61 * n3 / 240 };
            beta = new[] { 0, n / 2 - 2 * n2 / 3 + 37 * n3 / 96, n2 / 48 + n3 / 15, 17 * n3 / 480 };
            delta = new[] { 0, 2 * n - 2 * n2 / 3 - 2 * n3, 7 * n2 / 3 - 8 * n3 / 5, 56 * n3 / 15 };
            k0 = scale;
            lon0 = originLon;
            falseEasting = east;
            falseNorthing = north;
            meridianOrigin = 0;
            // Northing is counted from the origin latitude: subtract the meridian arc up to it.
            meridianOrigin = ToWorld(originLon, lat0).Y - north;
        }

        private static double Atanh(double x) => 0.5 * Math.Log((1 + x) / (1 - x));
    }
}
