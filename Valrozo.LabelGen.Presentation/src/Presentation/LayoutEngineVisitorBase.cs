using System;
using System.Reflection;
using Valrozo.LabelGen.Model;

namespace Valrozo.LabelGen.Presentation
{
	/// <summary>
	/// Base class for a layout engine that uses reflection to lay out the items in a safety label.
	/// </summary>
	public abstract class LayoutEngineVisitorBase : ILayoutEngine
	{
			#region Fields

		private const string StrVisitMethodName = "Visit";

		#endregion Fields
		#region Methods

		/// <summary>
		/// Visists the specified label item and populates the specified context.
		/// </summary>
		/// <param name="item">The label item to visit and use when populating context.</param>
		/// <param name="context">The context to populate.</param>
		public abstract void Visit(LabelDefinition item, LayoutEngineContext context);

		/// <summary>
		/// Visists the specified panel item and populates the specified context.
		/// </summary>
		/// <param name="item">The panel item to visit and use when populating context.</param>
		/// <param name="context">The context to populate.</param>
		public abstract void Visit(ContainerPanel item, LayoutEngineContext context);

		/// <summary>
		/// Visits the specified panel item and populates the specified context.
		/// </summary>
		/// <param name="item">The panel item to visit and use when populating context.</param>
		/// <param name="context">The context to populate.</param>
		public abstract void Visit(SymbolPanel item, LayoutEngineContext context);

		/// <summary>
		/// Visits the specified panel item and populates the specified context.
		/// </summary>
		/// <param name="item">The panel item to visit and use when populating context.</param>
		/// <param name="context">The context to populate.</param>
		public abstract void Visit(WordMessagePanel item, LayoutEngineContext context);

		public abstract void Visit(ClpMessagePanel item, LayoutEngineContext context);

		public abstract void Visit(ClpNominalQuantityPanel item, LayoutEngineContext context);

		public abstract void Visit(ClpSupplierInfoPanel item, LayoutEngineContext context);

		public abstract void Visit(ClpProductIdentifiersPanel item, LayoutEngineContext context);

		/// <summary>
		/// Visits the specified panel item and populates the specified context.
		/// </summary>
		/// <param name="item">The panel item to visit and use when populating context.</param>
		/// <param name="context">The context to populate.</param>
		public abstract void Visit(SignalWordPanel item, LayoutEngineContext context);

		/// <summary>
		/// Lays out the items on the specified label.
		/// </summary>
		/// <param name="label">The label to be layed out.</param>
		/// <returns>Returns <see cref="LabelLayout"/> indicating the calculated layout.</returns>
		public virtual LabelLayout Layout(LabelDefinition label)
		{
			if (label == null)
			{
				throw new System.ArgumentNullException("label", "label is null.");
			}

			var context = new LayoutEngineContext();

			// An empty label size skips every visit and gives a layout with no parts.
			if (!label.Size.IsEmpty)
			{
				this.LayoutItem(label, context);
			}

			// Label.Width and Height are used unscaled, unlike part rectangles.
			return new LabelLayout(label.Id, new System.Windows.Size(label.Width, label.Height), context.BackgroundParts, context.BorderParts, context.ForegroundParts);
		}

		// Lays out the specified panel.
		protected virtual void LayoutItem(BasePanel panel, LayoutEngineContext context)
		{
			// Parent is visited before its children, so a parent's colour is set as
			// LastFoundColorId before the children fall back to it, and parent backgrounds come
			// before child backgrounds in the list.
			this.ReflectiveVisit(panel, context);

			var containerPanel = panel as CompositeContentPanel;
			if (containerPanel != null)
			{
				foreach (BasePanel childPanel in containerPanel.ChildPanels)
				{
					this.LayoutItem(childPanel, context);
				}
			}
		}

		private void ReflectiveVisit(BasePanel panel, LayoutEngineContext context)
		{
			Type[] argumentTypes = new Type[] { panel.GetType(), context.GetType() };
			// Exact parameter types are matched, so a subclass of a panel type with no Visit of
			// its own throws below instead of using its base type's overload.
			MethodInfo visitMethod = this.GetType().GetMethod(StrVisitMethodName, argumentTypes);
			if (visitMethod != null)
			{
				visitMethod.Invoke(this, new object[] { panel, context });
			}
			else
			{
				throw new InvalidOperationException("Missing method");
			}
		}

		#endregion Methods
	}
}
