using System;

namespace HomeGrownMVVM.Model {
  public class PresntingClassicData : BasePresentationClass, IComparable<PresntingClassicData> {

    #region Properties
    public string Composer { get; set; }
    public string Composition { get; set; }
    public string Orquestra { get; set; }
    public string Conductor { get; set; }
    #endregion

    #region Public

    /// <summary>
    /// Standar comparator
    /// </summary>
    /// <param name="other">Item to compare with; a null item sorts first</param>
    /// <returns></returns>
    public int CompareTo(PresntingClassicData other) {
      int compareResult = 1;
      if (other != null) {
        compareResult = this.Composer.CompareTo(other.Composer);
      }
      return compareResult;
    }
    #endregion
  }
}
