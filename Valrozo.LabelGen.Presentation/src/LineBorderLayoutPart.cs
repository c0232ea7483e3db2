using System.Windows;

namespace Valrozo.LabelGen
{
	/// <summary>
	/// Represents a part of the border of the layout of a safety label.
	/// A border is rendered after the all the foreground parts have been rendered.
	/// </summary>
	public class LineBorderLayoutPart : BorderLayoutPart
	{
		public LineBorderLayoutPart(Rect boundary)
			: base()
		{
			this.Boundary = boundary;
		}
	}
}
