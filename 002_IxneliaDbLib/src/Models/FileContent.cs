namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Zawartość pliku, w tabeli Files
    /// </summary>
    public class FileContent : GenericModel
    {
        public byte[] Content { get; set; }
    }
}
