/*
 * Draws raster map tiles in a 3D view. It turns the camera's visible area into tile indices,
 * fetches each tile's bitmap from a TileDownloader and draws the bitmap as a textured quad. Draw
 * is the per-frame entry point. On the first pass of a rendering cycle it calls LoadDrawings to
 * fill the drawings list. RenderDrawings then draws every pending quad and keeps only those whose
 * requested-level image was not yet available, so later passes draw them again. Drawing needs a
 * nonzero code passed to SetEpsgCode and a non-empty CacheFolder. GetIndex and GetGsiMapLocation
 * convert between world coordinates and tile indices with Mercator formulas bounded by
 * latitudeLimit, and DownlaadImages reuses GetIndex to prefetch whole areas to disk.
 */
using MsfView.OpenGL;
using MsfView.TileMap;
using OpenTK.Graphics.OpenGL4;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using static System.Math;
using Msf.Geometry;
using Coordinate = Msf.Geometry.Point;
using Envelope = Msf.Geometry.Rectangle;

namespace MsfView.TileMap {
    /// <summary> 国土地理院地図への画像タイル重ね合わせ機能を有するクラスです。 </summary>
    public sealed partial class TileMapDrawer : IDisposable {

        /// <summary> テクスチャIDの初期化に用いる値を表します。 </summary>
        private const float initialId = -9999.9f;

        /// <summary> 使用可能なワールド座標の範囲を表します。 </summary>
        private static readonly Envelope worldBounds = new Envelope(new Coordinate(-1000000.0, -1000000.0), new Coordinate(1000000.0, 1000000.0));

        /// <summary> 国土基盤地図の最大緯度を表します。 </summary>
        private const double latitudeLimit = 85.05112878;

        /// <summary> 表示レベルの最大値の既定値を表します。 </summary>
        private const int defaultMaxLevel = 18;

        /// <summary> 最大楕円面z座標を表します。 </summary> 
        private static readonly double maxGsiMapZ = Log(Sin(DimensionHelper.ToRadian(latitudeLimit)));

        /// <summary> 国土基盤地図の座標系からワールド座標に変換するオブジェクトを格納しています。 </summary>
        private readonly CoordinateProjector GsiMapToWorld;

        /// <summary> タイル画像の格納に用いるOpenGLのテクスチャを格納しています。 </summary>
        private readonly GLTexture texture;

        /// <summary> 頂点バッファを更新するために使う配列を格納しています。 </summary>
        private readonly float[] vertices;

        /// <summary> タイル画像情報を格納しています。 </summary>
        private readonly List<TileQuad> drawings;

        /// <summary> タイル画像の処理を担当するクラスです。 </summary>
        private readonly TileDownloader cache;

        /// <summary> 要素群が読み込み済みであるかどうかを表します。 </summary>
        private bool initialized;

        /// <summary> 画像タイルが描画されるスケールを表します。 </summary>
        private double m_ImageTileSize = 256.0;

        /// <summary> 表示レベルの最小値を表します。 </summary>
        private int m_MinLevel;

        /// <summary> 表示レベルの最大値を表します。 </summary>
        private int m_MaxLevel = defaultMaxLevel;

        /// <summary> TileMapDrawerクラスの新しいインスタンスを初期化します。 </summary>
        public TileMapDrawer() {
            // Both projectors stay unconfigured until SetEpsgCode runs, and until then initialized
            // is false, so Draw returns at once.
            GsiMapToWorld = new CoordinateProjector();
            WorldToGsiMap = new CoordinateProjector();
            texture = new GLTexture();
            // Four vertices of five floats each: position at offsets 0 and 1 and texture
            // coordinates at 3 and 4 of every vertex, with offset 2 filled below.
            vertices = new float[20];
            drawings = new List<TileQuad>();
            cache = new TileDownloader();
            // The third float of every vertex is written only here, so each upload in
            // RenderDrawings carries initialId in that slot.
            vertices[2] = vertices[7] = vertices[12] = vertices[17] = initialId;
        }

        /// <summary> キャッシュフォルダへのパスを取得または設定します。 </summary>
        [Category("Behavior")]
        public string CacheFolder {
            // Cache settings live in the downloader, so a change takes effect at the next tile
            // lookup without rebuilding anything in this class.
            get { return cache.CacheFolder; }
            set { cache.CacheFolder = value; }
        }

