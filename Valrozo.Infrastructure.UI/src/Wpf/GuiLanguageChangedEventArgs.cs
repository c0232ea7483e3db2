/*
 * Payload that carries the previous and the new two-letter ISO language names when the GUI
 * language changes.
 */
namespace Valrozo.Infrastructure.UI.Wpf {
	using System;

	public class GuiLanguageChangedEventArgs {
		/// <summary>
		/// Both values must be non-empty. oldValue is checked first, so if both are empty the
		/// exception names oldValue.
		/// </summary>
		public GuiLanguageChangedEventArgs(string oldValue, string newValue) {
			if (string.IsNullOrEmpty(oldValue)) {
                throw new ArgumentException("oldValue is null or empty.", "oldValue");
			}
            if (string.IsNullOrEmpty(newValue)) {
                throw new ArgumentException("newValue is null or empty.", "newValue");
            }
		    this.OldTwoLetterISOLanguageName = oldValue;
		    this.NewTwoLetterISOLanguageName = newValue;
		}

		public string NewTwoLetterISOLanguageName { get; private set; }
		public string OldTwoLetterISOLanguageName { get; private set; }
	}
}
