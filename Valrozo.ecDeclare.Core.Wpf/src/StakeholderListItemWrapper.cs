/*
 * Presents a Stakeholder in a list under one display name built from its company name and person
 * name. The constructor subscribes to the TranslationChanged events of both texts and raises a
 * Name change for either, so bound lists refresh when either text changes.
 */
using System;
using Valrozo.ecDeclare.Model;

namespace Valrozo.ecDeclare.Core.Wpf
{
    /// <summary>
    /// This class provides a projection of a Stakeholder
    /// for listbox binding.
    /// </summary>
    public class StakeholderListItemWrapper:ModelBase
    {
        private Stakeholder stakeholder;

        public StakeholderListItemWrapper(Stakeholder stakeholder)
        {
            if (stakeholder == null)
            {
                throw new ArgumentNullException("stakeholder", "stakeholder is null.");
            }

            this.stakeholder = stakeholder;

            // Both subscriptions raise "Name" because Name is computed from both texts and has no
            // field of its own.
            this.stakeholder.CompanyName.TranslationChanged += delegate { this.NotifyPropertyChanged("Name"); };
            this.stakeholder.Name.TranslationChanged += delegate { this.NotifyPropertyChanged("Name"); };
        }

        public string Name
        {
            get
            {
                var company = this.Stakeholder.CompanyName.GetText();
                var person = this.Stakeholder.Name.GetText();

                string result = null;
                // For example, company "X" and person "Y" give "X - Y", only "X" gives "X", only
                // "Y" gives "Y", and two null or empty texts give "-".
                if (!string.IsNullOrEmpty(company))
                {
                    if (!string.IsNullOrEmpty(person))
                    {
                        result = string.Format("{0} - {1}", company, person);
                    }
                    else
                    {
                        result = company;
                    }

                    return result;
                }
                
                if (!string.IsNullOrEmpty(person))
                {
                    result = person;
                    return result;
                }

                result = "-";

                return result;
            }
        }

        public Stakeholder Stakeholder
        {
            get
            {
                return this.stakeholder;
            }
        }
    }
}
