/*
 * Backs a stakeholder editing dialog. LoadData pulls the user-defined stakeholders from the
 * repository into a bindable list of wrappers and selects the first one. The string properties
 * read and write fields of whichever stakeholder is selected, and the four commands add, delete,
 * save or discard. LoadData must run before any command or field setter, since it creates the list
 * they add to. OK writes the whole current list back through the repository and Cancel writes
 * nothing; both end by raising FinishEditingEvent so the host can end editing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Valrozo.ecDeclare.Model;
using Microsoft.Practices.Prism.Commands;
using Valrozo.ecDeclare.Core.Wpf.Source.Views.StakeholderManager;
using Valrozo.Infrastructure;
using Valrozo.Infrastructure.UI.Wpf;

namespace Valrozo.ecDeclare.Core.Wpf
{
    public class StakeholderManagerViewModel : ViewModelBase
    {
        #region Constructors (1) 

        /// <summary>
        /// A repository is required; the commands are wired here, but StakeHolderListItems stays
        /// unset until LoadData is called.
        /// </summary>
        public StakeholderManagerViewModel(IStakeholderRepository stakeholderRepository)
        {
            if (stakeholderRepository == null)
            {
                throw new ArgumentNullException("stakeholderRepository", "stakeholderRepository is null.");               
            }
            this.stakeholderRepository = stakeholderRepository;

            this.AddItemCommand = new DelegateCommand<EmptyCommandParameter>(this.AddItemCommandOnExecute);
            this.DeleteItemCommand = new DelegateCommand<EmptyCommandParameter>(this.DeleteItemCommandOnExecute);
            this.OKCommand = new DelegateCommand<EmptyCommandParameter>(this.OKCommandOnExecute);
            this.CancelCommand = new DelegateCommand<EmptyCommandParameter>(this.CancelCommandOnExecute);
        }

        #endregion Constructors 

        #region Events (1)

        /// <summary>
        /// Raised after OK has saved, or after Cancel has cleared the selection, with
        /// EventArgs.Empty in both cases.
        /// </summary>
        public event EventHandler<EventArgs> FinishEditingEvent;

        #endregion Events

        #region Properties (12) 

        public DelegateCommand<EmptyCommandParameter> AddItemCommand { get; private set; }
        
        /// <summary>
        /// Returns null when nothing is selected; otherwise the text comes through the
        /// stakeholder's GetText/SetText pair rather than a plain string.
        /// </summary>
        public string Address
        {
            get
            {
                if (this.SelectedStakeholder != null)
                {
                    return this.SelectedStakeholder.Address.GetText();
                }
                return null;
            }
            set
            {
                // Writing to a field with no selection first creates and selects a blank
                // stakeholder, so input typed into an empty form is kept. For example, setting
                // Address on an empty list leaves one new stakeholder holding that address.
                if (this.SelectedStakeholder == null)
                {
                    this.AddItemCommandOnExecute(EmptyCommandParameter.Empty);
                }

                // Checked again because AddItemCommandOnExecute is what assigns
                // SelectedStakeholder.
                if (this.SelectedStakeholder != null)
                {
                    this.SelectedStakeholder.Address.SetText(value);
                }
            }
        }

        public DelegateCommand<EmptyCommandParameter> CancelCommand { get; private set; }

        public string CompanyName
        {
            get
            {
                if (this.SelectedStakeholder != null)
                {
                    return this.SelectedStakeholder.CompanyName.GetText();
                }
                return null;
            }
            set
            {
                if (this.SelectedStakeholder == null)
                {
                    this.AddItemCommandOnExecute(EmptyCommandParameter.Empty);
                }

                if (this.SelectedStakeholder != null)
                {
                    this.SelectedStakeholder.CompanyName.SetText(value);
                    base.NotifyPropertyChanged();
                }
            }
        }

        public string Country
        {
            get
            {
                if (this.SelectedStakeholder != null)
                {
                    return this.SelectedStakeholder.Country.GetText();
                }
                return null;
            }
            set
            {
                if (this.SelectedStakeholder == null)
                {
                    this.AddItemCommandOnExecute(EmptyCommandParameter.Empty);
                }

                if (this.SelectedStakeholder != null)
                {
                    this.SelectedStakeholder.Country.SetText(value);
                }
            }
        }

        public DelegateCommand<EmptyCommandParameter> DeleteItemCommand { get; private set; }

        /// <summary>
        /// Unlike the other text fields, this one is a plain string on the stakeholder and is read
        /// and assigned directly.
        /// </summary>
        public string IndentificationNumber
        {
            get
            {
                if (this.SelectedStakeholder != null)
                {
                    return this.SelectedStakeholder.IndentificationNumber;
                }
                return null;
            }
            set
            {
                if (this.SelectedStakeholder == null)
                {
                    this.AddItemCommandOnExecute(EmptyCommandParameter.Empty);
                }

                if (this.SelectedStakeholder != null)
                {
                    this.SelectedStakeholder.IndentificationNumber = value;
                }
            }
        }

        public string Name
        {
            get
            {
                if (this.SelectedStakeholder != null)
                {
                    return this.SelectedStakeholder.Name.GetText();
                }
                return null;
            }
            set
            {
                if (this.SelectedStakeholder == null)
                {
                    this.AddItemCommandOnExecute(EmptyCommandParameter.Empty);
                }

                if (this.SelectedStakeholder != null)
                {
                    this.SelectedStakeholder.Name.SetText(value);
                }
            }
        }

        public DelegateCommand<EmptyCommandParameter> OKCommand { get; private set; }

        public string Position
        {
            get
            {
                if (this.SelectedStakeholder != null)
                {
                    return this.SelectedStakeholder.Position.GetText();
                }
                return null;
            }
            set
            {
                if (this.SelectedStakeholder == null)
                {
                    this.AddItemCommandOnExecute(EmptyCommandParameter.Empty);
                }

                if (this.SelectedStakeholder != null)
                {
                    this.SelectedStakeholder.Position.SetText(value);
                }
            }
        }

        /// <summary>
        /// Assigning the instance that is already selected is ignored, so no notification fires;
        /// every field property above follows whatever is selected here.
        /// </summary>
        public Stakeholder SelectedStakeholder
        {
            get
            {
                return this.selectedStakeholder;
            }
            set
            {
                if (this.SelectedStakeholder != value)
                {
                    this.selectedStakeholder = value;

                    base.NotifyPropertyChanged();                    
                }
            }
        }

        /// <summary>
        /// Null until LoadData runs. Each entry wraps one stakeholder, and OK saves the
        /// stakeholders in this list's order.
        /// </summary>
        public ObservableCollection<StakeholderListItemWrapper> StakeHolderListItems { get; private set; }

        #endregion Properties 

        #region Methods (6) 

        internal void LoadData()
        {
            // Only user-defined stakeholders are loaded, and OK saves back to the same category.
            var stakeholders = this.stakeholderRepository.LoadUserDefined();

            // Replaces the collection object rather than refilling it. An empty result gives an
            // empty list and a null selection.
            this.StakeHolderListItems = new ObservableCollection<StakeholderListItemWrapper>(stakeholders.Select(stakeholder => new StakeholderListItemWrapper(stakeholder)));
            var firstInList = StakeHolderListItems.FirstOrDefault();
            this.SelectedStakeholder = firstInList != null ? firstInList.Stakeholder : null;
        }
        
        protected virtual void OnFinishEditingEvent(EventArgs e)
        {
            // Copies the delegate first, so a handler removed between the null check and the call
            // cannot lead to invoking null.
            var handler = FinishEditingEvent;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void AddItemCommandOnExecute(EmptyCommandParameter args)
        {
            // The new stakeholder starts blank and is only persisted when OK saves the list.
            var stakeHolder = new Stakeholder();
            this.StakeHolderListItems.Add(new StakeholderListItemWrapper(stakeHolder));
            this.SelectedStakeholder = stakeHolder;
        }

        private void CancelCommandOnExecute(EmptyCommandParameter args)
        {
            // Nothing is written to the repository; edits made so far remain only in the in-memory
            // objects.
            this.SelectedStakeholder = null;
            this.OnFinishEditingEvent(EventArgs.Empty);
        }

        private void DeleteItemCommandOnExecute(EmptyCommandParameter args)
        {
            if (this.SelectedStakeholder != null)
            {
                // Single needs exactly one wrapper whose Stakeholder equals the selection, and it
                // throws if there are none or several. After removal, the first remaining entry is
                // selected, or null if the list is now empty. For example, deleting the second of
                // three selects the first.
                this.StakeHolderListItems.Remove(this.StakeHolderListItems.Single(stakeHolderListItem => stakeHolderListItem.Stakeholder == this.SelectedStakeholder));
                var firstInList = StakeHolderListItems.FirstOrDefault();
                this.SelectedStakeholder = firstInList != null ? firstInList.Stakeholder : null;

            }
        }

        private void OKCommandOnExecute(EmptyCommandParameter args)
        {
            //Save stakeholders
            var stakeHolders = this.StakeHolderListItems.Select(stakeHolderListItem => stakeHolderListItem.Stakeholder).ToList();
            // Passes the full current list, so stakeholders deleted in this session are absent,
            // and blank ones created by the setters are included.
            this.stakeholderRepository.SaveUserDefined(stakeHolders);

            // Raised only after SaveUserDefined returns; if saving throws, the event does not
            // fire.
            this.OnFinishEditingEvent(EventArgs.Empty);
        }

        #endregion Methods 

        #region Fields (2)


        private Stakeholder selectedStakeholder;
        private IStakeholderRepository stakeholderRepository;

        #endregion Fields
    }
}
