using System;
using Msf.Geometry;
using static System.Math;
using Coordinate = Msf.Geometry.Point;
using Envelope = Msf.Geometry.Rectangle;

namespace MsfView.TileMap {
    public sealed partial class TileMapDrawer {

        /// <summary> Largest number of tiles one view is covered with. </summary>
        private const int maxTileCount = 4096;

        /// <summary> Length of the equator in metres (GRS80). </summary>
        private const double equatorLength = 40075016.686;

        /// <summary> ワールド座標から国土基盤地図の座標系に変換するオブジェクトを格納しています。 </summary>
        private readonly CoordinateProjector WorldToGsiMap;

        /// <summary> Lists the tiles that cover the camera's view at the level it asks for. </summary>
        /// <param name="e"> イベントデータ </param>
        private void LoadDrawings(GLViewRenderingEventArgs e) {
            drawings.Clear();

            Envelope range = GetViewRange(e.Camera);
            int level = GetLevel(e);

            int xmin = int.MaxValue, xmax = int.MinValue, ymin = int.MaxValue, ymax = int.MinValue;
            for (int i = 0; i < 4; i++) {
                Coordinate gsi = WorldToGsiMap.ToGsiMap(range.Corner(i).X, range.Corner(i).Y);
                if (double.IsNaN(gsi.X) || double.IsNaN(gsi.Y)) return;
                TileIndex index = GetIndex(range.Corner(i), level);
                xmin = Min(xmin, index.X); xmax = Max(xmax, index.X);
                ymin = Min(ymin, index.Y); ymax = Max(ymax, index.Y);
            }
            // Rows stop at the map's top and bottom edges; columns wrap round the globe.
            ymin = Max(ymin, 0);
            ymax = Min(ymax, GetMaxAxisLength(level) - 1);
            if ((long)(xmax - xmin + 1) * (ymax - ymin + 1) > maxTileCount) return;

            for (int x = xmin; x <= xmax; x++) {
                for (int y = ymin; y <= ymax; y++) {
                    Coordinate topLeft = GetGsiMapLocation(x, y, level);
                    Coordinate topRight = GetGsiMapLocation(x + 1, y, level);
                    Coordinate bottomRight = GetGsiMapLocation(x + 1, y + 1, level);
                    Coordinate bottomLeft = GetGsiMapLocation(x, y + 1, level);
                    var offset = new BatchConfig((int)topLeft.X, (int)topLeft.Y, 0);
                    drawings.Add(new TileQuad() {
                        TileIndex = ExtendIndex(x, y, level),
                        Offset = offset,
                        TopLeft = Relative(topLeft, offset),
                        TopRight = Relative(topRight, offset),
                        BottomRight = Relative(bottomRight, offset),
                        BottomLeft = Relative(bottomLeft, offset),
                    });
                }
            }
        }

        /// <summary>
        /// The level whose tiles, at the camera's scale, show about ImageTileSize pixels wide at
        /// the centre of the view, within MinLevel..MaxLevel. World units are metres.
        /// </summary>
        /// <param name="e"> イベントデータ </param>
        private int GetLevel(GLViewRenderingEventArgs e) {
            Camera camera = e.Camera;
            double w = camera.View.Width, h = camera.View.Height;
            Point3 left = ViewportHelper.ToSurface(camera, 0.0, h / 2, 1e-10);
            Point3 right = ViewportHelper.ToSurface(camera, w, h / 2, 1e-10);
            double metresPerPixel = Point3.Distance(in left, in right) / w;
            Coordinate center = WorldToGsiMap.ToGsiMap(camera.Center.X, camera.Center.Y);
            double tiles = equatorLength * Cos(DimensionHelper.ToRadian(center.Y)) / (metresPerPixel * ImageTileSize);
            double level = Math.Round(Math.Log(tiles, 2));
            if (double.IsNaN(level)) return MinLevel;
            return (int)Math.Max(MinLevel, Math.Min(MaxLevel, level));
        }

        private static GlyphPoint Relative(in Coordinate p, in BatchConfig offset) {
            return new GlyphPoint() { X = (float)(p.X - offset.X), Y = (float)(p.Y - offset.Y) };
        }
    }
}
