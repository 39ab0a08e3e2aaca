/*
 * Dictionary entry for currencies; it only inherits the Dictionary fields.
 */
namespace IxneliaDbLib.Models
{
    public class Currency : Dictionary
    {
    }
}
