/*
 * Supplies tile bitmaps for a level and index from three tiers: an in-memory dictionary, image
 * files under CacheFolder, and a background worker that downloads queued tiles into those files.
 * GetTile searches the tiers in that order. When the exact tile is missing, it may queue a
 * download and then climbs to coarser parent tiles. It returns a parent's bitmap with the texture
 * sub-rectangle covering the requested tile, ending at a gray placeholder when even level 0 is
 * missing. Of the shared collections, the worker thread changes only queue and countOfFailures,
 * which is why those two are concurrent while cachedImages is a plain dictionary. TrimCache must
 * be called regularly to bound the queue and memory. DownloadTiles is a separate synchronous batch
 * path that only writes files.
 */
using MsfView.TileMap;
using Msf;
using Coordinate = Msf.Geometry.Point;
using Envelope = Msf.Geometry.Rectangle;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

/// <summary> タイル画像の処理を担当するクラスです。 </summary>
internal sealed class TileDownloader : IDisposable {

    /// <summary> ダウンロード待ちのキューに保持できる要素の最大数を表します。 </summary>
    private const int MaxQueueLength = 512;

    /// <summary> メモリ上に保持できるタイル画像の最大枚数を表します。 </summary>
    private const int MaxCachedImageCount = 200;

    /// <summary> タイル画像のダウンロード失敗時再試行される最大回数を表します。 </summary>
    private const int MaxFailureCount = 5;

    /// <summary> 読み込み済みのタイル画像が格納されているコレクションです。 </summary>
    private readonly Dictionary<TileKey, CacheEntry> cachedImages = new Dictionary<TileKey, CacheEntry>();

    /// <summary> タイル画像の索引が格納されているキューを表します。 </summary>
    private readonly ConcurrentQueue<TileKey> queue = new ConcurrentQueue<TileKey>();

    /// <summary> キュー処理を管理するセマフォを表します。 </summary>
    private readonly SemaphoreSlim semaphore = new SemaphoreSlim(0);

    /// <summary> タイル画像のダウンロードに失敗した回数を格納しています。 </summary>
    private readonly ConcurrentDictionary<TileKey, int> countOfFailures = new ConcurrentDictionary<TileKey, int>();

    /// <summary> ダウンロードを行うバックグラウンド プロセスです。 </summary>
    private BackgroundWorker worker;

    /// <summary> 欠損している画像タイルに使用するBitmapを格納しています。 </summary>
    private Bitmap cacheBitmap;

    /// <summary> キャッシュフォルダのパスを格納しています。 </summary>
    private string cacheFolder;

    /// <summary> ダウンロードフラグ </summary>
    private bool download = true;

    /// <summary> 地図の種類を格納しています。 </summary>
    private TileMapType type;

    /// <summary> MapBoxの使用に際して必要な公開アクセストークンを格納しています。 </summary>
    private string mapBoxToken;

    /// <summary> タイル画像全体に対応するテクスチャ座標の範囲を格納しています。 </summary>
    private static readonly Envelope rect = new Envelope(Coordinate.Zero, Coordinate.One);

    /// <summary> キャッシュフォルダを取得または設定します。 </summary>
    internal string CacheFolder { get { return cacheFolder; } set { cacheFolder = value; } }

    /// <summary> 必要なタイル画像がキャッシュに存在しない場合にダウンロードするかどうかを取得または設定します。 </summary>
    internal bool Download { get { return download; } set { download = value; } }

    /// <summary> 地図の種類を取得または設定します。 </summary>
    internal TileMapType MapType { get { return type; } set { type = value; } }

    /// <summary> MapBoxの使用に際して必要な公開アクセストークンを取得または設定します。 </summary>
    internal string MapBoxToken { get { return mapBoxToken; } set { mapBoxToken = value; } }

    /// <summary> アンマネージ リソースの解放またはリセットに関連付けられているアプリケーション定義のタスクを実行します。 </summary>
    public void Dispose() {
        semaphore.Dispose();

        if (worker != null) {
            worker.Dispose();
            worker = null;
        }

        // The gray placeholder is disposed here, so any CachedTile still holding it must not be
        // drawn afterwards.
        if (cacheBitmap != null) {
            cacheBitmap.Dispose();
            cacheBitmap = null;
        }
    }

    /// <summary> キャッシュされているタイル画像から指定された座標を含むタイル画像を取得します。 </summary>
    /// <param name="z"> 表示レベル </param>
    /// <param name="index"> 画像タイルの座標インデックス </param>
    internal CachedTile GetTile(int z, TileIndex index) {
        // The requested key is both the display key and the search key, with the full 0..1 texture
        // range, so an exact hit maps the whole image.
        TileKey tile = new TileKey(z, index);
        return GetImage(tile, tile, rect, Download);
    }

