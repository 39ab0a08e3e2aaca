using System.ComponentModel.DataAnnotations.Schema;
using IxneliaDbLib.Models;

namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Czesci uzyte podczas naprawy
    /// </summary>
    public class RepairUsedParts : GenericModel
    {

        /// <summary>
        /// Recomputed on every read of Price, so a value set earlier is overwritten.
        /// </summary>
        private decimal _price;
        /// <summary>
        /// ilosc uzyta
        /// </summary>
        public decimal Amount { get; set; }
        /// <summary>
        /// Cena, po której to część została sprzedana klientowi, 
        /// aktualizowana po zapisaniu zlecenia
        /// </summary>
        public decimal UnitPrice { get; set; }

        /// <summary>
        /// Czy jest ujęta w kalkulacji kosztów.
        /// Potrzebne w szczególności w fakturach sprzedaży
        /// </summary>
        public bool IsAddedToCosts { get; set; }


        /// <summary>
        /// Zwraca jednostkę z tabeli magazynowej.
        /// </summary>
        [NotMapped]
        public virtual WarehouseUnit Unit
        {
            get
            {
                // The unit is taken from the part and is null when no part is set.
                if (Part == null)
                {
                    return null;
                }

                return Part.Unit;
            }
        }

        private WarehouseDocumentOut _warehouseDocumentOut;
        private bool _shouldGenerateDocOut;

        /// <summary>
        /// Pracownik, którym była dokonana wymiana części
        /// </summary>
        public virtual Employee Employee { get; set; }

        /// <summary>
        /// czesc magazynowa
        /// </summary>
        public virtual WarehousePart Part { get; set; }

        /// <summary>
        /// zlecenie serwisowe
        /// </summary>
        public virtual Repair Repair { get; set; }

        /// <summary>
        /// szczegółowa wizyta
        /// </summary>
        public virtual Review Review { get; set; }

        /// <summary>
        /// Magazyn z ktorego uzyto tej czesci
        /// </summary>
        public virtual Warehouse Warehouse { get; set; }

        /// <summary>
        /// powstajacy dokument rozchodowy
        /// </summary>
        public virtual WarehouseDocumentOut DocumentOut
        {
            get
            {
                return _warehouseDocumentOut;
            }

            set
            {
                _warehouseDocumentOut = value;
                // Assigning a document turns generation on, and assigning null turns it off. The
                // property change is not raised here.
                _shouldGenerateDocOut = _warehouseDocumentOut != null;
            }
        }

        /// <summary>
        /// Cena uzytych czesci
        /// </summary>
        public decimal Price
        {
            get
            {
                // The price is derived. For example, an amount of 2.5 at a unit price of 4 gives
                // 10.
                _price = Amount * UnitPrice;
                return _price;
            }

            set
            {
                _price = value;
            }
        }

        /// <summary>
        /// Czy tworzony ma być dokument rozchodowy
        /// </summary>
        [NotMapped]
        public bool ShouldGenerateDocOut
        {
            get
            {
                return _shouldGenerateDocOut;
            }

            set
            {
                _shouldGenerateDocOut = value;
                // Only this setter notifies bound views.
                RaisePropertyChanged("ShouldGenerateDocOut");
            }
        }
    }
}