        /// <summary> 必要なタイル画像がキャッシュに存在しない場合にダウンロードするかどうかを取得または設定します。 </summary>
        [Category("Behavior")]
        public bool Download {
            // When false, RenderDrawings marks every quad as drawn after one pass, even if only a
            // coarser parent image was shown for it.
            get { return cache.Download; }
            set { cache.Download = value; }
        }

        /// <summary> 地図の種類を取得または設定します。 </summary>
        [Category("Behavior")]
        public TileMapType MapType {
            get { return cache.MapType; }
            set { cache.MapType = value; }
        }

        /// <summary> MapBoxの使用に際して必要な公開アクセストークンを取得または設定します。 </summary>
        [Category("Behavior")]
        public string MapBoxToken {
            get { return cache.MapBoxToken; }
            set { cache.MapBoxToken = value; }
        }

        /// <summary> 画像タイルが描画されるスケールを取得または設定します。 </summary>
        [Category("Behavior")]
        public double ImageTileSize {
            get { return m_ImageTileSize; }
            set { m_ImageTileSize = value; }
        }

        /// <summary> 表示レベルの最小値を取得または設定します。 </summary>
        [Category("Appearance"), DefaultValue(0)]
        public int MinLevel {
            get { return m_MinLevel; }
            set { m_MinLevel = value; }
        }

        /// <summary> 表示レベルの最大値を取得または設定します。 </summary>
        [Category("Appearance"), DefaultValue(18)]
        public int MaxLevel {
            get { return m_MaxLevel; }
            set { m_MaxLevel = value; }
        }

        /// <summary> 指定された値を用いて、EPSG値を設定します。 </summary>
        /// <param name="epsgCode"> 用いるEPSG値 </param>
        public void SetEpsgCode(int epsgCode) {
            // Code 0 switches drawing off. Any other code goes to both projectors before drawing
            // is enabled, so if a projector throws on the code, initialized keeps its previous
            // value.
            switch (epsgCode) {
                case 0:
                    initialized = false;
                    return;
                default:
                    GsiMapToWorld.SetEpsgCode(epsgCode);
                    WorldToGsiMap.SetEpsgCode(epsgCode);
                    break;
            }

            initialized = true;
        }

        /// <summary> 国土地理院地図を描画します。 </summary>
        /// <param name="e"> イベントデータ </param>
        public void Draw(GLViewRenderingEventArgs e) {
            // Tile lookup needs both a projection and a cache folder, so without either nothing is
            // drawn.
            if (!initialized) return;
            if (string.IsNullOrEmpty(CacheFolder)) return;

            // Quads are rebuilt only on a pass whose Times is zero or less; later passes keep
            // drawing whatever RenderDrawings left in the list.
            if (e.Times <= 0)
                LoadDrawings(e);

            if (drawings.Count > 0) {
                RenderDrawings(e);
                // DrawFinished becomes true only once every quad has been removed, which tells the
                // caller that no further pass is needed.
                e.DrawFinished = drawings.Count == 0;
            }
        }

