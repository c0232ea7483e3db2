using System.Windows;
using Valrozo.LabelGen.Model;

namespace Valrozo.LabelGen
{
	/// <summary>
	/// Represents a part of the foreground that is to be used for the <see cref="SignalWordPanel"/>.
	/// </summary>
	public class SignalWordLayoutPart : TextLayoutPart
	{
		public SignalWordLayoutPart(Rect boundary) : base()
		{
			this.Boundary = boundary;
		}
	}
}
