using IxneliaDbLib.Models;
using IxneliaDbLib.Models.NotMapped;

namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Zawiera pytania do listy kontrolnej
    /// </summary>
    public class ControlListQuestionDict : GenericModel
    {
        /// <summary>
        /// A dictionary entry of question text with its position number.
        /// </summary>
        public long posNum { get; set; }

        public string QuestionContent { get; set; }
    }
}
