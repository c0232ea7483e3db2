/*
 * Edits which symbol a symbol part shows. The editor lists the repository's symbols through a
 * filterable collection view and writes the chosen SymbolInfo into the edited SymbolResourceData.
 * SetEditedObject first applies the label layout's pictogram filter, then passes the objects to
 * the base class. CreateBackup saves the part's SymbolInfo, RestoreBackup writes it back, and
 * ClearBindings drops both references.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Data;
using Microsoft.Practices.Prism.Commands;
using Valrozo.LabelGen.Model;

namespace Valrozo.LabelGen.Presentation
{
    public class SafetySignSelectionViewModel : EditViewModelBase
    {
        public SafetySignSelectionViewModel(ILabelDataRepository repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException("repository", "repository is null.");
            }

            Symbols = CollectionViewSource.GetDefaultView(repository.GetSymbols());
        }

        public SymbolResourceData EditedData
        {
            get;
            private set;
        }

        public SymbolInfo SelectedSymbolInView
        {
            get
            {
                if (EditedData == null)
                {
                    return null;
                }

                // The symbol is found by Id in the full source list, not by reference, so it
                // resolves even when EditedData holds a different SymbolInfo instance with the
                // same Id.
                return (Symbols.SourceCollection as IList<SymbolInfo>).FirstOrDefault(symbolInList => symbolInList.Id == EditedData.SymbolInfo.Id);
            }

            set
            {
                // Null and an unchanged reference are ignored, and nothing can be set before an
                // edited object exists.
                if (value == null || EditedData == null || EditedData.SymbolInfo == value)
                {
                    return;
                }

                EditedData.SetSymbolInfo(value);
                FirePropertyChanged("SelectedSymbolInView");
            }
        }

        public ICollectionView Symbols
        {
            get;
            private set;
        }

        public override void SetEditedObject(SafetyLabelData labelPanel, ILabelPartData labelPartData, ViewClient viewClient)
        {
            if (labelPartData == null)
            {
                throw new ArgumentNullException("labelPartData", "labelPartData is null.");
            }

            SymbolResourceData symbolData = labelPartData as SymbolResourceData;
            if (symbolData == null)
            {
                throw new ArgumentException("labelPartData is null or wrong type", "labelPartData");
            }

            // Showing the same part again returns early, skipping the filter update and the base
            // call.
            if (EditedData == symbolData)
            {
                return;
            }

            SetPictogramFilter(labelPanel);

            base.SetEditedObject(labelPanel, labelPartData, viewClient);
            this.EditedData = symbolData;
            // A null property name refreshes every binding, including SelectedSymbolInView, which
            // reads EditedData.
            FirePropertyChanged(null);
        }

        protected override void ClearBindings()
        {
            EditedData = null;
            backupOfSymbolInfo = null;
        }

        protected override void CreateBackup(ILabelPartData labelPartData, ViewClient viewClient)
        {
            base.CreateBackup(labelPartData, viewClient);

            backupOfSymbolInfo = (labelPartData as SymbolResourceData).SymbolInfo;
        }

        protected override void RestoreBackup()
        {
            base.RestoreBackup();
            EditedData.SetSymbolInfo(backupOfSymbolInfo);
        }

        private void SetPictogramFilter(SafetyLabelData labelPanel)
        {
            string filterString = labelPanel.PanelLayout.MetaData.PictogramFilter;
            // The filter is rebuilt only when the layout's filter string differs from the last one
            // applied.
            if (filterString == lastPictogramFilterString)
            {
                return;
            }

            if (string.IsNullOrEmpty(filterString))
            {
                Symbols.Filter = null;
            }
            else
            {
                // Example: "x;y;" splits into x and y, and only symbols whose category Id is one
                // of them stay visible.
                string[] pictogramtypes = filterString.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                Symbols.Filter = symbol => pictogramtypes.Contains((symbol as SymbolInfo).SafetySignCategory.Id);
            }

            lastPictogramFilterString = filterString;
        }

        private SymbolInfo backupOfSymbolInfo;

        private string lastPictogramFilterString;
    }
}
