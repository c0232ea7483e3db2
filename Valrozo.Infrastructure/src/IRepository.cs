namespace Valrozo.Infrastructure
{
    /// <summary>
    /// Marks a class as a repository.
    /// </summary>
    public interface IRepository
    {
    }
}
