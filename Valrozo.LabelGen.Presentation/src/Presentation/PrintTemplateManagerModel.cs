/*
 * Keeps an in-memory list of print page configurations loaded from PrintTemplateRepository and
 * wraps it in a CollectionView; the view's current item is the selected template, and a preview
 * canvas is rendered for it. Create and edit open a dialog from the injected factory and, on
 * acceptance, add to or replace an entry in the list and then refresh the view. The repository
 * receives the list only on Save. Save and Cancel both raise FinishEditingEvent with a flag. Each
 * change of the current item runs UpdateStatus, which requeries the edit and delete commands and
 * rebuilds the preview.
 */
using Valrozo.LabelGen.Model;
using Microsoft.Practices.Prism.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Valrozo.LabelGen.Infrastructure;
using Valrozo.LabelGen.Infrastructure.UI;
using Valrozo.Infrastructure;
using Valrozo.LabelGen.Presentation.Printing;
using DevExpress.Xpf.Grid;
using Valrozo.LabelGen.Presentation.Source.Viewers.LabelOutputView.Subs.PrintTemplateManagers;

namespace Valrozo.LabelGen.Presentation
{
	public class PrintTemplateManagerModel : ViewModelBase
	{
		private readonly Func<PrintTemplateEditor> getPrintTemplateEditor;
		private readonly PrintPreviewService printPreviewService;
		private CollectionView availablePrintTemplates;
		private Canvas printPreview;
		private List<PrintPageConfiguration> templates;

		public PrintTemplateManagerModel(Func<PrintTemplateEditor> getPrintTemplateEditor)
		{
			if (getPrintTemplateEditor == null)
			{
				throw new ArgumentNullException("getPrintTemplateEditor");
			}
			this.getPrintTemplateEditor = getPrintTemplateEditor;

			this.printPreviewService = new PrintPreviewService();

			EditTemplateCommand = new DelegateCommand<EmptyCommandParameter>(OnEditTemplateCommandExecute, OnEditTemplateCommandCanExecute);
			CreateNewTemplateCommand = new DelegateCommand<EmptyCommandParameter>(OnCreateNewTemplateCommandExecute);
			DeleteTemplateCommand = new DelegateCommand<EmptyCommandParameter>(OnDeleteTemplateCommandOnExecute, OnDeleteTemplateCommandCanExecute);
			SaveCommand = new DelegateCommand<EmptyCommandParameter>(OnSaveCommandOnExecute);
			CancelCommand = new DelegateCommand<EmptyCommandParameter>(OnCancelCommandOnExecute);
			RestoreToDefaultsCommand = new DelegateCommand<EmptyCommandParameter>(OnRestoreToDefaultsCommandOnExecute);

			// This must come after the commands are created, because loading ends in UpdateStatus,
			// which calls RaiseCanExecuteChanged on EditTemplateCommand and DeleteTemplateCommand.
			LoadAndSetAvailablePrintTemplates();
		}

		private void OnRestoreToDefaultsCommandOnExecute(EmptyCommandParameter args)
		{
			var dialogResult = MessageBox.Show(
				  PrintTemplateManagerResource.RestoreToDefaultsConfirmationText,
				  PrintTemplateManagerResource.RestoreToDefaultsConfirmationCaption,
				  MessageBoxButton.YesNo,
				  MessageBoxImage.Warning,
				  MessageBoxResult.No,
				  MessageBoxOptions.None);

			if (dialogResult == MessageBoxResult.Yes)
			{
				// Replaces the working list with one loaded with loadCustomTemplates false and
				// resets the selection to the first entry. Nothing is saved here; the result
				// reaches the repository only through SaveCommand.
				this.LoadAndSetAvailablePrintTemplates(false);
			}
		}

		public event EventHandler<FinishEditingEventArgs> FinishEditingEvent;

		#region CancelCommand

		private void OnCancelCommandOnExecute(EmptyCommandParameter args)
		{
			// Passes false and does not save, so edits remain only in this instance's list.
			OnFinishEditingEvent(new FinishEditingEventArgs(false));
		}

		public static string CancelCommandCaption
		{
			get { return PrintTemplateManagerResource.CancelCommandCaption; }
		}

		public DelegateCommand<EmptyCommandParameter> CancelCommand { get; private set; }

		#endregion

		#region CreateNewTemplateCommand

