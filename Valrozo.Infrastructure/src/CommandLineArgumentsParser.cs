namespace Valrozo.Infrastructure
{
    using System.Collections.Specialized;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Represents a <see cref="ICommandLineArgumentsParser">command line arguments parser</see> implementation that parses the full set of values that were passed to the executeable.
    /// </summary>
    /// <remarks>Recognized formats are: "-param1 value1", "/param1:value1" or "/param1" with the last two denoting a Boolean argument.</remarks>
    public class CommandLineArgumentsParser : ICommandLineArgumentsParser
    {
        /// <summary>
        /// A Regex pattern that removes every leading and ending quotation sign.
        /// </summary>
        private const string STR_RemoverPattern = "^['\"]?(.*?)['\"]?$";

        /// <summary>
        /// A Regex pattern that splits a string on dashes, slashes, equal and colon signs.
        /// </summary>
        private const string STR_SplitterPattern = @"^-{1,2}|^/|=|:";

        /// <summary>
        /// The value set automatically for Boolean arguments.
        /// </summary>
        private const string STR_TrueValue = "true";

        /// <summary>
        /// Initializes a new instance of the <see cref="CommandLineArgumentsParser"/> class.
        /// </summary>
        /// <param name="lines">The array of command lines that are passed to the application. This could be obtained from the <see cref="System.Environment.GetCommandLineArgs"/> method.</param>
        public CommandLineArgumentsParser(string[] lines)
        {
            // Created before the early return, so Count and lookups work on a null or empty
            // argument array. StringDictionary stores keys in lower case, so lookups ignore case.
            Parameters = new StringDictionary();
            if (lines == null || lines.Length == 0)
            {
                return;
            }
            // Dashes and slashes only count at the start of an argument, while = and : split
            // anywhere.
            var parameterOrValuePattern = new Regex(STR_SplitterPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);
            var quotesRemoverPattern = new Regex(STR_RemoverPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

            // Split each argument in three possible substrings
            // When structure comes out to be [""][param][value] than this is an old type parameter
            // When structure comes out to be [param][value][null] this is an old type parameter
            // When structure comes out to be [""][param:value] this is a new type parameter
            // When structure comes out to be [""][param/value] this is a new type parameter
            // When structure comes out to be [""][param] this is a boolean new type parameter
            // When structure comes out to be [param][null] this is a boolean old type parameter
            string parameterName = null;
            foreach (string line in lines)
            {
                // The split is capped at three pieces, so the value keeps any later colons.
                // "/path:C:\x" gives "", "path" and "C:\x". "-v" gives "", "v". A bare "3" gives
                // one piece.
                string[] pv = parameterOrValuePattern.Split(line, 3);
                // A pending name takes the next argument whole as its value unless that argument
                // starts with a dash or slash, so "-file C:\x" keeps the colon in the value.
                if (parameterName != null && !line.StartsWith("-", System.StringComparison.Ordinal) && !line.StartsWith("/", System.StringComparison.Ordinal))
                {
                    pv = new[] { line };
                }

                switch (pv.Length)
                {
                    case 1:
                        if (parameterName == null)
                        {
                            // A bare value with no pending parameter name is ignored.
                            continue;
                        }
                        // The first occurrence of a name wins, and later duplicates are dropped.
                        if (!Parameters.ContainsKey(parameterName))
                        {
                            // Strips one optional leading and one optional trailing quote, so 'a
                            // b' becomes a b.
                            pv[0] = quotesRemoverPattern.Replace(pv[0], "$1");
                            Parameters.Add(parameterName, pv[0]);
                        }

                        parameterName = null;
                        break;
                    case 2:
                        // A pending name that gets no value before the next name is stored as a
                        // Boolean "true".
                        if (parameterName != null)
                        {
                            if (!Parameters.ContainsKey(parameterName))
                            {
                                Parameters.Add(parameterName, STR_TrueValue);
                            }
                        }
                        // The name waits for a following bare value. "-v 3" gives v=3, while "-v
                        // -w" gives v=true.
                        parameterName = pv[1];
                        break;
                    case 3:
                        if (parameterName != null)
                        {
                            if (!Parameters.ContainsKey(parameterName))
                            {
                                Parameters.Add(parameterName, STR_TrueValue);
                            }
                        }

                        parameterName = pv[1];
                        if (!Parameters.ContainsKey(parameterName))
                        {
                            // Only the value is unquoted; the name is stored as split.
                            pv[2] = quotesRemoverPattern.Replace(pv[2], "$1");
                            Parameters.Add(parameterName, pv[2]);
                        }

                        parameterName = null;
                        break;
                    default:
                        continue;
                }
            }

            // In case last entry was boolean type
            if (parameterName != null)
            {
                // A name at the very end of the array never receives a value, so it becomes
                // "true".
                if (!Parameters.ContainsKey(parameterName))
                {
                    Parameters.Add(parameterName, STR_TrueValue);
                }
            }
        }

        /// <summary>
        /// Gets the number of command line arguments.
        /// </summary>
        public int Count
        {
            get
            {
                return Parameters.Count;
            }
        }

        /// <summary>
        /// Gets a collection of command line parameters.
        /// </summary>
        private StringDictionary Parameters { get; set; }

        /// <summary>
        /// Gets a command line argument value that is assigned to the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter that was specified in the command line.</param>
        public string this[string parameter]
        {
            get
            {
                // Null or empty names give null here instead of the exception that Contains and
                // GetValue throw.
                if (string.IsNullOrEmpty(parameter) || !Contains(parameter))
                {
                    return null;
                }

                return Parameters[parameter];
            }
        }

        /// <summary>
        /// Indicates whether the command line arguments contain the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter that was specified in the command line.</param>
        /// <exception cref="System.ArgumentException"><paramref name="parameter"/> is null or empty.</exception>
        /// <returns>True if the specified parameter exists; otherwise, false.</returns>
        public bool Contains(string parameter)
        {
            if (string.IsNullOrEmpty(parameter))
            {
                throw new System.ArgumentException("parameter is null or empty.", "parameter");
            }
            return Parameters.ContainsKey(parameter);
        }

        /// <summary>
        /// Gets the value of the command line arguments for the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter that was specified in the command line.</param>
        /// <exception cref="System.ArgumentException"><paramref name="parameter"/> is null or empty.</exception>
        /// <returns>The value assigned to the parameter, or null if the parameter is unknown.</returns>
        public string GetValue(string parameter)
        {
            if (string.IsNullOrEmpty(parameter))
            {
                throw new System.ArgumentException("parameter is null or empty.", "parameter");
            }
            return this[parameter];
        }
    }
}
