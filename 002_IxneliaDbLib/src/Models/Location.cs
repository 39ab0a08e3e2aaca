/*
 * Dictionary entry for locations; it only inherits the Dictionary fields.
 */
namespace IxneliaDbLib.Models
{
    public class Location : Dictionary
    {
    }
}
