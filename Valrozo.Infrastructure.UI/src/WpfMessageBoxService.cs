namespace Valrozo.Infrastructure.UI
{
    using System;
    using System.Reflection;
    using System.Windows;

    /// <summary>
    /// WPF implementation of <see cref="IMessageBoxService"/>; the caption is the program's name.
    /// </summary>
    public class WpfMessageBoxService : IMessageBoxService
    {
        private static string Caption
        {
            get
            {
                Assembly entryAssembly = Assembly.GetEntryAssembly();
                return entryAssembly == null ? string.Empty : entryAssembly.GetName().Name;
            }
        }

        public void ShowError(string message)
        {
            MessageBox.Show(message, Caption, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        public void ShowInformation(string message)
        {
            MessageBox.Show(message, Caption, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <summary>
        /// The icons and results carry the same names as their WPF counterparts.
        /// </summary>
        public CustomDialogResults ShowYesNoCancel(string message, CustomDialogIcons icon)
        {
            MessageBoxImage image = (MessageBoxImage)Enum.Parse(typeof(MessageBoxImage), icon.ToString());
            MessageBoxResult result = MessageBox.Show(message, Caption, MessageBoxButton.YesNoCancel, image);
            return (CustomDialogResults)Enum.Parse(typeof(CustomDialogResults), result.ToString());
        }
    }
}
