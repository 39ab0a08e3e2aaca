namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Grupa użytkowników
    /// </summary>
    public class UserGroup : GenericModel
    {
        /// <summary>
        /// Różne od 0: członkowie grupy mają dostęp do wszystkich magazynów
        /// </summary>
        public virtual int AccessToAllWarehouses { get; set; }
    }
}
