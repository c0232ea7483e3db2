/*
 * Turns a label definition and its panels into layout parts, adding backgrounds, borders and
 * foreground content to the collections of a shared LayoutEngineContext. The base class picks the
 * Visit overload that matches each panel's runtime type, and it visits a panel before its
 * children, so a container's colour id is recorded before its children are handled. Panels whose
 * own colour id is empty fall back to context.LastFoundColorId. That value is never restored after
 * a subtree, so later siblings see whatever id was recorded last. Every rectangle passes through
 * ScaleRect before it is stored.
 */
using System.Windows;
using Valrozo.LabelGen.Model;


namespace Valrozo.LabelGen.Presentation
{
    /// <summary>
    /// Layout engine prodcues a concrete LabelLayout
    /// </summary>
    public class LayoutEngine : LayoutEngineVisitorBase
	{
		#region Methods

		/// <summary>
		/// The label always gets a background, a reorder part and a company identification part,
		/// whatever its ShowBackground flag says. Both foreground parts take the reorder rectangle
		/// and use the label's Id as DataId.
		/// </summary>
		public override void Visit(LabelDefinition item, LayoutEngineContext context)
		{
			// This runs first so that the parts below, and every panel visited after the label,
			// can use the label's colour id. An empty id leaves LastFoundColorId null in a fresh
			// context.
			SetLastFoundColorId(context, GetColorInfoId(item));

			AddBorder(item, context);

			context.BackgroundParts.Add(new BackgroundLayoutPart(ScaleRect(item.GetRect()))
			{
				ColorInfoId = context.LastFoundColorId
			});

			context.ForegroundParts.Add(new ReorderLayoutPart(ScaleRect(item.GetReorderRect()))
			{
				DataId = item.Id,
				ColorInfoId = context.LastFoundColorId
			});
        
        context.ForegroundParts.Add(new CompanyIdentificationLayoutPart(ScaleRect(item.GetReorderRect()))
			{
				DataId = item.Id,
				ColorInfoId = context.LastFoundColorId
			});

			}


		public override void Visit(ContainerPanel item, LayoutEngineContext context)
		{
			SetLastFoundColorId(context, GetColorInfoId(item));

			AddBorder(item, context);
			AddPartBackground(item, context);

			// A divider is drawn after each child except the last, so three children give two
			// lines. With zero or one child the loop does not run.
			if (item.ShowInnerBorders)
			{
				for (int i = 0; i < item.ChildPanels.Count - 1; i++)
				{
					Rect childPanelRect = ScaleRect(item.ChildPanels[i].GetRect());

					switch (item.Orientation)
					{
						// The line runs along the child's bottom edge, as a rectangle of zero
						// height spanning both corner points.
						case ContainerOrientation.Horizontal:
							context.BorderParts.Add(new LineBorderLayoutPart(new Rect(
								childPanelRect.BottomLeft,
								childPanelRect.BottomRight))
							{
								ColorInfoId = context.LastFoundColorId
							});
							break;
						// The line runs along the child's right edge, as a rectangle of zero
						// width.
						case ContainerOrientation.Vertical:
							context.BorderParts.Add(new LineBorderLayoutPart(new Rect(
								childPanelRect.TopRight,
								childPanelRect.BottomRight))
							{
                ColorInfoId = context.LastFoundColorId
                            });
							break;
						default:
							throw new System.Exception("Unknown container orientation");
					}
				}
			}
		}

		public override void Visit(SymbolPanel item, LayoutEngineContext context)
		{
			AddBorder(item, context);
			AddPartBackground(item, context);

			context.ForegroundParts.Add(new SymbolLayoutPart(ScaleRect(item.GetContentRect()))
			{
				DataId = item.PanelId,
				RenderForDiamondShape = item.RenderForDiamondShape
			});
		}

		/// <summary>
		/// The colour id comes straight from the panel, without the LastFoundColorId fallback that
		/// AddBorder and AddPartBackground use.
		/// </summary>
		public override void Visit(WordMessagePanel item, LayoutEngineContext context)
		{
			AddBorder(item, context);
			AddPartBackground(item, context);

			context.ForegroundParts.Add(new WordMessageLayoutPart(ScaleRect(item.GetContentRect()))
			{
				DataId = item.PanelId,
				ColorInfoId = GetColorInfoId(item),
				RenderAsSupplementarySign = item.RenderAsSupplementarySign,
				HorizontalContentAlignment = item.HorizontalContentAlignment,
				VerticalContentAlignment = item.VerticalContentAlignment
			});
		}

