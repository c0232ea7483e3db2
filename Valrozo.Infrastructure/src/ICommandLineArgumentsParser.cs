using System;

namespace Valrozo.Infrastructure
{
    /// <summary>
    /// The ICommandLineArgumentsParser defines parsing command arguments.
    /// </summary>
    public interface ICommandLineArgumentsParser
    {
        /// <summary>
        /// Gets the number of arguments for the executable.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Gets the value of the argument as a string with a given key, or
        /// null if no argument with the provided key is contained in the
        /// collection.
        /// </summary>
        /// <param name="parameter">The key of the value to get.</param>
        /// <returns>The value of the argument with the specified key, or
        /// null if no argument with the provided key is contained in the
        /// collection.</returns>
        String this[string parameter] { get; }

        /// <summary>
        /// Determines whether the collection of arguments contains the 
        /// provided value.
        /// </summary>
        /// <param name="parameter">The key of the value to look for.</param>
        /// <returns>True if the key is found; false otherwise.</returns>
        bool Contains(String parameter);

        /// <summary>
        /// Gets the value of the argument as a string with a given key, or
        /// null if no argument with the provided key is contained in the
        /// collection.
        /// </summary>
        /// <param name="parameter">The key of the value to get.</param>
        /// <returns>The value of the argument with the specified key, or
        /// null if no argument with the provided key is contained in the
        /// collection.</returns>
        string GetValue(string parameter);
    }
}
