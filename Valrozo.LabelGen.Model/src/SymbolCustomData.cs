using System;
using System.Windows.Media;

namespace Valrozo.LabelGen.Model
{
    /// <summary>
    /// Contains a graphic or logo uploaded by the client
    /// </summary>
    public class SymbolCustomData : SymbolData
    {
        #region Fields (1) 

        private string fileName; 

        #endregion Fields 

        #region Constructors (2) 

        /// <summary>
        /// Initializes a new instance of the SymbolCustomData class.
        /// </summary>
        /// <param name="layoutItem">The layout this object applies to.</param>
        public SymbolCustomData(BasePanel layoutItem)
        {
            // Both constructors require a panel because the id is read from it; a null panel would
            // fail on PanelId otherwise.
            if (layoutItem == null)
            {
                throw new ArgumentNullException("layoutItem", "layoutItem is null.");
            }
            // The symbol takes its id from the panel, so it shares the panel's key rather than
            // carrying an id of its own.
            this.id = layoutItem.PanelId;
            this.LayoutItem = layoutItem;
        }

        /// <summary>
        /// Initializes a new instance of the SymbolCustomData class.
        /// </summary>
        /// <param name="layoutItem">The layout this object applies to.</param>
        /// <param name="fileName">The name of the XPS file containing vector graphic data.</param>
        /// <param name="image">The image of the symbol.</param>
        public SymbolCustomData(BasePanel layoutItem, string fileName, ImageSource image)
        {
            if (layoutItem == null)
            {
                throw new ArgumentNullException("layoutItem", "layoutItem is null.");
            }

            this.id = layoutItem.PanelId;
            this.LayoutItem = layoutItem;
            // FileName and Image are stored as given; null is accepted for either.
            this.FileName = fileName;
            this.Image = image;
        }

        #endregion Constructors 

        #region Properties (2) 

        /// <summary>
        /// Gets or sets the name of the XPS file containing vector graphic data.
        /// </summary>
        /// <value>The name of the XPS file containing vector graphic data.</value>
        public string FileName
        {
            get
            {
                return this.fileName;
            }
            set
            {
                // Setting the same file name again raises no change notification.
                if (value == this.fileName)
                {
                    return;
                }
                this.fileName = value;
                FirePropertyChanged("FileName");
            }
        }

        /// <summary>
        /// Custom graphics are always hit-tested as a rectangle, whatever the image's shape.
        /// </summary>
        public override ShapeType HitTargetShape
        {
            get 
            { 
               return ShapeType.Rectangle;
            }
        }

        #endregion Properties 

        #region Methods (1) 

        // Protected Methods (1) 

        protected override ImageSource GetImage()
        {
            // Calling this always throws, so the image must come from the Image set in the
            // constructor.
            throw new NotImplementedException();
        }

        #endregion Methods 
    } 

}
