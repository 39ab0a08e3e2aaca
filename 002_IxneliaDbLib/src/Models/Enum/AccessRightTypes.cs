/*
 * Access-right levels as integer codes, rising from Brak at zero to Usuwanie at 400.
 */
namespace IxneliaDbLib.Models.Enum
{
    public enum AccessRightTypes
    {
        Brak = 0,
        Przegladanie = 100,
        Dodawanie = 150,
        Edycja = 200,
        EdycjaDodawanie = 300,
        Usuwanie = 400
    }
}
