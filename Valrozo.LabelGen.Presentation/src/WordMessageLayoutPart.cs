using System.Windows;
using Valrozo.LabelGen.Model;

namespace Valrozo.LabelGen
{
	/// <summary>
	/// Represents a part of the foreground that is to be used for a <see cref="WordMessagePanel"/>.
	/// </summary>
	public class WordMessageLayoutPart : TextLayoutPart
	{
		public WordMessageLayoutPart(Rect boundary) : base()
		{
			this.Boundary = boundary;
		}

		/// <summary>
		/// Taken from the panel; marks the text to be drawn as a supplementary sign.
		/// </summary>
		public bool RenderAsSupplementarySign { get; set; }
	}
}
