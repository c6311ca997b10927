/*
 * Prepares a details dialog. LoadData reads the model object held in ModelData, writes a heading
 * into InfoText when that object is a classic or rock record, and publishes the object itself
 * through Details for binding.
 */
using HomeGrownMVVM.Model;

namespace HomeGrownMVVM.ViewModel {
  public class DetailsChildWindowViewModel : BaseViewModel {
    #region Properties

    private object details = null;
    public object Details {
      get { return details; }
      set {
        details = value;
        OnPropertyChanged("Details");
      }
    }
    #endregion

    public override void LoadData() {
      base.LoadData();
      CompleteClassicData classData = this.ModelData as CompleteClassicData;
      CompleteRockData rockData = this.ModelData as CompleteRockData;
      // Classic records are tested first. For any other type, InfoText keeps its earlier value.
      if (classData != null) {
        this.InfoText = string.Format("Details View of {0}, recording ID:{1}", classData.ComposerName, classData.Id);
      } else if (rockData != null) {
        this.InfoText = string.Format("Details View of {0}, Album ID:{1}", rockData.GroupName, rockData.Id); 
      }
      this.Details = ModelData;

    }
  }
}
