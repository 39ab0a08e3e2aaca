/*
 * Shared shape for question objects: position number, content text and description.
 */
namespace IxneliaDbLib.Models.NotMapped
{
    public interface IQuestion
    {
        long posNum { get; set; }
        string QuestionContent { get; set; }
        string Description { get; set; }
    }
}
