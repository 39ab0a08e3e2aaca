/*
 * Entity for one question on a control list: its position number, question content, description
 * and a link back to the owning ControlList, exposed through IQuestion.
 */
using System.Collections.Generic;
using IxneliaDbLib.Models;
using IxneliaDbLib.Models.NotMapped;

namespace IxneliaDbLib.Models
{
    public class ControlListQuestion : GenericModel, IQuestion
    {
        public long posNum { get; set; }

        public string QuestionContent { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Lista kontrolna z której pochodzi pytanie
        /// </summary>
        public virtual ControlList List { get; set; }
    }
}