        /// <summary> 指定した範囲に該当する画像タイルをキャッシュフォルダに保存します。 </summary>
        /// <param name="range"> 範囲 </param>
        /// <param name="message"> ダウンロード実行時に表示されるメッセージ </param>
        /// <param name="worker"> 進捗状況をUIに表示させるオブジェクト </param>
        public void DownlaadImages(Envelope range, string message, IProgressReporter worker) {
            // All four corners are converted because a world rectangle need not map to an
            // axis-aligned box in tile space; the tile range is the bounding box of the four
            // indices.
            Coordinate p1 = range.Corner(0), p2 = range.Corner(1), p3 = range.Corner(2), p4 = range.Corner(3);
            List<Tuple<int, TileIndex>> indeces = new List<Tuple<int, TileIndex>>();

            // Levels are taken from MinLevel to MaxLevel inclusive. Example: if the corner indices
            // at one level span x 2..3 and y 5..6, four keys are added, each wrapped by
            // ExtendIndex.
            for (int i = MinLevel; i <= MaxLevel; i++) {
                TileIndex i1 = GetIndex(p1, i), i2 = GetIndex(p2, i);
                TileIndex i3 = GetIndex(p3, i), i4 = GetIndex(p4, i);

                int xmin = Math.Min(Math.Min(i1.X, i4.X), Math.Min(i3.X, i2.X));
                int xmax = Math.Max(Math.Max(i1.X, i4.X), Math.Max(i3.X, i2.X));
                int ymin = Math.Min(Math.Min(i1.Y, i4.Y), Math.Min(i3.Y, i2.Y));
                int ymax = Math.Max(Math.Max(i1.Y, i4.Y), Math.Max(i3.Y, i2.Y));

                for (int x = xmin; x <= xmax; x++)
                    for (int y = ymin; y <= ymax; y++)
                        indeces.Add(new Tuple<int, TileIndex>(i, ExtendIndex(x, y, i)));
            }

            // A separate downloader fixed to GsiMap is created and disposed here, so this drawer's
            // own cache, its MapType and its in-memory images stay untouched.
            using (TileDownloader cache = new TileDownloader()) {
                cache.CacheFolder = CacheFolder;
                cache.MapType = TileMapType.GsiMap;
                cache.DownloadTiles(indeces.ToArray(), message, worker);
            }
        }

        /// <summary> アンマネージ リソースの解放またはリセットに関連付けられているアプリケーション定義のタスクを実行します。 </summary>
        public void Dispose() {
            texture.Dispose();
            cache.Dispose();
        }

        /// <summary> 画像タイルを読み出し、OpenGLのテクスチャに格納された画像を地図に描画します。 </summary>
        /// <param name="e"> イベントデータ </param>
        private void RenderDrawings(GLViewRenderingEventArgs e) {

            // Shader, vertex format and camera are set once for all quads; inside the loop each
            // quad changes only its offset, its texture and the uploaded vertices.
            e.GLContext.SetShader(GLViewPresetShader.Texture);
            e.GLContext.SetDrawFormat(GLViewPresetFormat.Texture);
            e.GLContext.SetCamera(e.Camera);

            // Lequal lets a tile at the same depth as earlier geometry still pass the depth test;
            // Less is restored after the loop.
            GL.DepthFunc(DepthFunction.Lequal);
            GL.Enable(EnableCap.DepthTest);

            // depth is the level wanted for this view. It is copied for each quad because
            // GetContext lowers the copy to the level of the image it actually found.
            int depth = GetLevel(e);

            GlyphPoint[] indeces = new GlyphPoint[4];

            foreach (TileQuad drawing in drawings) {

                int currentDepth = depth;

                GetContext(drawing.TileIndex, ref currentDepth, ref indeces);

                e.GLContext.SetOffset(e.Camera, drawing.Offset);

                // The vertex order top-left, top-right, bottom-right, bottom-left matches the
                // order of the texture corners from GetContext, and the four vertices form a fan
                // of two triangles.
                vertices[00] = drawing.TopLeft.X; vertices[01] = drawing.TopLeft.Y;
                vertices[03] = indeces[0].X; vertices[04] = indeces[0].Y;
                vertices[05] = drawing.TopRight.X; vertices[06] = drawing.TopRight.Y;
                vertices[08] = indeces[1].X; vertices[09] = indeces[1].Y;
                vertices[10] = drawing.BottomRight.X; vertices[11] = drawing.BottomRight.Y;
                vertices[13] = indeces[2].X; vertices[14] = indeces[2].Y;
                vertices[15] = drawing.BottomLeft.X; vertices[16] = drawing.BottomLeft.Y;
                vertices[18] = indeces[3].X; vertices[19] = indeces[3].Y;

                // fixed pins the managed array, so the pointer stays valid while OpenGL copies all
                // 20 floats into the shared buffer starting at offset zero.
                unsafe {
                    fixed (float* v = vertices)
                        GL.NamedBufferSubData(GLViewContext.Buffer.ID, IntPtr.Zero, sizeof(float) * vertices.Length, (IntPtr)v);
                }

                GL.DrawArrays(PrimitiveType.TriangleFan, 0, 4);

                // A quad stays pending when downloads are on and only a coarser image was used, so
                // a later pass can draw it again once the requested tile has arrived.
                if (!Download || currentDepth == depth)
                    drawing.IsDrawn = true;

            }

            // Finished quads are removed after the loop, not inside it, because the list cannot
            // change while it is being enumerated.
            drawings.RemoveAll(d => d.IsDrawn);

            GL.DepthFunc(DepthFunction.Less);
            e.GLContext.Reset(e.Camera);

            // Trimming once per render pass also ages every cached entry by one, and that age
            // decides eviction in TileDownloader.
            cache.TrimCache();
        }

