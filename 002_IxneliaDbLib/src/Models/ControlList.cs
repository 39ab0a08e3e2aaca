using System.Collections.Generic;
using IxneliaDbLib.Models;

namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Lista kontrolna
    /// </summary>
    public class ControlList : GenericModel
    {
        /// <summary>
        /// The list is created up front so that new instances never expose a null Questions.
        /// </summary>
        public ControlList()
        {
            Questions = new List<ControlListQuestion>();
        }

        /// <summary>
        /// Tytuł listy kontrolnej ;) ułatwia odróżnienie poszczególnych list
        /// </summary>
        public string Title { get; set; }


        /// <summary>
        /// Pytania w danej listy kontrolnej
        /// </summary>
        public virtual List<ControlListQuestion> Questions { get; set; }
    }
}