    /// <summary> ダウンロード待ちのキューとメモリ上のタイル画像を整理し、上限を超えた分を破棄します。 </summary>
    internal void TrimCache() {
        // An overlong queue is emptied entirely rather than shortened. A key that is still missing
        // is queued again by a later GetTile.
        if (queue.Count > MaxQueueLength) {
            while (!queue.IsEmpty)
                queue.TryDequeue(out TileKey _);
        }

        // The entry with the largest UseCount is evicted. UseCount counts TrimCache calls since
        // loading, and hits do not reset it, so the longest-held image goes first. Example: with
        // 202 entries, two are removed in this call.
        while (cachedImages.Count > MaxCachedImageCount) {
            KeyValuePair<TileKey, CacheEntry> oldest = cachedImages.First();

            foreach (KeyValuePair<TileKey, CacheEntry> c in cachedImages)
                if (c.Value.UseCount > oldest.Value.UseCount)
                    oldest = c;

            if (oldest.Key.Level != -1) {
                // The gray placeholder can sit in the dictionary after a failed decode and is
                // shared, so it is never disposed through an entry.
                if (!ReferenceEquals(oldest.Value.Bitmap, cacheBitmap))
                    oldest.Value.Bitmap.Dispose();
                cachedImages.Remove(oldest.Key);
            }
        }

        // Every remaining entry ages by one per call; new entries start at 0.
        foreach (KeyValuePair<TileKey, CacheEntry> c in cachedImages)
            c.Value.UseCount++;
    }

    /// <summary> 指定された画像タイルのうちキャッシュに存在しないものをダウンロードします。 </summary>
    /// <param name="index"> 地理院画像の配信範囲 </param>
    /// <param name="message"> ダウンロード実行時に表示されるメッセージ </param>
    /// <param name="worker"> 非同期処理 </param>
    internal void DownloadTiles(Tuple<int, TileIndex>[] index, string message, IProgressReporter worker) {
        void WriteWorkerProgressRate() {
            if (worker == null) return;
            worker.SetMessage(message);
        }

        // The plain message is shown before any work starts; the progress text with counts follows
        // after each block.
        WriteWorkerProgressRate();

        ParallelOptions option = new ParallelOptions();
        // At most four downloads run at the same time within a block.
        option.MaxDegreeOfParallelism = 4;

        // Keys whose file already exists are skipped, so running the same range again fetches only
        // what is missing.
        List<TileKey> indeces = index.Select(i => new TileKey(i.Item1, i.Item2)).Where(i => !File.Exists(GetPath(i))).ToList();
        // Tiles are processed in blocks of 32. Example: 70 missing tiles give three blocks of 32,
        // 32 and 6. With none missing the loop does not run and progress goes straight to 100.
        int separator = (int)Math.Ceiling(indeces.Count / 32.0);

        // Failures here are swallowed and leave no file, so a later call tries those tiles again;
        // countOfFailures is not touched on this path.
        void Download(TileKey i) {
            using (WebClient client = new WebClient())
                try {
                    byte[] bytes = client.DownloadData(GetUrl(i));
                    File.WriteAllBytes(GetPath(i), bytes);
                } catch {
                    return;
                }
        }

        for (int s = 0; s < separator; s++) {
            int length = 32;
            if (s == separator - 1)
                length = indeces.Count - s * 32;

            int current = s * 32;

            // Parallel.ForEach returns only after the whole block is done, so cancellation and
            // progress are checked between blocks.
            Parallel.ForEach(indeces.GetRange(current, length), option, Download);

            if (worker != null) {
                if (((BackgroundWorker)worker).CancellationPending) return;
                // The reported count is the start index of the block just finished, not the number
                // of tiles completed including it.
                worker.SetMessage(string.Format(CultureInfo.CurrentCulture, Resources.W10512, message, current, indeces.Count));
                worker.ReportProgress(current, indeces.Count);
            }
        }

        if (worker != null)
            worker.SetProgress(100.0);
    }