        /// <summary> 指定されたワールド座標における国土基盤地図の画像タイルに対応した座標を取得します。 </summary>
        /// <param name="pt"> ワールド座標 </param>
        /// <param name="level"> 表示レベル </param>
        private TileIndex GetIndex(in Coordinate pt, int level) {
            // The grid has 2^level columns. X/180+1 maps -180..180 to 0..2, which is then scaled
            // by 2^(level-1). Y uses the Mercator ordinate measured down from maxGsiMapZ, so
            // latitudeLimit gives row 0 and latitude 0 gives row 2^(level-1). Example at level 1:
            // X = 90 gives floor(1.5) = 1.
            Coordinate gsiPt = WorldToGsiMap.ToGsiMap(pt.X, pt.Y);
            double width = Pow(2, level - 1);
            int x = (int)Floor(width * (gsiPt.X / 180.0 + 1.0));
            // Log here resolves to this class's own Log, not System.Math.Log, because a member of
            // the class takes precedence over the using static import.
            int y = (int)Floor((width / PI) * (-Log(Sin(DimensionHelper.ToRadian(gsiPt.Y))) + maxGsiMapZ));
            return new TileIndex(x, y);
        }

        /// <summary> 指定された座標の国土基盤地図上の座標を返します。 </summary>
        /// <param name="x"> 求める座標のX値 </param>
        /// <param name="y"> 求める座標のY値 </param>
        /// <param name="z"> 表示レベル </param>
        private Coordinate GetGsiMapLocation(int x, int y, int z) {
            // This is the inverse of GetIndex for a tile corner. The first value undoes the X
            // formula, the second undoes the Y formula through asin(tanh(...)), and then
            // GsiMapToWorld converts the pair. Example: z = 1, x = 1, y = 1 gives width 1, a first
            // value of 0, and a second value near 0, because maxGsiMapZ is near π.
            double width = Pow(2, z - 1);
            double lat = 180.0 * ((double)x / width - 1);
            double lon = (180.0 / PI) * Asin(Tanh(-(PI / width) * y + maxGsiMapZ));
            return GsiMapToWorld.ToWorld(lat, lon);
        }

        /// <summary> 指定された座標を表示レベルの範囲内に折り返した画像タイルの座標を返します。 </summary>
        /// <param name="x"> 基準とする座標のX値</param>
        /// <param name="y"> 基準とする座標のY値</param>
        /// <param name="z"> 表示レベル </param>
        private static TileIndex ExtendIndex(int x, int y, int z) {
            // Both indices are wrapped into 0..2^z-1 by whole grid widths. Example at z = 2, where
            // the grid is 4 wide: x = -1 becomes 3 and x = 5 becomes 1.
            int level = GetMaxAxisLength(z);

            while (x < 0) x += level;
            while (y < 0) y += level;
            while (x >= level) x -= level;

            while (y >= level) {
                y -= level;
            }

            return new TileIndex(x, y);
        }

        /// <summary> 指定された座標の右下に隣接する画像タイルの座標を返します。 </summary>
        /// <param name="x"> 基準とする座標のX値</param>
        /// <param name="y"> 基準とする座標のY値</param>
        /// <param name="z"> 表示レベル </param>
        private static TileIndex GetTileIndex(int x, int y, int z) {
            return ExtendIndex(x + 1, y + 1, z);
        }

        /// <summary> 表示レベルから画像タイルの係数を取得します。 </summary>
        private static int GetMaxAxisLength(int level) {
            // Returns the tile count per axis; level 3 gives 8. The power is computed in double
            // and then truncated.
            return (int)Pow(2, level);
        }

        /// <summary> 緯度の正弦値からメルカトル図法の縦座標を求めます。 </summary>
        private static double Log(double z) {
            // Computes half of ln((1+z)/(1-z)), the inverse hyperbolic tangent. With z the sine of
            // a latitude, this is the Mercator ordinate; z = 0 gives 0, and values of z near ±1
            // grow without bound.
            return System.Math.Log((1.0 + z) / (1.0 - z)) / 2.0;
        }

