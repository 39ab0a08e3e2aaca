/*
 * Dictionary entry that can be hidden; IsActive is the unstored negation of IsHidden.
 */
namespace IxneliaDbLib.Models
{
    public class HideableDictionary: Dictionary
    {
        public bool IsHidden { get; set; }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public bool IsActive { get => !IsHidden; }
    }
}