    /// <summary> キャッシュされているタイル画像から指定された座標を含むタイル画像を取得します。 </summary>
    /// <param name="display"> 要求された画像タイルの情報 </param>
    /// <param name="tile"> 探索する画像タイルの情報 </param>
    /// <param name="range"> 要求された画像タイルに対応するテクスチャ座標の範囲 </param>
    /// <param name="makeRequest"> 画像タイルが存在しないとき新規にAPI要求を行うかどうか </param>
#pragma warning disable S2583
    private CachedTile GetImage(TileKey display, TileKey tile, in Envelope range, bool makeRequest) {

        // The lookup order is memory, too many failures, already queued, disk file, then an
        // optional download request. Every path except a memory or disk hit ends in
        // GetParentImage.
        if (cachedImages.ContainsKey(tile))
            return new CachedTile() {
                Level = tile.Level,
                Bitmap = cachedImages[tile].Bitmap,
                Bounds = range
            };

        // A tile whose download has failed more than MaxFailureCount times is not requested again.
        // After the sixth failure, only its parents are used.
        if (countOfFailures.ContainsKey(tile))
            if (countOfFailures[tile] > MaxFailureCount)
                return GetParentImage(display, tile);

        // ConcurrentQueue.Contains enumerates the queue, so this check grows with the queue's
        // length; it keeps a key from being queued twice.
        if (queue.Contains(tile))
            return GetParentImage(display, tile);

        Bitmap image = GetCacheImage(tile);

        if (image != null) {
            // A freshly decoded image enters memory with UseCount 0, which makes it the last
            // candidate for eviction.
            cachedImages[tile] = new CacheEntry(image, 0);
            return new CachedTile() {
                Level = tile.Level,
                Bitmap = cachedImages[tile].Bitmap,
                Bounds = range
            };
        }

        if (makeRequest) {

            // The worker starts only on the first request. Its loop never returns, so this one
            // worker serves every later request.
            if (this.worker == null) {
                this.worker = new BackgroundWorker();
                this.worker.WorkerReportsProgress = true;
                this.worker.DoWork += Downlad;
                this.worker.RunWorkerAsync();
            }

            queue.Enqueue(tile);

            // Each enqueued key gets one semaphore count, so the worker wakes once for each key.
            semaphore.Release(1);
        }

        // The caller gets a parent image now; once the file has been written, the next lookup for
        // this key takes the disk path.
        return GetParentImage(display, tile);
    }
#pragma warning restore S2583

    /// <summary> 一段階粗い表示レベルの画像タイルから、要求された範囲に該当する画像を取得します。 </summary>
    /// <param name="display"> 要求された画像タイルの情報 </param>
    /// <param name="tile"> 見つからなかった画像タイルの情報 </param>
    private CachedTile GetParentImage(TileKey display, TileKey tile) {

        // Level 0 has no parent, so the gray placeholder covering the full texture range is
        // returned.
        if (tile.Level == 0)
            return new CachedTile() {
                Level = tile.Level,
                Bitmap = GetTransparentBitmap(),
                Bounds = rect
            };

        // shift is how many levels the parent lies above the requested tile, and scale is the
        // number of requested-level tiles along each side of the parent. Example: display level 5
        // at (13, 6) missing at level 5 gives shift 1, scale 2, parent (6, 3) at level 4 and
        // bounds 0.5..1 by 0..0.5. If that parent is missing too, the result is shift 2, scale 4,
        // parent (3, 1) at level 3 and bounds 0.25..0.5 by 0.5..0.75.
        int shift = display.Level - tile.Level + 1;
        int scale = (int)Math.Pow(2, shift);

        TileIndex parentIndex = new TileIndex(display.Position.X / scale, display.Position.Y / scale);

        double left = (double)(display.Position.X % scale) / scale;
        double top = (double)(display.Position.Y % scale) / scale;
        double size = 1.0 / scale;

        Envelope bounds = new Envelope(left, top, left + size, top + size);
        TileKey parent = new TileKey(tile.Level - 1, parentIndex);

        // Parents are looked up with makeRequest false, so only the tile actually asked for is
        // ever queued for download.
        return GetImage(display, parent, bounds, false);
    }

    /// <summary> キャッシュ画像を読み出します。 </summary>
    /// <param name="index"> タイル画像の座標インデックス </param>
    private Bitmap GetCacheImage(TileKey index) {

        string path = GetPath(index);

        // A missing file yields null, which lets GetImage go on to request a download.
        if (!File.Exists(path))
            return null;

        try {
            return new Bitmap(path);
        } catch (Exception) {
            // An unreadable file yields the shared gray bitmap instead of null, so that key is
            // cached in memory and is not downloaded again while the file remains.
            return GetTransparentBitmap();
        }
    }

