/*
 * Hosts the CLP label properties view and binds its XAML to the view model passed to the
 * constructor.
 */
using System.Windows.Controls;

namespace Valrozo.LabelGen.Presentation
{
    /// <summary>
    /// Interaction logic for ClpLabelProperties.xaml
    /// </summary>
    public partial class ClpLabelProperties : UserControl
    {
        public ClpLabelProperties(ClpLabelPropertiesViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
