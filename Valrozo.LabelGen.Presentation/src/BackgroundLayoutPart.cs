using System.Windows;

namespace Valrozo.LabelGen
{
	/// <summary>
	/// Represents a part of the background of the layout of a safety label.
	/// The background is rendered before rendering the foreground parts.
	/// </summary>
	public class BackgroundLayoutPart : LayoutPart
	{
		public BackgroundLayoutPart(Rect boundary) : base()
		{
			this.Boundary = boundary;
		}
	}
}