		public static string CreateNewTemplateCommandCaption
		{
			get { return PrintTemplateManagerResource.NewButtonText; }
		}

		private void OnCreateNewTemplateCommandExecute(EmptyCommandParameter parameter)
		{
			var newTemplate = PrintTemplateRepository.CreateDefaultPrintTemplate();
			var editor = this.getPrintTemplateEditor();
			var model = editor.DataContext as PrintTemplateEditorModel;
			model.InitializeFrom(newTemplate);
			var result = editor.ShowDialog();

			// ShowDialog returns bool?; only true accepts the result, while false or null discards
			// the dialog's changes.
			if (result.HasValue && result.Value)
			{
				var newTemplateConfiguration = model.CreatePrintPageConfigurationFromCurrentState();

				this.templates.Add(newTemplateConfiguration);
				// A CollectionView over a plain List does not observe changes to the list, so
				// Refresh is needed. MoveCurrentTo then raises CurrentChanged, which updates the
				// commands and the preview.
				this.AvailablePrintTemplates.Refresh();
				this.AvailablePrintTemplates.MoveCurrentTo(newTemplateConfiguration);
			}
		}

		public DelegateCommand<EmptyCommandParameter> CreateNewTemplateCommand { get; private set; }

		#endregion

		#region DeleteTemplateCommand

		public static string DeleteTemplateCommandCaption
		{
			get { return PrintTemplateManagerResource.DeleteButtonText; }
		}

		private void OnDeleteTemplateCommandOnExecute(EmptyCommandParameter args)
		{
			if (SelectedPrintTemplate == null || this.templates == null || this.AvailablePrintTemplates == null)
			{
				return;
			}

			var templateToDelete = SelectedPrintTemplate;

			// Moves the selection to a neighbour before removing the item. For example, deleting
			// the last of three items makes MoveCurrentToNext fail past the end, and two steps
			// back land on index 1. With a single item, the second step moves before the first
			// item, which leaves no selection.
			var canMoveToNext = AvailablePrintTemplates.MoveCurrentToNext();

			if (!canMoveToNext)
			{
				AvailablePrintTemplates.MoveCurrentToPrevious();
				AvailablePrintTemplates.MoveCurrentToPrevious();
			}

			this.templates.Remove(templateToDelete);
			AvailablePrintTemplates.Refresh();
		}

		public bool OnDeleteTemplateCommandCanExecute(EmptyCommandParameter parameter)
		{
			return SelectedPrintTemplate != null;
		}

		public DelegateCommand<EmptyCommandParameter> DeleteTemplateCommand { get; private set; }

		#endregion

		#region EditTemplateCommand

		public static string EditTemplateCommandCaption
		{
			get { return PrintTemplateManagerResource.EditButtonText; }
		}

		private void OnEditTemplateCommandExecute(EmptyCommandParameter parameter)
		{
			PrintPageConfiguration originalTemplate = SelectedPrintTemplate;

			var editor = this.getPrintTemplateEditor();
			var model = editor.DataContext as PrintTemplateEditorModel;
			model.InitializeFrom(originalTemplate);
			var result = editor.ShowDialog();

			if (result.HasValue && result.Value)
			{
				var newTemplate = model.CreatePrintPageConfigurationFromCurrentState();

				// Inserting at the original index pushes the original up by one before it is
				// removed. For example, an original at index 1 is replaced in place, so the list
				// order is kept.
				var indexToInsert = this.templates.IndexOf(originalTemplate);
				this.templates.Insert(indexToInsert, newTemplate);
				this.templates.Remove(originalTemplate);

				this.AvailablePrintTemplates.Refresh();
				this.AvailablePrintTemplates.MoveCurrentTo(newTemplate);
			}
		}

		private bool OnEditTemplateCommandCanExecute(EmptyCommandParameter arg)
		{
			return SelectedPrintTemplate != null;
		}

		public DelegateCommand<EmptyCommandParameter> EditTemplateCommand { get; private set; }

		#endregion

		#region AvailablePrintTemplates

		public CollectionView AvailablePrintTemplates
		{
			get { return availablePrintTemplates; }
			// Skips PropertyChanged when the same view is assigned again.
			private set
			{
				if (value == availablePrintTemplates)
				{
					return;
				}

				availablePrintTemplates = value;
				FirePropertyChanged("AvailablePrintTemplates");
			}
		}

