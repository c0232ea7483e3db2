/*
 * Base for label parts that show a symbol image; the subclass's GetImage builds the image on first
 * read and the result is cached.
 */
using System.ComponentModel;
using System.Windows.Media;

namespace Valrozo.LabelGen.Model
{
    public abstract class SymbolData : LabelPartData, ISymbolPartData, INotifyPropertyChanged
    {
        private ImageSource image;

        public abstract ShapeType HitTargetShape { get; }

        protected abstract ImageSource GetImage();

        public ImageSource Image
        {
            get
            {
                // A null cache triggers a rebuild, so setting Image to null makes the next read
                // call GetImage again; if GetImage returns null, it runs on every read.
                if (image == null)
                {
                    image = GetImage();
                }

                return image;
            }

            protected set
            {
                if (value == image)
                {
                    return;
                }

                image = value;
                FirePropertyChanged("Image");
            }
        }
    }
}
