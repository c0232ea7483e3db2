namespace Valrozo.ecDeclare.Model
{
    /// <summary>
    /// Class that represents a single image attached to a Declaration of conformity.
    /// </summary>
    public class AttachedImageInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AttachedImageInfo" /> class.
        /// </summary>
        public AttachedImageInfo()
        {
            // Images start as NotAssigned, and FileName stays null until a caller sets it.
            Status = AttachedImageStatusEnum.NotAssigned;
        }

        /// <summary>
        /// Gets or sets the name of the file with image file.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets the status of the image.
        /// </summary>
        public AttachedImageStatusEnum Status { get; set; }
    }
}
