using System.Reflection;

// The start page and the about box show it (the company is the one the point-file headers name).
[assembly: AssemblyCopyright("Copyright © Example Works Ltd.")]

// The about box, the start page and the update check show its first three parts.
[assembly: AssemblyVersion("1.0.0")]
