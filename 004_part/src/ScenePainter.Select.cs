using System.Collections.Generic;
using System.Linq;
using MsfView;

public partial class ScenePainter
{
    /// <summary>
    /// The blocks to draw when the archive is in view: those the paint mode shows, coarse levels
    /// first, until count points are taken. Each block's Mark ranks it across painters: 100 for the
    /// root, one less per level.
    /// </summary>
    private List<Block> SelectNodes(bool visible, Camera camera, int count, CullMode paint)
    {
        List<Block> selected = new List<Block>();
        if (!visible)
            return selected;
        long total = 0;
        foreach (Block node in this.CollectAll().Where(n => IsVisible(n, paint)).OrderBy(n => BlockArchive.DepthOf(n.Column)))
        {
            if (total + node.Row > count)
                break;
            node.Mark = 100 - BlockArchive.DepthOf(node.Column);
            selected.Add(node);
            total += node.Row;
        }
        return selected;
    }
}
