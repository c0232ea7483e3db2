/*
 * Edits the supplier contact block of a label: name, address, phone number and text size.
 * SetEditedObject binds a ContactData and builds a TextSizeEditorViewModel for it and the view
 * client, and the contact properties write straight into that ContactData. While nothing is bound,
 * reads return null, writes are ignored and the save-default command is disabled. The constructor
 * and ClearBindings both reach this state through ResetState. Saving stores the three contact
 * fields through SupplierRepository.
 */
using System;
using Valrozo.LabelGen.Infrastructure.Repositories;
using Valrozo.LabelGen.Infrastructure.UI;
using Valrozo.Infrastructure;
using Valrozo.LabelGen.Model;
using Microsoft.Practices.Prism.Commands;

namespace Valrozo.LabelGen.Presentation.Source.Editors.Clp.ClpMessageEdit
{
    public class SupplierEditorViewModel : EditViewModelBase
    {
        private ContactData editedData;

        public SupplierEditorViewModel()
        {
            // Runs before the command exists; ResetState touches only TextSize and the edited
            // data, so it does not need the command.
            this.ResetState();

            this.SaveDefaultCommand =
                new DelegateCommand<EmptyCommandParameter>(
                    SaveDefaultCommandOnExecute,
                    SaveDefaultCommandOnCanExecute);
        }

        public DelegateCommand<EmptyCommandParameter> SaveDefaultCommand { get; private set; }

        public TextSizeEditorViewModel TextSize { get; private set; }

        public string Name
        {
            get { return editedData != null ? editedData.Name : null; }
            set
            {
                // Writes while unbound are dropped without an exception; Address and PhoneNumber
                // follow the same pattern.
                if (editedData == null)
                {
                    return;
                }

                if (editedData.Name == value)
                {
                    return;
                }

                editedData.Name = value;
                FirePropertyChanged("Name");
            }
        }

        public string Address
        {
            get { return editedData != null ? editedData.Address : null; }
            set
            {
                if (editedData == null)
                {
                    return;
                }

                if (editedData.Address == value)
                {
                    return;
                }

                editedData.Address = value;
                FirePropertyChanged("Address");
            }
        }

        public string PhoneNumber
        {
            get { return editedData != null ? editedData.PhoneNumber: null; }
            set
            {
                if (editedData == null)
                {
                    return;
                }

                if (editedData.PhoneNumber == value)
                {
                    return;
                }

                editedData.PhoneNumber = value;
                FirePropertyChanged("PhoneNumber");
            }
        }

        public override void SetEditedObject(
            SafetyLabelData labelPanel,
            ILabelPartData labelPartData,
            ViewClient viewClient)
        {
            if (labelPanel == null)
            {
                throw new ArgumentNullException("labelPanel", "labelPanel is null.");
            }

            var contactData = labelPartData as ContactData;
            if (contactData == null)
            {
                throw new ArgumentException("labelPartData is null or wrong type", "labelPartData");
            }

            if (viewClient == null)
            {
                throw new ArgumentNullException("viewClient", "viewClient is null.");
            }

            // Binding the same contact again returns early, so the base call, the new TextSize
            // view model and the notifications are all skipped.
            if (editedData == contactData)
            {
                return;
            }

            // The contact is stored before the base call and before TextSize is built from it.
            editedData = contactData;
            base.SetEditedObject(labelPanel, labelPartData, viewClient);
            TextSize = new TextSizeEditorViewModel(editedData, viewClient);
            // The command's can-execute depends on whether a contact is bound, so it is queried
            // again here.
            SaveDefaultCommand.RaiseCanExecuteChanged();
            // A null name refreshes every binding, including the one to the new TextSize object.
            FirePropertyChanged(null);
        }

        protected override void ClearBindings()
        {
            this.ResetState();
        }

        protected override void CreateBackup(ILabelPartData labelPartData, ViewClient viewClient)
        {
            base.CreateBackup(labelPartData, viewClient);
        }

        private void ResetState()
        {
            // An empty TextSize view model replaces the old one, so text size bindings read zero
            // instead of the previous contact's values.
            TextSize = TextSizeEditorViewModel.CreateEmpty();
            editedData = null;
            FirePropertyChanged(null);
        }

        private bool SaveDefaultCommandOnCanExecute(EmptyCommandParameter argument)
        {
            return editedData != null;
        }

        private void SaveDefaultCommandOnExecute(EmptyCommandParameter argument)
        {
            // CanExecute is checked again because the command can be executed without the UI
            // having queried it first; when unbound, nothing is saved.
            if (SaveDefaultCommand.CanExecute(argument))
            {
                SupplierRepository.SaveSupplierInfo(editedData.Name, editedData.Address, editedData.PhoneNumber);
            }
        }
    }
}
