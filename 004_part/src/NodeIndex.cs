/*
 * Indexes the blocks of a BlockArchive both in insertion order and by their Column value. VisitAll
 * walks the block tree depth first through at most eight children per node, and the visitor's
 * result decides whether to descend, skip or stop.
 */
using System.Collections.Generic;

internal sealed class NodeIndex(BlockArchive archive)
{
    private readonly BlockArchive _archive = archive;

    /// <summary>
    /// Revision is used only as the list's initial capacity.
    /// </summary>
    private readonly List<Block> _nodes = new List<Block>(archive.Revision);

    private readonly Dictionary<long, Block> _nodesById = new Dictionary<long, Block>();

    internal IReadOnlyCollection<Block> Nodes
    {
        get
        {
            return _nodes.AsReadOnly();
        }
    }

    internal void Add(Block node)
    {
        _nodes.Add(node);
        // A repeated Column replaces the dictionary entry, while the list keeps both blocks.
        _nodesById[node.Column] = node;
    }

    internal Block GetById(long id)
    {
        // Throws KeyNotFoundException for an unknown id.
        return _nodesById[id];
    }

    /// <summary>
    /// DrawResult.d stops the whole walk and returns false. DrawResult.c skips this node's
    /// children. Any other result visits children 0 to 7 in order with nIteration + 1, and a false
    /// from any child ends the walk at once.
    /// </summary>
    internal bool VisitAll(NodeVisitor visitor, object state, Block node, int nIteration = 0)
    {
        switch (visitor(_archive, node, nIteration, state))
        {
            case DrawResult.d:
                return false;

            case DrawResult.c:
                return true;

            default:
                {
                    for (int i = 0; i < 8; i++)
                    {
                        if (node.GetChild(i) != null && !this.VisitAll(visitor, state, node.GetChild(i), nIteration + 1))
                        {
                            return false;
                        }
                    }

                    return true;
                }
        }
    }
}
