using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using DevExpress.XtraPrinting;

namespace DevExpress.Xpf.Printing.Native {
	/// <summary>
	/// Turns the bound window and the optional export format given as parameter into an
	/// <see cref="ExportSendCommandContext"/>.
	/// </summary>
	class ExportSendCommandContextConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			return new ExportSendCommandContext(value as Window, parameter as ExportFormat?);
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
}
