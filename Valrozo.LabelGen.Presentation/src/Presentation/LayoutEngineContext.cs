/*
 * Holds the parts the layout engine collects for one label in three collections that start empty.
 * It also holds the colour id recorded by label and container visits for panels without their own,
 * which starts null.
 */
using System.Collections.ObjectModel;

namespace Valrozo.LabelGen.Presentation
{
	/// <summary>
	/// Represents the context for the layout engine.
	/// </summary>
	public class LayoutEngineContext
	{
		public LayoutEngineContext()
		{
			this.BackgroundParts = new Collection<BackgroundLayoutPart>();
			this.BorderParts = new Collection<BorderLayoutPart>();
			this.ForegroundParts = new Collection<ForegroundLayoutPart>();
		}

		public Collection<BackgroundLayoutPart> BackgroundParts { get; private set; }

		public Collection<BorderLayoutPart> BorderParts { get; private set; }

		public Collection<ForegroundLayoutPart> ForegroundParts { get; private set; }

		public string LastFoundColorId { get; set; }
	}
}
