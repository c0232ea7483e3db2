/*
 * Supplies XAML a binding whose source is the nearest enclosing Window, passed through a shared
 * converter with this extension's export format as the converter parameter.
 */
using System;
using System.Windows;
using System.Windows.Data;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using Size = System.Windows.Size;
using VerticalAlignment = System.Windows.VerticalAlignment;
using System.Windows.Markup;
using DevExpress.Xpf.Printing.Native;
using DevExpress.XtraPrinting;

namespace DevExpress.Xpf.Printing {
	public class ExportSendCommandContextBindingExtension : MarkupExtension {
		/// <summary>
		/// A single static converter serves every binding; the per-use format travels only through
		/// ConverterParameter.
		/// </summary>
		static Native.ExportSendCommandContextConverter converter = new Native.ExportSendCommandContextConverter();
		ExportFormat? format;
		public ExportSendCommandContextBindingExtension(ExportFormat? format) {
			this.format = format;
		}
		public override object ProvideValue(IServiceProvider serviceProvider) {
			// No Path is set, so the found Window itself is the value handed to the converter.
			Binding binding = new Binding() { RelativeSource = new RelativeSource() { Mode = RelativeSourceMode.FindAncestor, AncestorType = typeof(Window) }, Converter = converter, ConverterParameter = format };
			return binding;
		}
	}
}
