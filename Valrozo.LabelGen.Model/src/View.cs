namespace Valrozo.LabelGen.Model
{
  using System;
  using System.Collections.Generic;

  /// <summary>
  /// Represent a content type which are applicable for this view.
  /// </summary>
  public class View
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="View"/> class.
    /// </summary>
    public View()
    {
      // The dictionary is keyed by ViewClient.Id and exists from construction, so ViewClients is
      // never null.
      ViewClients = new Dictionary<string, ViewClient>();
    }

    /// <summary>
    /// Gets or sets the RefId.
    /// </summary>
    public string RefId { get; set; }

    /// <summary>
    /// Gets the view clients.
    /// </summary>
    public Dictionary<string, ViewClient> ViewClients { get; private set; }

    /// <summary>
    /// Add a view client.
    /// </summary>
    /// <param name="viewClient">The view client to add.</param>
    public void AddViewClient(ViewClient viewClient)
    {
      if (viewClient == null)
      {
        throw new ArgumentNullException("viewClient", "viewClient is null.");
      }

      // A duplicate Id throws ArgumentException and a null Id throws ArgumentNullException, both
      // from Dictionary.Add.
      ViewClients.Add(viewClient.Id, viewClient);
    }
  }
}
