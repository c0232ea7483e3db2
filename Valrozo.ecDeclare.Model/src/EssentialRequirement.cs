namespace Valrozo.ecDeclare.Model
{
    /// <summary>
    /// Class used to contain information about an essential requirement.
    /// </summary>
    public class EssentialRequirement : ModelBase
    {
        private bool fulfilled;

        /// <summary>
        /// Id and Number are fixed here, since Number has a private setter and no other member
        /// changes either.
        /// </summary>
        public EssentialRequirement(string id, string number)
        {
            Id = id;
            Number = number;
        }

        public bool Fulfilled
        {
            get
            {
                return this.fulfilled;
            }

            set
            {
                // Notifies only on a real change, so setting the same value twice raises no
                // PropertyChanged.
                if (value != this.fulfilled)
                {
                    this.fulfilled = value;
                    NotifyPropertyChanged("Fulfilled");
                }
            }
        }

        public string Number { get; private set; }

        /// <summary>
        /// Creates a deep copy of this instance.
        /// </summary>
        /// <returns>A deep copy of itself.</returns>
        public EssentialRequirement Clone()
        {
            // Keeps the same Id, unlike the Stakeholder and document clones, which get a fresh
            // GUID.
            return new EssentialRequirement(this.Id, this.Number) { Fulfilled = this.Fulfilled };
        }
    }
}
