using MsfView;
using MsfView.OpenGL;

/// <summary>
/// The streaming half of ChunkCache: each drawing pass copies up to LoadsPerPass missing chunks of
/// the owner cloud into the buffer pool and lists the shown chunks in the chunk set; each paint
/// draws them with the chunk shader and the display settings' colouring.
/// </summary>
internal sealed partial class ChunkCache
{
    private const int BaseOffset = 0;
    private const int LoadsPerPass = 16;

    private static byte[] chunkBuffer;

    private readonly ScanCloud owner;
    private readonly PersistentBufferPool cache;
    private readonly ChunkSet chunkSet;
    private readonly int chunkSize;
    private readonly bool useFilter;
    private readonly bool useSourceIndex;
    private ChunkIndexTable? activeChunkIndex;
    private LayerSettings currentChunk;

    /// <summary>The cloud the cache streams.</summary>
    internal ScanCloud Owner => owner;

    /// <summary>
    /// Lists the shown chunks for this pass, copying missing ones into the pool; at most chunkSize
    /// (the pool's slot count) chunks are shown. False while chunks are left for a later pass.
    /// </summary>
    public bool Update(int times)
    {
        chunkSet.Clear();
        if (owner == null)
        {
            return true;
        }

        int loads = 0;
        foreach (ChunkInfo chunk in owner.Chunks)
        {
            if (chunkSet.Count >= chunkSize)
            {
                break;
            }
            if (activeChunkIndex.HasValue && System.Array.IndexOf(activeChunkIndex.Value.Chunks, chunk.Sequential) < 0)
            {
                continue;
            }
            if (!IsShowChunk(chunk))
            {
                continue;
            }

            if (!cache.TryGetSlot(chunk.Sequential, out int slot))
            {
                if (loads == LoadsPerPass)
                {
                    return false;
                }
                int count = owner.ReadChunk(chunk, chunkBuffer);
                slot = cache.Store(chunk.Sequential, chunkBuffer, count);
                loads++;
            }
            chunkSet.Add(slot, chunk.PointCount);
        }
        return true;
    }

    /// <summary>
    /// Draws the listed chunks: positions relative to the camera centre, coloured and filtered by
    /// the display settings through UniformUploader.
    /// </summary>
    public void Render(Camera camera)
    {
        if (owner == null)
        {
            return;
        }

        m_ensureRegistered();
        GLShaders.Unbind();
        GLViewContext.Shaders.Bind(ResourceStrings.GetString(50374));

        ColorType type = m_getPointColorType();
        var view = camera.View;
        // Pixels per world unit across the view; z keeps the top-down depth order (higher is
        // nearer).
        var projection = new OpenTK.Matrix4(
            (float)(2.0 * camera.Scale / view.Width), 0f, 0f, 0f,
            0f, (float)(2.0 * camera.Scale / view.Height), 0f, 0f,
            0f, 0f, -1e-4f, 0f,
            0f, 0f, 0f, 1f);
        OpenTK.Graphics.OpenGL4.GL.UniformMatrix4(20, false, ref projection);
        UniformUploader.UploadRelativePosition(camera, owner.Origin.Position);
        // The session's mount offsets move the secondary scan; any other cloud stays in place.
        if (AppState2.Locale.SecondaryScan != null && owner == AppState2.Locale.ModelCloud)
        {
            UniformUploader.UploadScale();
        }
        else
        {
            UniformUploader.UploadVector3(0, 0, 0);
        }
        UniformUploader.UploadScalar(owner.Origin.Position.Z - owner.Bounds.Min.Z);
        UniformUploader.ApplyMode(type);
        UniformUploader.UploadIntegerStyle();
        // The full range list uploads nothing, which the shader reads as no range filter.
        OpenTK.Graphics.OpenGL4.GL.Uniform1(100, -1);
        UniformUploader.UploadEntries(AppState2.Locale.DisplaySettings.PointDisplayRanges, type);

        chunkSet.Draw();
        GLShaders.Unbind();
    }
}
