/*
 * Dictionary entry for crash report damage descriptions, with nothing beyond the Dictionary base.
 */
namespace IxneliaDbLib.Models
{
    public class CrashReportDamageDesc : Dictionary
    {
    }
}
