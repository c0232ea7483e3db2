using System.Reflection;

[assembly: AssemblyCopyright("Copyright © Valrozo")]
[assembly: AssemblyVersion("1.0.0.0")]