		/// <summary>
		/// Handler for CurrentChanged; LoadAndSetAvailablePrintTemplates attaches it to each new
		/// view.
		/// </summary>
		private void AvailablePrintTemplates_CurrentChanged(object sender, EventArgs e)
		{
			UpdateStatus();
		}

		#endregion

		#region PrintPreview

		public Canvas PrintPreview
		{
			get { return printPreview; }
			private set
			{
				if (value == printPreview)
				{
					return;
				}

				printPreview = value;
				FirePropertyChanged("PrintPreview");
			}
		}

		#endregion

		public static string RestoreToDefaultsCommandCaption
		{
			get { return PrintTemplateManagerResource.RestoreButtonText; }
		}

		public DelegateCommand<EmptyCommandParameter> RestoreToDefaultsCommand { get; private set; }

		#region SaveCommand

		private void OnSaveCommandOnExecute(EmptyCommandParameter args)
		{
			// Writes the whole working list as it stands, including deletions and edits, then
			// reports success.
			PrintTemplateRepository.SavePrintTemplates(this.templates);
			OnFinishEditingEvent(new FinishEditingEventArgs(true));
		}

		public static string SaveCommandCaption
		{
			get { return PrintTemplateManagerResource.SaveCommandCaption; }
		}

		public DelegateCommand<EmptyCommandParameter> SaveCommand { get; private set; }

		#endregion

		#region SelectedPrintTemplate

		/// <summary>
		/// Has no setter and raises no change notification; the selection is whatever the
		/// CollectionView's current item is. It is null when there is no view or when the view is
		/// positioned before the first item or after the last.
		/// </summary>
		public PrintPageConfiguration SelectedPrintTemplate
		{
			get
			{
				if (this.AvailablePrintTemplates == null)
				{
					return null;
				}

				return this.AvailablePrintTemplates.CurrentItem as PrintPageConfiguration;
			}
		}

		#endregion

		#region Load templates

		public void LoadAndSetAvailablePrintTemplates(bool loadCustomTemplates = true)
		{
			this.templates = PrintTemplateRepository.LoadPrintTemplates(loadCustomTemplates);

			if (this.AvailablePrintTemplates != null)
			{
				// Detaches from the old view so that it no longer triggers UpdateStatus after
				// being replaced.
				this.AvailablePrintTemplates.CurrentChanged -= AvailablePrintTemplates_CurrentChanged;
			}

			AvailablePrintTemplates = new CollectionView(this.templates);
			// The handler is attached after this move, so UpdateStatus is called explicitly below.
			// For an empty list the current item is null, both commands are disabled and the
			// preview is cleared.
			AvailablePrintTemplates.MoveCurrentToFirst();
			AvailablePrintTemplates.CurrentChanged += AvailablePrintTemplates_CurrentChanged;
			UpdateStatus();
		}

		public void SetSelectedPrintTemplate(string id)
		{
			if (string.IsNullOrEmpty(id) || this.templates == null || this.AvailablePrintTemplates == null)
			{
				return;
			}

			// Returns silently for an empty id or an unknown id. If several templates share an id,
			// the first one in list order is selected.
			var foundTemplate = this.templates.FirstOrDefault(x => x.Id == id);

			if (foundTemplate == null)
			{
				return;
			}

			this.AvailablePrintTemplates.MoveCurrentTo(foundTemplate);
		}

		#endregion

		public static string WindowsTitle
		{
			get { return PrintTemplateManagerResource.WindowsTitle; }
		}

		protected virtual void OnFinishEditingEvent(FinishEditingEventArgs e)
		{
			// Copies the delegate to a local so that an unsubscribe between the check and the call
			// cannot leave it null.
			var handler = this.FinishEditingEvent;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		private void UpdatePrintPreview()
		{
			var currentPrintTemplate = this.SelectedPrintTemplate;

			if (currentPrintTemplate == null)
			{
				// Clears the preview when nothing is selected.
				this.PrintPreview = null;
				return;
			}

			this.PrintPreview = printPreviewService.CreatePageConfigurationPreview(currentPrintTemplate);
		}

		private void UpdateStatus()
		{
			EditTemplateCommand.RaiseCanExecuteChanged();
			DeleteTemplateCommand.RaiseCanExecuteChanged();
			UpdatePrintPreview();
		}
	}
}
