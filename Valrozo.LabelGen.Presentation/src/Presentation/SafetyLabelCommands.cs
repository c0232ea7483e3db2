/*
 * Creates six routed UI commands once, in the static constructor, each with a description text, a
 * name and this class as owner. They are exposed as static properties with private setters.
 */
using System.Windows.Input;

namespace Valrozo.LabelGen.Presentation
{
	/// <summary>
	/// Class that defines all the commands that this module uses and provides support for.
	/// </summary>
	public static class SafetyLabelCommands
	{
		/// <summary>
		/// Runs before the first read of any property, so none of the commands is null when bound,
		/// and only this class can replace them.
		/// </summary>
		static SafetyLabelCommands()
		{
			EditWordMessage = new RoutedUICommand("Command to edit a word message in a safety label", "EditWordMessage", typeof(SafetyLabelCommands));
			EditSymbol = new RoutedUICommand("Command to edit a symbol in a safety label", "EditSymbol", typeof(SafetyLabelCommands));
			EditHazardSeverityPanel = new RoutedUICommand("Command to edit a hazard severity panel in a safety label", "EditHazardSeverityPanel", typeof(SafetyLabelCommands));
			EditLabelProperties = new RoutedUICommand("Command to edit properties of a safety label", "EditLabelProperties", typeof(SafetyLabelCommands));
			ApplyChanges = new RoutedUICommand("Command to apply changes to a safety label", "ApplyChanges", typeof(SafetyLabelCommands));
			ShowPreview = new RoutedUICommand("Command to show preview of safety label", "ShowPreview", typeof(SafetyLabelCommands));
		}

		public static RoutedUICommand ApplyChanges { get; private set; }

		public static RoutedUICommand EditHazardSeverityPanel { get; private set; }

		public static RoutedUICommand EditSymbol { get; private set; }
		
		public static RoutedUICommand EditWordMessage { get; private set; }

		public static RoutedUICommand EditLabelProperties { get; private set; }

		public static RoutedUICommand ShowPreview { get; private set; }
	}
}
