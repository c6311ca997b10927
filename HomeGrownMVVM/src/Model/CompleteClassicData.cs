using System;

namespace HomeGrownMVVM.Model {
  /// <summary>
  /// The full classical record, as the data provider supplies it; the views show PresntingClassicData.
  /// </summary>
  public class CompleteClassicData {
    #region Properties
    public string ComposerName { get; set; }
    public string CompositionName { get; set; }
    public string Category { get; set; }
    public string SubCategory { get; set; }
    public string Conductor { get; set; }
    public string Soloist { get; set; }
    public string Orquestra { get; set; }
    public string Maker { get; set; }
    public string Country { get; set; }

    public DateTime PurchaseDate { get; set; }
    public int Id { get; set; }
    public int RecordedYear { get; set; }
    public decimal Cost { get; set; }
    #endregion
  }
}
