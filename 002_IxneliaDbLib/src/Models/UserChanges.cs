namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Zmiana wprowadzona przez użytkownika
    /// </summary>
    public class UserChanges : GenericModel
    {
    }
}
