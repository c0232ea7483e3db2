using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Valrozo.Infrastructure;
using Valrozo.LabelGen.Model;

namespace Valrozo.LabelGen.Presentation.Printing
{
	/// <summary>
	/// The DataContext of a label canvas built for output (print, image file, clipboard): offers
	/// what the label builder binds to, Parts[id], DefaultForegroundColor and CompanyName, as the
	/// label preview does.
	/// </summary>
	public class LabelDataContext
	{
		private readonly UserInfo userInfo;

		public LabelDataContext(SafetyLabelData safetyLabelData, UserInfo userInfo)
		{
			if (safetyLabelData == null)
				throw new ArgumentNullException("safetyLabelData", "safetyLabelData is null.");
			if (userInfo == null)
				throw new ArgumentNullException("userInfo", "userInfo is null.");

			this.userInfo = userInfo;
			DefaultForegroundColor = new SolidColorBrush(SafetyColors.Black);
			Parts = CreateParts(safetyLabelData);
		}

		/// <summary>
		/// Without a registered company name the evaluation text is printed on the label.
		/// </summary>
		public String CompanyName
		{
			get { return !String.IsNullOrEmpty(userInfo.CompanyName) ? userInfo.CompanyName : Source.Viewers.ViewersResource.LabelgenEvaluatieCopanyname; }
		}

		public SolidColorBrush DefaultForegroundColor { get; private set; }

		public Dictionary<String, LabelPartDataFacade> Parts { get; private set; }

		/// <summary>
		/// Keys the parts as the label layout names them: the panel layout by its id, view-enabled
		/// parts by the ids of their view clients in the first view definition, others by key.
		/// </summary>
		private static Dictionary<String, LabelPartDataFacade> CreateParts(SafetyLabelData label)
		{
			var viewDef = label.ViewDefinitions.First().Value;
			var parts = new Dictionary<String, LabelPartDataFacade>();
			parts.Add(label.PanelLayout.Id, new LabelPartDataFacade(label, label, null));
			foreach (var part in label.Parts)
			{
				if (part.Value is IViewEnabled)
				{
					foreach (var viewClient in (part.Value as IViewEnabled).Views[viewDef.Id].ViewClients.Values)
						parts.Add(viewClient.Id, new LabelPartDataFacade(label, part.Value, viewClient));
				}
				else
				{
					parts.Add(part.Key, new LabelPartDataFacade(label, part.Value, null));
				}
			}

			return parts;
		}
	}
}