        /// <summary> 指定されたカメラで表示されている範囲を算出します。 </summary>
        private static Envelope GetViewRange(Camera camera) {

            // Min starts at MaxValue and max at MinValue, so the first included point sets every
            // edge and the other corners only widen the range.
            Envelope range = new Envelope(double.MaxValue, double.MaxValue, double.MinValue, double.MinValue);

            Point3 pt = ViewportHelper.ToSurface(camera, 0.0, 0.0, 1e-10);
            range.IncludeVector(in pt);
            pt = ViewportHelper.ToSurface(camera, (double)camera.View.Width, 0.0, 1e-10);
            range.IncludeVector(in pt);
            pt = ViewportHelper.ToSurface(camera, 0.0, (double)camera.View.Height, 1e-10);
            range.IncludeVector(in pt);
            pt = ViewportHelper.ToSurfacePoint(camera, camera.View.Width, camera.View.Height, 1e-10);
            range.IncludeVector(in pt);

            return range;

        }

        /// <summary> タイル画像を読み出してテクスチャに格納します </summary>
        /// <param name="index"> 画像タイルインデックス </param>
        /// <param name="depth"> 縮小／拡大レベル </param>
        /// <param name="buffer"> テクスチャ座標を格納する配列 </param>
        private void GetContext(TileIndex index, ref int depth, ref GlyphPoint[] buffer) {

            // GetTile may return a coarser level when the requested tile is not in memory or on
            // disk; depth is overwritten with that level so the caller can tell.
            CachedTile info = cache.GetTile(depth, index);

            depth = info.Level;

            // The single texture is refilled from the bitmap on each call, so only one tile image
            // is bound at a time and each quad must be drawn before the next call.
            texture.CreateFromBitmap(info.Bitmap);
            texture.Bind();

            // Bounds is the whole 0..1 square for an exact hit, or the sub-square of a parent
            // image that covers the requested tile.
            Envelope bounds = info.Bounds;

            // Texture corners are taken in order 0, 1, 2, 3 (minimum, then counterclockwise) so
            // they pair with the quad vertices top-left, top-right, bottom-right, bottom-left;
            // texture row 0 is the image's top row.
            buffer[0] = (GlyphPoint)bounds.Corner(0);
            buffer[1] = (GlyphPoint)bounds.Corner(1);
            buffer[2] = (GlyphPoint)bounds.Corner(2);
            buffer[3] = (GlyphPoint)bounds.Corner(3);

        }

        /// <summary> レンダリングに用いる描画情報を格納するクラスです。 </summary>
        private class TileQuad {
            /// <summary>
            /// Of these fields, RenderDrawings changes only drawn; it reads the others to build the
            /// vertices and to look up the tile.
            /// </summary>
            private bool drawn;
            private TileIndex index;
            private BatchConfig offset;
            private GlyphPoint vertex0, vertex1, vertex2, vertex3;

            /// <summary> 描画が完了したかどうかを表す値を取得または設定します。 </summary>
            internal bool IsDrawn { get { return drawn; } set { drawn = value; } }
            /// <summary> 画像タイルのインデックスを取得または設定します。 </summary>
            internal TileIndex TileIndex { get { return index; } set { index = value; } }
            /// <summary> オフセットを取得または設定します。 </summary>
            internal BatchConfig Offset { get { return offset; } set { offset = value; } }
            /// <summary> 画像タイル左上の頂点座標を取得または設定します。 </summary>
            internal GlyphPoint TopLeft { get { return vertex0; } set { vertex0 = value; } }
            /// <summary> 画像タイル右上の頂点座標を取得または設定します。 </summary>
            internal GlyphPoint TopRight { get { return vertex1; } set { vertex1 = value; } }
            /// <summary> 画像タイル右下の頂点座標を取得または設定します。 </summary>
            internal GlyphPoint BottomRight { get { return vertex2; } set { vertex2 = value; } }
            /// <summary> 画像タイル左下の頂点座標を取得または設定します。 </summary>
            internal GlyphPoint BottomLeft { get { return vertex3; } set { vertex3 = value; } }
        }
    }
}
