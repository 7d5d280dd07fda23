using System.Drawing;
using Envelope = Msf.Geometry.Rectangle;

/// <summary> キャッシュされている画像タイルの情報を扱うための値を表現します </summary>
internal class CachedTile {
    /// <summary>
    /// Level of the image actually returned, which may be coarser than the level asked for.
    /// </summary>
    private int level;
    private Bitmap image;
    private Envelope bounds;

    /// <summary> 画像タイルの表示レベルを取得または設定します。 </summary>
    internal int Level { get { return level; } set { level = value; } }

    /// <summary> キャッシュされている画像を取得または設定します。 </summary>
    internal Bitmap Bitmap { get { return image; } set { image = value; } }

    /// <summary> 画像内で使用するテクスチャ座標の範囲を取得または設定します。 </summary>
    internal Envelope Bounds { get { return bounds; } set { bounds = value; } }

}
