namespace Valrozo.ecDeclare.Model
{
    /// <summary>
    /// Indicates whether the product image has been assigned an image file, has finished saving it in the project file or is saved but in the deletion queue.
    /// </summary>
    public enum AttachedImageStatusEnum
    {
        /// <summary>
        /// Members take the values 0 to 3 in declaration order. Reordering or inserting members
        /// changes the numeric value of each one after the change.
        /// </summary>
        NotAssigned,
        FileNameAssigned,
        SavedInProjectFile,
        SetToBeRemovedFromProjectFileWhenSaving,
    }
}
