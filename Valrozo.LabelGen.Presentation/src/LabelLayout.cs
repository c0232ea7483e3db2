using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

namespace Valrozo.LabelGen
{
	/// <summary>
	/// Represents the layout of a safety label.
	/// </summary>
	public class LabelLayout
	{
		public LabelLayout(
			string dataId,
			Size labelSize,
			IList<BackgroundLayoutPart> backgroundParts,
			IList<BorderLayoutPart> borderParts,
			IList<ForegroundLayoutPart> foregroundParts)
		{
			if (string.IsNullOrEmpty(dataId))
			{
				throw new ArgumentException("dataId is null or empty.", "dataId");
			}

			// Size.Empty is rejected; a zero width or height still passes.
			if (labelSize.IsEmpty)
			{
				throw new ArgumentException("labelSize is empty.", "labelSize");
			}

			if (backgroundParts == null)
			{
				throw new ArgumentNullException("backgroundParts", "backgroundParts is null.");
			}

			if (borderParts == null)
			{
				throw new ArgumentNullException("borderParts", "borderParts is null.");
			}

			if (foregroundParts == null)
			{
				throw new ArgumentNullException("foregroundParts", "foregroundParts is null.");
			}

			this.DataId = dataId;
			this.LabelSize = labelSize;
			// The wrappers share the passed lists; the caller must not change them afterwards.
			this.BorderParts =  new ReadOnlyCollection<BorderLayoutPart>(borderParts);
			this.BackgroundParts = new ReadOnlyCollection<BackgroundLayoutPart>(backgroundParts);
			this.ForegroundParts = new ReadOnlyCollection<ForegroundLayoutPart>(foregroundParts);
		}

		/// <summary>
		/// Gets the colleciton of background parts.
		/// </summary>
		public ReadOnlyCollection<BackgroundLayoutPart> BackgroundParts { get; private set; }

		/// <summary>
		/// Gets the collection of border parts.
		/// </summary>
		public ReadOnlyCollection<BorderLayoutPart> BorderParts { get; private set; }

		/// <summary>
		/// Gets the id of the layout part.
		/// </summary>
		public string DataId { get; private set; }

		/// <summary>
		/// Gets the collection of foreground parts.
		/// </summary>
		public ReadOnlyCollection<ForegroundLayoutPart> ForegroundParts { get; private set; }

		/// <summary>
		/// Gets the size of the label.
		/// </summary>
		public Size LabelSize { get; private set; }
	}
}
