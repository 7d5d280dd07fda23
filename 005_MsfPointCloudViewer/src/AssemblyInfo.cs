using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("MsfPointCloudViewer.Tests")]
