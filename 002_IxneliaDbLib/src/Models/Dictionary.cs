namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Base of the lookup lists: a name with an optional description.
    /// </summary>
    public abstract class Dictionary : GenericModel
    {
        public string Name { get; set; }
        public string Description { get; set; }

        public override string GetDisplayName()
        {
            return Name;
        }
    }
}
