namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Plik zapisany w bazie; jego zawartość leży w tym samym wierszu (FileContent)
    /// </summary>
    public class File : GenericModel
    {
        public string Name { get; set; }
        public virtual FileContent FileContent { get; set; }
        public virtual Employee Employee { get; set; }
        public virtual ContractorDocument ContractorDocument { get; set; }
    }
}
