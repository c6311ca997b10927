/*
 * Builds in-memory sample record collections. Two methods create observable collections of classic
 * and rock recordings with fixed values, and two more copy those collections into lists sorted by
 * a single text field. Every call constructs new objects, so callers never share instances between
 * calls. The classic list is ordered by composer and the rock list by category.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;

namespace HomeGrownMVVM.Model {
  public class DataProvider {
    #region Public
    /// <summary>
    /// Returns four classic recordings in insertion order, in a new collection built on each call.
    /// </summary>
    public static ObservableCollection<CompleteClassicData> FakeClassicData() {
      ObservableCollection<CompleteClassicData> returnValue = new ObservableCollection<CompleteClassicData>();
      // Dates are parsed with the invariant culture, so a string like 9/29/1997 is read as
      // month/day/year whatever the user's locale. Cost literals with a fractional part need the M
      // suffix to be decimals.
      returnValue.Add(new CompleteClassicData() {
        ComposerName = "Beethoven",
        Category = "Orchestral",
        CompositionName = "Symphony No. 3",
        Conductor = "Bernstein",
        Cost = 18.5M,
        Id = 101,
        Maker = "RCA",
        Soloist = "Perlman",
        SubCategory = "Concerto",
        Orquestra = "London Phil",
        PurchaseDate = DateTime.Parse("9/29/1997", CultureInfo.InvariantCulture),
        RecordedYear = 1992,
        Country = "USA"
      });
      returnValue.Add(new CompleteClassicData() {
        ComposerName = "Schumann",
        Category = "Orchestral",
        CompositionName = "Symphony No. 4",
        Conductor = "Zubin Mehta",
        Cost = 17,
        Id = 102,
        Maker = "DG",
        Soloist = "None",
        SubCategory = "Symphony",
        Orquestra = "Berlin Phil",
        PurchaseDate = DateTime.Parse("3/20/2007", CultureInfo.InvariantCulture),
        RecordedYear = 2002,
        Country = "France"
      });
      returnValue.Add(new CompleteClassicData() {
        ComposerName = "Schubert",
        Category = "Chamber",
        CompositionName = "Death & Maiden",
        Conductor = "None",
        Cost = 18,
        Id = 103,
        Maker = "HMV",
        Soloist = "None",
        SubCategory = "Quartet",
        Orquestra = "Amadeus Quartet",
        PurchaseDate = DateTime.Parse("9/29/1997", CultureInfo.InvariantCulture),
        RecordedYear = 1992,
        Country = "Italy"
      });
      returnValue.Add(new CompleteClassicData() {
        ComposerName = "Berlioz",
        Category = "Vocal",
        CompositionName = "Requiem",
        Conductor = "Elihau Inbal",
        Cost = 28,
        Id = 104,
        Maker = "DG",
        Soloist = "Few people",
        SubCategory = "Double Orquestra",
        Orquestra = "Paris",
        PurchaseDate = DateTime.Parse("9/29/2001", CultureInfo.InvariantCulture),
        RecordedYear = 1989,
        Country = "France"
      });
      return returnValue;
    }

    /// <summary>
    /// Returns four rock albums in insertion order, built fresh on each call, with the same
    /// invariant-culture date parsing.
    /// </summary>
    public static ObservableCollection<CompleteRockData> FakeRockData() {
      ObservableCollection<CompleteRockData> returnValue = new ObservableCollection<CompleteRockData>();
      returnValue.Add(new CompleteRockData() {
        GroupName= "Jethro Tull",
        Category = "Rock",
        AlbumName= "Benefit",
        Cost = 18.5M,
        Id = 201,
        Maker = "Elektra",
        SubCategory = "Group",
        PurchaseDate = DateTime.Parse("9/29/1981", CultureInfo.InvariantCulture),
        RecordedYear = 1980,
        Country = "USA"
      });
      returnValue.Add(new CompleteRockData() {
        GroupName= "Deep Purpule",
        Category = "Hard Rock",
        AlbumName = "In Rock",
        Cost = 10,
        Id = 202,
        Maker = "Virgin",
        SubCategory = "Group",
        PurchaseDate = DateTime.Parse("9/29/1982", CultureInfo.InvariantCulture),
        RecordedYear = 1980,
        Country = "USA"
      });
      returnValue.Add(new CompleteRockData() {
        GroupName = "Elton John",
        Category = "Rock",
        AlbumName = "Yellow Brick Road",
        Cost = 12,
        Id = 203,
        Maker = "Elektra",
        SubCategory = "Male",
        PurchaseDate = DateTime.Parse("9/29/1991", CultureInfo.InvariantCulture),
        RecordedYear = 1983,
        Country = "Portugal"
      });
      returnValue.Add(new CompleteRockData() {
        GroupName = "Buddy Guy",
        Category = "Blues",
        AlbumName = "Buddy Guy",
        Cost = 13.5M,
        Id = 201,
        Maker = "Chess",
        SubCategory = "Guitarist",
        PurchaseDate = DateTime.Parse("9/29/1998", CultureInfo.InvariantCulture),
        RecordedYear = 1984,
        Country = "Spain"
      });
      return returnValue;
    }

    public static List<CompleteClassicData> FakeSortedClassicData() {
      // Copies the generated collection into a List because ObservableCollection has no Sort
      // method.
      List<CompleteClassicData> returnValue = new List<CompleteClassicData>(DataProvider.FakeClassicData());
      // Orders by ComposerName using culture-sensitive string comparison. For the sample data this
      // gives Beethoven, Berlioz, Schubert, Schumann, because at the fifth letter b comes before
      // m. A null ComposerName on the left side would throw.
      returnValue.Sort(delegate(CompleteClassicData a, CompleteClassicData b) {
        return a.ComposerName.CompareTo(b.ComposerName);
      });
      return returnValue;
    }

    public static List<CompleteRockData> FakeSortedRockData() {
      List<CompleteRockData> returnValue = new List<CompleteRockData>(DataProvider.FakeRockData());
      // Sorts by Category, giving Blues, Hard Rock, then the two Rock albums. List.Sort is not
      // stable, so the relative order of items with equal categories, such as the two Rock
      // entries, is not guaranteed.
      returnValue.Sort(delegate(CompleteRockData a, CompleteRockData b) {
        return a.Category.CompareTo(b.Category);
      });
      return returnValue;
    }

    #endregion
  }
}
