namespace Valrozo.Infrastructure
{
    using System;

    /// <summary>
    /// Represents a type that contains a project file version.
    /// </summary>
    public class ProjectFileVersion
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectFileVersion"/> class.
        /// </summary>
        /// <param name="applicationId">The identifier of the project file's owner.</param>
        /// <param name="versionNumber">The project file's version number. Must be a positive value.</param>
        /// <exception cref="ArgumentException">applicationId is null or empty.</exception>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="versionNumber"/> is less than 1.</exception>
        public ProjectFileVersion(string applicationId, int versionNumber)
        {
            if (string.IsNullOrEmpty(applicationId))
            {
                throw new System.ArgumentException("applicationId is null or empty.", "applicationId");
            }
            // Zero and negative numbers are rejected, so every instance holds version 1 or higher.
            if (versionNumber < 1)
            {
                throw new System.ArgumentOutOfRangeException("versionNumber", "versionNumber must be a possitiveNumber");
            }

            this.ApplicationId = applicationId;
            VersionNumber = versionNumber;
        }

        /// <summary>
        /// Gets the identifier of the project file owner.
        /// </summary>
        public string ApplicationId { get; private set; }

        /// <summary>
        /// Gets a value indicating  the version number of the project file.
        /// </summary>
        /// <remarks>A valid version number is always a positive value.</remarks>
        public int VersionNumber { get; private set; }

        /// <summary>
        /// Indicates whether this <see cref="ProjectFileVersion"/> object is likely to be read/written with other specified <see cref="ProjectFileVersion"/> object. 
        /// </summary>
        /// <param name="target">The <see cref="ProjectFileVersion"/> object to compare with this current <see cref="ProjectFileVersion"/> object.</param>
        /// <exception cref="System.NullReferenceException"><paramref name="target"/> is null.</exception>
        /// <returns>
        /// <see cref="CanOpenResult"/> that contains result whether the source and target project file versions are compatible
        /// and an optional message.
        /// </returns>
        public CanOpenResult CanBeOpenedWith(ProjectFileVersion target)
        {
            if (target == null)
            {
                // A NullReferenceException is thrown rather than an ArgumentNullException, and
                // callers that catch by type must expect that.
                throw new NullReferenceException("targetProjectFileVersion");
            }
            // Ordinal, case-sensitive comparison. A different owner is rejected before the
            // versions are compared.
            if (ApplicationId != target.ApplicationId)
            {
                return new CanOpenResult(false, ProjectFileVersionResource.InvalidApplicationMessage);
            }

            // Higher file verions are only supported in former application version
            if (target.VersionNumber > this.VersionNumber)
            {
                // Only an exact match opens. With this at 3, a target of 4 gives
                // SavedWithPreviousVersionMessage and a target of 2 gives
                // SavedWithNewerVersionMessage.
                return new CanOpenResult(false, ProjectFileVersionResource.SavedWithPreviousVersionMessage);
            }

            // Lower file versions are only supported in later application version
            if (target.VersionNumber < this.VersionNumber)
            {
                return new CanOpenResult(false, ProjectFileVersionResource.SavedWithNewerVersionMessage);
            }

            // Success carries an empty message, not null.
            return new CanOpenResult(true, string.Empty);
        }
    }

    /// <summary>
    /// Represents a type that contains the result whether an object can be opened and a details message as result of <see cref="ProjectFileVersion.CanBeOpenedWith"/> method.
    /// </summary>
    public class CanOpenResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CanOpenResult"/> class.
        /// </summary>
        /// <param name="canOpen">Indicates whether the results source object can be opened with the results target object.</param>
        /// <param name="message">A details message.</param>
        public CanOpenResult(bool canOpen, string message)
        {
            // Neither value is checked, so Message may be null.
            CanOpen = canOpen;
            Message = message;
        }

        /// <summary>
        /// Gets a value indicating whether the results source object can be opened with the results target object.
        /// </summary>
        public bool CanOpen { get; private set; }

        /// <summary>
        /// Gets a details message.
        /// </summary>
        public string Message { get; private set; }
    }
}
