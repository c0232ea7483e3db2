/*
 * Enumerates two repository operations a caller can pick: Save or Load.
 */
namespace ImageEditor.Infrastructure
{
   public enum RepositoryAction
   {
      Save,
      Load
   }
}
