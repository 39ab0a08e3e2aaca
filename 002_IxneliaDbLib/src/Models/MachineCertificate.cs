namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Certyfikat maszyny
    /// </summary>
    public class MachineCertificate : GenericModel
    {
    }
}
