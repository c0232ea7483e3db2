/*
 * Child list of a panel that keeps each member's ParentPanel pointing at the owning panel. Inserts
 * and replacements reject null and reject the owner itself, and they silently ignore panels
 * already in the list. Removals and replacements set the outgoing panel's ParentPanel to null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Valrozo.LabelGen.Model
{
    public class PanelCollection : Collection<BasePanel>
    {
        private BasePanel owner;

        /// <summary>
        /// The owner is required here; the private constructors leave it null.
        /// </summary>
        public PanelCollection(BasePanel owner)
        {
            if (owner == null)
            {
                throw new ArgumentNullException("owner", "owner is null.");
            }

            this.owner = owner;
        }

        private PanelCollection()
            : base()
        {

        }

        private PanelCollection(IList<BasePanel> list)
            : base(list)
        {

        }

        protected override void ClearItems()
        {
            // Copies the items first and removes them one at a time so RemoveItem clears each
            // ParentPanel; removing while enumerating Items directly would fail.
            Array.ForEach(Items.ToArray(), item =>
                {
                    this.Remove(item);
                }
            );
        }

        protected override void InsertItem(int index, BasePanel panel)
        {
            if (panel == null)
            {
                throw new ArgumentNullException("panel", "panel is null.");
            }

            if (panel == this.owner)
            {
                throw new InvalidOperationException("cannot add a panel to it's own childs collection");
            }

            // A duplicate insert does nothing, so adding an existing child leaves Count and order
            // unchanged.
            if (this.Items.Contains(panel))
            {
                return;
            }

            base.InsertItem(index, panel);
            panel.ParentPanel = this.owner;
        }

        protected override void RemoveItem(int index)
        {
            BasePanel item = this[index];
            base.RemoveItem(index);
            item.ParentPanel = null;
        }

        protected override void SetItem(int index, BasePanel panel)
        {
            if (panel == null)
            {
                throw new ArgumentNullException("panel", "panel is null.");
            }

            if (panel == this.owner)
            {
                throw new InvalidOperationException("cannot add a panel to it's own childs collection");
            }

            // Assigning a panel to the slot it already holds also does nothing.
            if (this.Items.Contains(panel))
            {
                return;
            }

            BasePanel item = this[index];
            base.SetItem(index, panel);
            item.ParentPanel = null;
            panel.ParentPanel = this.owner;
        }
    }
}
