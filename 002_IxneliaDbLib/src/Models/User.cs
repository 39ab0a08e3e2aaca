namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Użytkownik programu
    /// </summary>
    public class User : GenericModel
    {
        public virtual bool IsAdmin { get; set; }
        /// <summary>
        /// Różne od 0: dostęp do wszystkich magazynów
        /// </summary>
        public virtual int AccessToAllWarehouses { get; set; }
        public virtual UserGroup UserGroup { get; set; }
        public virtual Employee Employee { get; set; }
    }
}
