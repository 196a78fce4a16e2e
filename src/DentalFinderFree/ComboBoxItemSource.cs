/*
 * A plain id/name pair; the constructor stores both values as given, and both stay settable.
 */
namespace DentalFinderFree
{
    public class ComboBoxItemSource
    {
        public int Id { get; set; }
        public string ItemName { get; set; }

        public ComboBoxItemSource(int id, string itemName)
        {
            this.Id = id;
            this.ItemName = itemName;
        }
    }
}
