using System.Diagnostics.CodeAnalysis;

namespace Valrozo.LabelGen.Model
{
  using System;
  using System.Collections.Generic;
  using System.Linq;

  /// <summary>
  /// ClpProductIdentifications data used by the label.
  /// </summary>
  [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Outside of our control since the C# framework does not follow MVVM.")]
  public class ClpProductIdentificationsData : LabelPartData, IViewEnabled
  {
    /// <summary>
    /// Flag that specifies whether the associated label is a mixture or not.
    /// </summary>
    private bool isMixture;

    /// <summary>
    /// The <see cref="ClpSubstanceIdentificationData"/> associated with this instance.
    /// </summary>
    private ObservableCollectionWithItemChangedNotification<ClpSubstanceIdentificationData> substances;

    /// <summary>
    /// Initializes a new instance of the <see cref="ClpProductIdentificationsData"/> class.
    /// </summary>
    /// <param name="id">A product identifier.</param>
    /// <param name="substance">
    /// A <see cref="ClpSubstanceIdentificationData"/> instance to use when substances are not used otherwise
    /// a new instance of <see cref="ClpSubstanceIdentificationData"/> i.e. empty will be created instead.
    /// </param>
    public ClpProductIdentificationsData(string id, ClpSubstanceIdentificationData substance = null)
    {
      if (String.IsNullOrEmpty(id))
      {
        throw new ArgumentException("id is null or empty.", "id");
      }

      // The mixture name is set here even for a non-mixture, so MixtureName is never null and its
      // change event is always wired.
      this.id = id;
      this.SetMixtureName();
      // A single substance, or an empty placeholder, keeps Substances at exactly one item in the
      // non-mixture case.
      this.CreateSubstancesCollection(new[] { substance ?? new ClpSubstanceIdentificationData(null, null) });
      this.Views = new Dictionary<string, View>();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ClpProductIdentificationsData"/> class for
    /// use with mixture data. Thus the <see cref="IsMixture"/> will be true.
    /// </summary>
    /// <param name="id">A product identifier.</param>
    /// <param name="mixtureName">The name of the mixture.</param>
    /// <param name="substances">
    /// A collection of <see cref="ClpSubstanceIdentificationData"/> instances to use otherwise a new collection
    /// with an empty instance <see cref="ClpSubstanceIdentificationData"/> will be used instead.
    /// </param>
    public ClpProductIdentificationsData(string id, TranslatableText mixtureName, IEnumerable<ClpSubstanceIdentificationData> substances = null)
    {
      if (String.IsNullOrEmpty(id))
      {
        throw new ArgumentException("id is null or empty.", "id");
      }

      this.id = id;
      // IsMixture is set before the collection is created, so its PropertyChanged fires before any
      // substance handlers exist.
      this.IsMixture = true;
      this.SetMixtureName(mixtureName);
      // Count() enumerates the sequence, and creating the collection enumerates it again.
      if (substances == null || substances.Count() < 1)
      {
        substances = new[] { new ClpSubstanceIdentificationData(null, null) };
      }

      this.CreateSubstancesCollection(substances);
      this.Views = new Dictionary<string, View>();
    }

    /// <summary>
    /// Gets or sets a value indicating whether this instance IsMixture.
    /// </summary>
    public bool IsMixture
    {
      get
      {
        return this.isMixture;
      }

      set
      {
        // Assigning the current value raises no PropertyChanged.
        if (value == this.isMixture)
        {
          return;
        }

        this.isMixture = value;
        this.FirePropertyChanged("IsMixture");
      }
    }

    /// <summary>
    /// Gets the name of the mixture. This value is only usable when IsMixture is 'true'.
    /// </summary>
    public TranslatableText MixtureName { get; private set; }

    /// <summary>
    /// Gets an observable collection of substances related to the mixture.
    /// Even if IsMixture is false, one instance will appear in the collection.
    /// </summary>
    public ObservableCollectionWithItemChangedNotification<ClpSubstanceIdentificationData> Substances
    {
      get { return this.substances; }
    }

    /// <summary>
    /// Gets the views.
    /// </summary>
    public Dictionary<string, View> Views { get; private set; }

    /// <summary>
    /// Add a view.
    /// </summary>
    /// <param name="view">The view to add.</param>
    public void AddView(View view)
    {
      if (view == null)
      {
        throw new ArgumentNullException("view", "view is null.");
      }

      if (string.IsNullOrEmpty(view.RefId))
      {
        // RefId is the dictionary key, so a view without one is rejected before Add. A duplicate
        // RefId still throws from Dictionary.Add.
        throw new ArgumentException("view", "RefId of view is null or empty.");
      }

      this.Views.Add(view.RefId, view);
    }

    /// <summary>
    /// Creates the substances collection.
    /// </summary>
    /// <param name="substances">The substances to add.</param>
    private void CreateSubstancesCollection(IEnumerable<ClpSubstanceIdentificationData> substances)
    {
      this.substances = new ObservableCollectionWithItemChangedNotification<ClpSubstanceIdentificationData>(substances);
      // Both structural changes and changes inside an item are reported as a "Substances" property
      // change.
      this.substances.CollectionChanged += (sender, e) => this.FirePropertyChanged("Substances");
      this.substances.CollectionItemChanged += (object sender, CollectionItemChangedEventArgs e) => this.FirePropertyChanged("Substances");
    }

    /// <summary>
    /// Sets the name of the mixture.
    /// </summary>
    /// <param name="mixtureName">The mixture name.</param>
    private void SetMixtureName(TranslatableText mixtureName = null)
    {
      this.MixtureName = mixtureName ?? new TranslatableText();
      // The handler is attached to whichever instance is stored here, including the new empty one
      // when null is passed.
      this.MixtureName.PropertyChanged += (sender, e) => this.FirePropertyChanged("MixtureName");
    }
  }
}
