using IxneliaDbLib.Models;

namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Grupy klas, podgrupy, to klaasy służą do grupowania transakcji. Między innymi przy generowaniu raportów powinno się uwzględnić grupowanie na ich podstawie
    /// </summary>
    public class Assortment : GenericModel
    {
        /// <summary>
        /// kod asortymentu (? nie wiadomo, musi róznic się od nazwy, bo jest ograniczenie na tabeli i przy wprowadzaniu wydaje informaCje, że nie są unikalne), może to być też po prostu kod-nazwa dlatego, że bez niego nie można wprowadzić nowego asortymentu, ale o tym można zapomnieć na etapie UI
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// Nazwa asortymentu
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Opis asortymentu
        /// </summary>
        public string Comments { get; set; }
        /// <summary>
        /// Domyślna jednostka magazynowa
        /// </summary>
        public virtual WarehouseUnit DefaultUnit { get; set; }
    }
}
