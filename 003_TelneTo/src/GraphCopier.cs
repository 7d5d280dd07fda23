/*
 * Copies an fd by passing it to Convert on a GraphCopier built with a null first argument and zero
 * for the other two.
 */
using System;

using Msf.Data;

internal partial class GraphCopier
{
    private readonly fk                      _group;
    private readonly System.Collections.Generic.Dictionary<fm,    fm   > _pntSet;
    private readonly System.Collections.Generic.Dictionary<ff, ff> _facSet;
    private readonly double                _adjust;

    internal static fd Copy(fd before)
    {
        return new GraphCopier(null, 0, 0).Convert(before);
    }
}
