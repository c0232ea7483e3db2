using System.Reflection;

[assembly: AssemblyTitle("ecDeclare")]
[assembly: AssemblyProduct("ecDeclare")]
[assembly: AssemblyCopyright("Copyright © Valrozo")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
