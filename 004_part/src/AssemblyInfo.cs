using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("ZalriZo.Tests")]
