namespace Valrozo.ecDeclare.Infrastructure
{
    using Valrozo.ecDeclare.Model;

    /// <summary>
    /// A project keeps its cached declaration and the connection string to its data.
    /// </summary>
    public class Project : IProject
    {
        public Declaration CachedDeclaration { get; set; }

        public string ProjectDataConnectionString { get; set; }
    }
}
