/*
 * Checks parsed command-line arguments and, when they ask to open a file that exists, passes that
 * file path to a callback supplied by the caller. Any failure (missing keys, empty values, a file
 * not on disk, an unknown action) is reported through the CommandLineError event rather than
 * thrown. Processing stops at the first failure. The parser is required at construction. The open
 * callback may be null, in which case a valid open request does nothing.
 */
using System;
using System.IO;

namespace Valrozo.Infrastructure
{
    /// <summary>
    /// The CommandLineArgumentsProcessor class is responsible for 
    /// processing command line arguments.
    /// </summary>
    public class CommandLineArgumentsProcessor
    {
        #region Private readonly fields

        private const string STR_ActionArgument = "action";
        private const string STR_FileArgument = "file";
        private const string STR_OpenAction = "open";

        #endregion Private readonly fields

        #region Private fields

        private ICommandLineArgumentsParser argumentsParser;
        private Action<string> openExistingProject;

        #endregion Private fields


        #region Public events

        /// <summary>
        /// Occurs when a command line error is raised.
        /// </summary>
        public event EventHandler<CommandLineErrorEventArgs> CommandLineError;
      
        #endregion Public events


        #region Constructors

        /// <summary>
        /// Initializes a new instance of CommandLineArgumentsProcessor class.
        /// </summary>
        /// <param name="parser">An ICommandLineArgumentsParser of 
        /// command-line parameter.</param>
        /// <param name="openExistingProject">The action to body of
        /// 'open' command.</param>
        /// <exception cref="ArgumentNullException">
        /// The parser is <see langword="null"/>.
        /// </exception>
        public CommandLineArgumentsProcessor(ICommandLineArgumentsParser parser,
            Action<string> openExistingProject)
        {
            if (parser == null)
            {
                throw new ArgumentNullException("parser", "parser is null.");
            }

            this.argumentsParser = parser;
            this.openExistingProject = openExistingProject;
        }

        #endregion Constructors


        #region Public methods

        /// <summary>
        /// Executes the Command Line Commands.
        /// </summary>
        public void ExecuteCommandLineCommands()
        {
            // Starting with no arguments at all is normal, so this returns without raising any
            // error.
            if (argumentsParser.Count < 1)
            {
                return;
            }

            // Both keys must be present. For example, passing only the file key still fails here,
            // and the message names both keys.
            if (!argumentsParser.Contains(STR_ActionArgument) ||
                !argumentsParser.Contains(STR_FileArgument))
            {
                RaiseError(
                    String.Format(CommandLineResource.MissingArgumentMessage,
                    STR_ActionArgument,
                    STR_FileArgument));
                return;
            }

            string action = argumentsParser.GetValue(STR_ActionArgument);
            string file = argumentsParser.GetValue(STR_FileArgument);

            // A key can be present with an empty value, so presence and content are checked
            // separately.
            if (String.IsNullOrEmpty(action) || String.IsNullOrEmpty(file))
            {
                RaiseError(String.Format(
                    CommandLineResource.MissingValueMessage,
                    STR_ActionArgument,
                    STR_FileArgument));
                return;
            }

            // File.Exists also returns false for directories and for paths the caller cannot
            // access, and all of these are reported as a missing file.
            if (!File.Exists(file))
            {
                RaiseError(
                    String.Format(CommandLineResource.MissingFileMessage,
                    file));
                return;
            }

            // The string switch is case-sensitive, so "Open" instead of "open" falls to the
            // default branch and raises an invalid-value error.
            switch (action)
            {
                case STR_OpenAction:
                    if (this.openExistingProject != null)
                    {
                        this.openExistingProject.Invoke(file);
                    }
                    break;
                default:
                    RaiseError(
                        String.Format(CommandLineResource.InvalidValueMessage,
                        action,
                        STR_ActionArgument,
                        STR_OpenAction));
                    break;
            }
        }
        #endregion Public methods


        #region Protected methods

        /// <summary>
        /// The delegate is copied to a local so that a handler removed between the null check and
        /// the call cannot cause a NullReferenceException. Derived classes can override this to
        /// intercept errors.
        /// </summary>
        protected virtual void OnErrorEvent(CommandLineErrorEventArgs e)
        {
            var handler = this.CommandLineError;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion Protected methods


        #region Private methods

        private void RaiseError(string errorText)
        {
            OnErrorEvent(new CommandLineErrorEventArgs(errorText));
        }

        #endregion Private methods
    }
}
