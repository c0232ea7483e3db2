using System;
using System.IO;
using System.Reflection;
using System.Resources;

namespace Valrozo.LabelGen.Model
{
    /// <summary>
    /// Load the embedded resource
    /// </summary>
    public static class ResourceHelper
    {

        #region Public Methods (2) 

        // Public Methods (2) 

        /// <summary>
        /// Gets an embedded file contained in the given assembly. To get a file embedded in the calling assembly use GetEmbeddedFileFromCallingAssembly(string).
        /// </summary>
        /// <param name="assemblyName">The name of the assembly containing the embedded resource.</param>
        /// <param name="fileName">The filename.</param>
        /// <returns>A <see cref="System.IO.Stream"/> which includes the requested file.</returns>
        /// <exception cref="ArgumentException">
        ///     Thrown when assemblyName or fileName is null or empty.
        /// </exception>
        /// <exception cref="ResourceLoaderException">
        ///     Thrown when the resource was not found.
        /// </exception>
        public static Stream GetEmbeddedFile(string assemblyName, string fileName)
        {
            if (string.IsNullOrEmpty(assemblyName))
            {
                throw new ArgumentException("assemblyName is null or empty.", "assemblyName");
            }

            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentException("fileName is null or empty.", "fileName");
            }
            
            try
            {
                // Loads by assembly name; the resource name is that same name plus "." plus
                // fileName, so the file must lie under the default namespace.
                Assembly assembly = Assembly.Load(assemblyName);

                // Get the embedded resource.
                Stream resourceStream = assembly.GetManifestResourceStream(string.Format("{0}.{1}", assemblyName, fileName));

                if (resourceStream == null)
                {
                    // This throw lies inside the try, so it is caught below and rewrapped; callers
                    // see the general message with this one as InnerException.
                    throw new ResourceLoaderException(
                        string.Format("Could not locate embedded resource '{0}' in assembly '{1}'.", fileName,
                                      assemblyName));
                }

                return resourceStream;
            }
            catch (Exception ex)
            {
                // Every failure, including load errors, ends up as a ResourceLoaderException.
                throw new ResourceLoaderException("Error while loading resource.", ex);
            }
        }

        /// <summary>
        /// Attempts to load the file from the resources of the calling assembly.
        /// </summary>
        /// <param name="fileName">The filename.</param>
        /// <returns>A <see cref="System.IO.Stream"/> which includes the requested file.</returns>
        public static Stream GetEmbeddedFileFromCallingAssembly(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentException("fileName is null or empty.", "fileName");
            }

            try
            {
                // Must run inside this method; moving the call into a helper would make the
                // helper's caller the calling assembly.
                Assembly assembly = Assembly.GetCallingAssembly();

                // Get the embedded resource.
                Stream resourceStream = assembly.GetManifestResourceStream(string.Format("{0}.{1}", assembly.GetName().Name, fileName));

                if (resourceStream == null)
                {
                    throw new ResourceLoaderException(
                        string.Format("Could not locate embedded resource '{0}' in assembly '{1}'.", fileName, assembly.GetName()));
                }

                return resourceStream;
            }
            catch (Exception ex)
            {
                // As above, a missing resource also surfaces here wrapped in the general message.
                throw new ResourceLoaderException("Error while loading resource.", ex);
            }
        }
        #endregion Public Methods 
    }
}