		public override void Visit(ClpMessagePanel item, LayoutEngineContext context)
		{
			AddBorder(item, context);
			AddPartBackground(item, context);

			context.ForegroundParts.Add(new ClpMessageLayoutPart(ScaleRect(item.GetContentRect()))
			{
				DataId = item.PanelId,
				ColorInfoId = GetColorInfoId(item)
			});
		}

		/// <summary>
		/// A signal word panel always gets a background, not only when ShowBackground is set, and
		/// its colour id has no fallback.
		/// </summary>
		public override void Visit(SignalWordPanel item, LayoutEngineContext context)
		{
			AddBorder(item, context);

			context.BackgroundParts.Add(new BackgroundLayoutPart(ScaleRect(item.GetRect()))
			{
				ColorInfoId = GetColorInfoId(item)
			});

			context.ForegroundParts.Add(new SignalWordLayoutPart(ScaleRect(item.GetContentRect()))
			{
				DataId = item.PanelId
			});
		}

		public override void Visit(ClpNominalQuantityPanel item, LayoutEngineContext context)
		{
			AddBorder(item, context);
			AddPartBackground(item, context);

			context.ForegroundParts.Add(new ClpNominalQuantityLayoutPart(ScaleRect(item.GetContentRect()))
			{
				DataId = item.PanelId,
				ColorInfoId = GetColorInfoId(item),
				HorizontalContentAlignment = item.HorizontalContentAlignment,
				VerticalContentAlignment = item.VerticalContentAlignment
			});
		}

		public override void Visit(ClpSupplierInfoPanel item, LayoutEngineContext context)
		{
			AddBorder(item, context);
			AddPartBackground(item, context);


			context.ForegroundParts.Add(new ClpSupplierInfoLayoutPart(ScaleRect(item.GetContentRect()))
			{
				DataId = item.PanelId, 
				ColorInfoId = GetColorInfoId(item),
				HorizontalContentAlignment = item.HorizontalContentAlignment,
				VerticalContentAlignment = item.VerticalContentAlignment
			});
		}

		public override void Visit(ClpProductIdentifiersPanel item, LayoutEngineContext context)
		{
			AddBorder(item, context);
			AddPartBackground(item, context);

			context.ForegroundParts.Add(new ClpProductIdentifiersLayoutPart(ScaleRect(item.GetContentRect()))
			{
				DataId = item.PanelId,
				ColorInfoId = GetColorInfoId(item)
			}
			);
		}

		#region Private helpers

		/// <summary>
		/// Adds a rectangle border at the panel's border rectangle only when ShowBorder is set. An
		/// empty colour id falls back to the last recorded one.
		/// </summary>
		private static void AddBorder(BasePanel item, LayoutEngineContext context)
		{
			if (item.ShowBorder)
			{
				string colorId = GetColorInfoId(item);
				if (string.IsNullOrEmpty(colorId))
				{
					colorId = context.LastFoundColorId;
				}

				context.BorderParts.Add(new RectangleBorderLayoutPart(ScaleRect(item.GetBorderRect()))
				{
					ColorInfoId = colorId
				});
			}
		}

		private static void AddPartBackground(BasePanel item, LayoutEngineContext context)
		{
			if (item.ShowBackground)
			{
				string colorId = GetColorInfoId(item);
				if (string.IsNullOrEmpty(colorId))
				{
					colorId = context.LastFoundColorId;
				}

				context.BackgroundParts.Add(new BackgroundLayoutPart(
					ScaleRect(item.GetRect()))
				{
					ColorInfoId = colorId
				});
			}
		}

		private static bool CheckHasColorInfoReference(BasePanel panel)
		{
			return !string.IsNullOrEmpty(panel.ColorInfoReferenceId);
		}

		/// <summary>
		/// Prefers the panel's colour reference over its own id: an empty reference with PanelId
		/// "P1" gives "P1".
		/// </summary>
		private static string GetColorInfoId(BasePanel panel)
		{
			return CheckHasColorInfoReference(panel) ? panel.ColorInfoReferenceId : panel.PanelId;
		}

		private static Rect ScaleRect(Rect original)
		{
			return original.ScaleLocationAndSize(100);
		}

		/// <summary>
		/// Empty ids are ignored, so the previously recorded id stays in place.
		/// </summary>
		private static void SetLastFoundColorId(LayoutEngineContext context, string id)
		{
			if (!string.IsNullOrEmpty(id))
			{
				context.LastFoundColorId = id;
			}
		}
		#endregion Private helpers

		#endregion Methods
	}
}
