namespace Valrozo.LabelGen.Model
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The contact data.
    /// </summary>
    public class ContactData : LabelPartData, IViewEnabled
    {
        /// <summary>
        /// The address.
        /// </summary>
        private string address;

        /// <summary>
        /// The name.
        /// </summary>
        private string name;

        /// <summary>
        /// The phone number.
        /// </summary>
        private string phoneNumber;

        /// <summary>
        /// Initializes a new instance of the <see cref="ContactData"/> class.
        /// </summary>
        /// <param name="id">
        /// The ID.
        /// </param>
        /// <param name="name">
        /// The name.
        /// </param>
        /// <param name="address">
        /// The address.
        /// </param>
        /// <param name="phoneNumber">
        /// The phone number.
        /// </param>
        /// <exception cref="ArgumentException">
        /// id is null or empty.
        /// </exception>
        public ContactData(string id, string name = null, string address = null, string phoneNumber = null)
        {
            // Only id is required; name, address and phone number may stay null.
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentException("id is null or empty.", "id");
            }

            this.id = id;
            // Set through the properties, so PropertyChanged is raised for each non-null argument;
            // a null argument matches the null field and raises nothing.
            this.Name = name;
            this.Address = address;
            this.PhoneNumber = phoneNumber;

            // Views starts empty and is filled only through AddView; the setter is private, so the
            // dictionary instance never changes.
            this.Views = new Dictionary<string, View>();
        }

        /// <summary>
        /// Gets or sets the address.
        /// </summary>
        public string Address
        {
            get
            {
                return this.address;
            }

            set
            {
                // Assigning an equal string returns early, so no PropertyChanged is raised. String
                // equality here compares content, not references.
                if (this.address == value)
                {
                    return;
                }

                this.address = value;
                this.FirePropertyChanged("Address");
            }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }

            set
            {
                if (this.name == value)
                {
                    return;
                }

                this.name = value;
                this.FirePropertyChanged("Name");
            }
        }

        /// <summary>
        /// Gets or sets the phone number.
        /// </summary>
        public string PhoneNumber
        {
            get
            {
                return this.phoneNumber;
            }

            set
            {
                if (this.phoneNumber == value)
                {
                    return;
                }

                this.phoneNumber = value;
                this.FirePropertyChanged("PhoneNumber");
            }
        }

        /// <summary>
        /// Gets the views of the contact part.
        /// </summary>
        public Dictionary<string, View> Views { get; private set; }

        /// <summary>
        /// The add view.
        /// </summary>
        /// <param name="view">
        /// The view.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// view is null.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// RefId of view is null or empty.
        /// </exception>
        public void AddView(View view)
        {
            if (view == null)
            {
                throw new ArgumentNullException("view", "view is null.");
            }

            // The RefId becomes the dictionary key, so a view without one is rejected before
            // anything is stored.
            if (string.IsNullOrEmpty(view.RefId))
            {
                throw new ArgumentException("RefId of view is null or empty.", "view");
            }

            // Dictionary.Add throws ArgumentException when a view with the same RefId is already
            // present, so an existing view is never replaced here.
            this.Views.Add(view.RefId, view);
        }
    }
}
