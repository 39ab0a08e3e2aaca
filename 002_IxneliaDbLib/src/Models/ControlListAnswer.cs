using IxneliaDbLib.Models;

namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Odpowiedź 
    /// </summary>
    public class ControlListAnswer : GenericModel
    {
        /// <summary>
        /// Odpowiedź na pytanie
        /// </summary>
        public string AnswerContent { get; set; }
    }
}