    /// <summary> キューに登録されたタイル画像をダウンロードします。 </summary>
    private void Downlad(object sender, DoWorkEventArgs e) {

        while (true) {
            // The loop blocks until GetImage releases a count. TryDequeue can fail when TrimCache
            // has emptied the queue, and that count is then used up with no work done.
            semaphore.Wait();

            if (queue.TryDequeue(out TileKey index))
                using (WebClient client = new WebClient()) {
                    try {
                        byte[] bytes = client.DownloadData(GetUrl(index));
                        File.WriteAllBytes(GetPath(index), bytes);
                        // A success clears the key's failure history, while any exception,
                        // including a file write error, adds one failure.
                        if (countOfFailures.ContainsKey(index))
                            countOfFailures.TryRemove(index, out _);
                    } catch (Exception) {
                        if (countOfFailures.ContainsKey(index))
                            countOfFailures[index] = countOfFailures[index] + 1;
                        else
                            countOfFailures[index] = 1;
                    }
                }

        }
    }

    /// <summary> 空白部分に使用する灰色のBitmapを取得します。 </summary>
    private Bitmap GetTransparentBitmap() {
        // One 16x16 gray bitmap is created on first use and shared by every placeholder; Dispose
        // releases it.
        if (cacheBitmap != null) return cacheBitmap;
        cacheBitmap = new Bitmap(16, 16, PixelFormat.Format24bppRgb);
        using (Graphics g = Graphics.FromImage(cacheBitmap))
            g.Clear(Color.Gray);
        return cacheBitmap;
    }

    /// <summary> 指定したタイル画像情報のキャッシュファイルへのパスを取得します </summary>
    /// <param name="tile"> 読み出したタイル画像の情報 </param>
    /// <returns> 指定したタイル画像情報のキャッシュファイルパス </returns>
    private string GetPath(TileKey tile) {
        // The invariant culture keeps the numbers in the path free of locale formatting; the
        // format string itself comes from resources.
        return string.Format(CultureInfo.InvariantCulture, Resources.W10593, CacheFolder, tile.Level, tile.Position.X, tile.Position.Y);
    }

    /// <summary> 画像タイルをダウンロードする地図サーバーへのパスを取得します。 </summary>
    /// <param name="data"> 表示すべき画像の座標 </param>
    /// <returns> タイル画像をダウンロードする地図サーバーへのパス </returns>
    private string GetUrl(TileKey data) {
        // Both MapBox types append MapBoxToken to the URL. Any other MapType value throws, and in
        // the worker that counts as a failed download.
        switch (MapType) {
            case TileMapType.GsiMap:
                return Resources.S10613 + GetUrlString(data) + Resources.S10915;
            case TileMapType.MapBoxStreets:
                return Resources.S10916 + GetUrlString(data) + Resources.S10979 + MapBoxToken;
            case TileMapType.MapBoxSatellite:
                return Resources.S10994 + GetUrlString(data) + Resources.S10979 + MapBoxToken;
            default:
                throw new InvalidEnumArgumentException(Resources.S10807);
        }
    }

    /// <summary> 画像タイルをダウンロードする地図サーバーへのパスを取得します。 </summary>
    /// <param name="data"> 表示すべき画像の座標 </param>
    /// <returns> ダウンロード対象となる地図情報の座標 </returns>
    private static string GetUrlString(TileKey data) {
        return string.Format(CultureInfo.InvariantCulture, Resources.S10815, data.Level, data.Position.X, data.Position.Y);
    }

    /// <summary> 表示レベルと画像タイルの座標インデックスの組を表します。 </summary>
    private readonly struct TileKey {
        /// <summary>
        /// The key is used in the dictionary, the queue and the failure map through default struct
        /// equality, so keys with the same level and position are equal.
        /// </summary>
        private readonly int level;
        private readonly TileIndex position;

        internal TileKey(int level, TileIndex position) {
            this.level = level;
            this.position = position;
        }

        /// <summary> 表示レベルを取得します。 </summary>
        internal int Level { get { return level; } }

        /// <summary> 画像タイルの座標インデックスを取得します。 </summary>
        internal TileIndex Position { get { return position; } }
    }

    /// <summary> 読み込み済みのタイル画像とその経過回数を格納するクラスです。 </summary>
    private class CacheEntry {
        /// <summary>
        /// The bitmap is disposed when the entry is evicted, unless it is the shared gray bitmap.
        /// </summary>
        private readonly Bitmap bitmap;
        /// <summary>
        /// UseCount counts TrimCache calls since the image was loaded, not lookups.
        /// </summary>
        private int useCount;

        internal CacheEntry(Bitmap bitmap, int useCount) {
            this.bitmap = bitmap;
            UseCount = useCount;
        }

        /// <summary> タイル画像を取得します。 </summary>
        internal Bitmap Bitmap { get { return bitmap; } }

        /// <summary> 読み込まれてからの更新回数を取得または設定します。 </summary>
        internal int UseCount { get { return useCount; } set { useCount = value; } }
    }
}
