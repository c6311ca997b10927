/*
 * Rock record model types: a full record with purchase and recording details, and a slimmer
 * display class whose inherited Details and Id fields let a shown row lead back to its full
 * record.
 */
using System;
using System.Linq;
using HomeGrownMVVM.Helpers;

namespace HomeGrownMVVM.Model
{
    public class BasePresentationClass
    {
        // anything we want to add (and remove from the underlying objects) ...
        public object Details = null;
        public int Id = -1;
    }

    public class PresntingRockData : BasePresentationClass, IComparable<PresntingRockData>
    {
        public string GroupName { get; set; }
        public string AlbumName { get; set;}
        public string Category { get; set; }

        public int CompareTo(PresntingRockData other)
        {
            int rslt = 1;
            // A null other gives 1, so any instance sorts after null; otherwise order follows
            // GroupName alone, so rows with equal group names compare as 0 whatever their albums.
            if (other != null)
            {
                rslt = this.GroupName.CompareTo(other.GroupName);
            }
            return rslt;
        }
    }

    public class CompleteRockData 
    {
        public string GroupName { get; set; }
        public string AlbumName { get; set;}
        public string Category { get; set; }
        public string SubCategory { get; set; }

        public string Maker { get; set; }
        public string Country { get; set; }

        public DateTime PurchaseDate {get; set;}
        public int Id {get; set;}
        public int RecordedYear { get; set; }
        public decimal Cost { get; set; }
    }

}
