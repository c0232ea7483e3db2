/*
 * Code-behind whose constructor rejects a null view model, builds the XAML content, and then sets
 * the view model as DataContext so that the bindings resolve against it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Valrozo.LabelGen.Model;

namespace Valrozo.LabelGen.Presentation
{
    public partial class PrintTemplateOutputView
    {
        public PrintTemplateOutputView(PrintTemplateOutputViewModel viewmodel)
        {
            if (viewmodel == null)
            {
                throw new ArgumentNullException("viewmodel", "viewmodel is null.");
            }

            InitializeComponent();
            this.DataContext = viewmodel;
        }
    }
}
