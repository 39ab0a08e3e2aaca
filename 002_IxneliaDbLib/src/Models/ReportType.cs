/*
 * Dictionary entry for report types; it adds no members of its own.
 */
namespace IxneliaDbLib.Models
{
    public class ReportType : Dictionary
    {
    }
}
