using System.Reflection;

[assembly: AssemblyTitle("LabelGen")]
[assembly: AssemblyProduct("LabelGen")]
[assembly: AssemblyCopyright("Copyright © Valrozo")]
[assembly: AssemblyVersion("2.0.0.0")]
[assembly: AssemblyFileVersion("2.0.0.0")]
