/*
 * Carries the error text for the CommandLineError event raised by CommandLineArgumentsProcessor.
 * The message is set once in the constructor and read through a property with a private setter.
 */
using System;

namespace Valrozo.Infrastructure
{
    /// <summary>
    /// Provides data for the CommandLineArgumentsProcessor.CommandLineError
    /// event.
    /// </summary>
    [Serializable]
    public class CommandLineErrorEventArgs : EventArgs
    {
        #region Constructors

        public CommandLineErrorEventArgs(string errorMessage)
        {
            this.ErrorMessage = errorMessage;
        }
        

        #endregion Constructors


        #region Public properties

        public string ErrorMessage { get; private set; }

        #endregion Public properties
    }
}
