using System.Windows;

namespace Valrozo.LabelGen
{
	/// <summary>
	/// Represents a a part of the foreground that is to be used for a symbol.
	/// </summary>
	public class SymbolLayoutPart : ForegroundLayoutPart
	{
		public SymbolLayoutPart(Rect boundary) : base()
		{
			this.Boundary = boundary;
		}

		/// <summary>
		/// Taken from the panel's own flag.
		/// </summary>
		public bool RenderForDiamondShape { get; set; }
	}
}
