namespace ObriVan.FdtActiveX
{
  /// <summary>
  /// Arguments are used for the 'updateUi'interface method of class 'Dtm'.
  /// </summary>
  public class UpdateUiArgs
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="UpdateUiArgs" /> class.
    /// </summary>
    public UpdateUiArgs(int reason, object details)
    {
      // Reason selects the handling branch in OnUpdateUi, and Details holds its data; both are
      // fixed once constructed.
      Reason = reason;
      Details = details;
    }

    /// <summary>
    /// Gets the details.
    /// </summary>
    /// <value>The details.</value>
    public object Details { get; private set; }

    /// <summary>
    /// Gets the reason.
    /// </summary>
    /// <value>The reason.</value>
    public int Reason { get; private set; }

  }
}
