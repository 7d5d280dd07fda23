/*
 * Holds what is needed to draw the chunks of a ScanCloud: the owner, a buffer pool, the chunk set,
 * a chunk size and two option flags. It decides whether a chunk is shown from a per-direction
 * table, chooses the point colour type, registers a shader once, and finds where a chunk's data
 * begins in a byte buffer.
 */
using System;
using System.Runtime.CompilerServices;
using MsfView;

internal sealed unsafe partial class ChunkCache : IDeltaScheduleWorker
{

    #region コンストラクタ
    internal ChunkCache(ScanCloud owner, PersistentBufferPool cache,
        ChunkSet chunkSet, int chunkSize, bool useFilter, bool useSourceIndex)
    {
        this.owner = owner;
        this.cache = cache;
        this.chunkSet = chunkSet;
        this.chunkSize = chunkSize;
        this.useFilter = useFilter;
        this.useSourceIndex = useSourceIndex;
        if ( chunkBuffer == null )
        {
            // Allocated only if not already present. The size is Depth times 65536 bytes; a Depth
            // of 3 gives 196608.
            chunkBuffer = new Byte[owner.Depth * 65536];
        }
    }
    #endregion

    // 処理中のチャンク位置
    internal ChunkIndexTable? ActiveChunkIndex
    {
        private get { return activeChunkIndex; }
        set { activeChunkIndex = value; }
    }

    // 処理中のチャンク
    internal LayerSettings CurrentChunk
    {
        get { return currentChunk; }
        set { currentChunk = value; }
    }


    /// <summary>
    /// Returns true when filtering is off, when there is no direction table, or when the chunk's
    /// direction entry is 0xff. Otherwise the display settings' scan flag for that direction
    /// decides.
    /// </summary>
    public bool IsShowChunk ( ChunkInfo chunk )
    {
        if ( useFilter == false )
        {
            return true;
        }

        // スキャン方向ごとの表示設定を判定する
        var dir = AppState2.Locale.ChunkDirections;
        if ( dir != null )
        {
            var topSide = dir[chunk.Sequential];
            if ( topSide == 0xff)
            {
                return true;
            }
            else
            {
                return AppState2.Locale.DisplaySettings.GetScanFlag(topSide);
            }
        }
        return true;
    }

    public void ClearCache()
    {
        // With no pool there is nothing to reset.
        cache?.Reset();
    }

    // 未登録の場合は埋め込みテキストから登録する
    private void m_ensureRegistered()
    {
        // Registers the shader only once under its name, so repeated calls do not add it again.
        if ( !GLViewContext.Shaders.Contains ( ResourceStrings.GetString ( 50374 ) ) )
        {
            GLViewContext.Shaders.Add ( ResourceStrings.GetString ( 50374 ),
                EmbeddedResources.ReadEmbeddedText ( ResourceStrings.GetString ( 50393 ) ),
                EmbeddedResources.ReadEmbeddedText ( ResourceStrings.GetString ( 52869 ) ) );
        }
    }

    // 表示に使う点の色種別を返す
    private ColorType m_getPointColorType()
    {
        DisplaySettings settings = AppState2.Locale.DisplaySettings;

        if ( !useSourceIndex )
        {
            return settings.PointColorType;
        }

        // A subview value of 0 means use the main point colour type. Other values are shifted down
        // by one, so a stored 3 gives ColorType 2.
        if ( (int)settings.Subview1PointColorType == 0 )
        {
            return settings.PointColorType;
        }

        return (ColorType)( (int)settings.Subview1PointColorType - 1 );
    }

    // チャンクのデータ先頭位置を返す
    private static unsafe byte* m_getChunkPointer ( byte* buffer, int index, ref ChunkLayout layout )
    {
        // The offset is counted in records: with a table entry of 10 and a stride of 16, the
        // result is (BaseOffset + 10) * 16 bytes past the buffer.
        return buffer + ( BaseOffset + layout.Table.ChunkIndexTable[index].DataEventArgs ) * layout.Format.Stride;
    }

}
