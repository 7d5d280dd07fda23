using System.Collections.Generic;

/// <summary>
/// A caller's own drawing of the blocks ScenePainter.RenderWith selects; true when it has drawn
/// everything.
/// </summary>
public interface a
{
  bool Draw(MsfView.GLViewRenderingEventArgs args, DrawState state, List<Block> nodes, object tag);
}
