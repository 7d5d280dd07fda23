using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The point layers the open project has loaded, as the main window counts them (its control
/// panel is offered from two on): the primary scan and the converted scan.
/// </summary>
partial class ProjectSession
{
    internal List<TrajectoryCloud> Layers => new[] { PrimaryScan, SecondaryScan }.Where(e => e != null).ToList();
}
