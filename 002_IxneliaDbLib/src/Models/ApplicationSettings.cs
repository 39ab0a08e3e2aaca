using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using IxneliaDbLib.Models;

namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Ustawienia generalne Ixnelia
    /// </summary>
    public class ApplicationSettings : GenericModel
    {
        /// <summary>
        /// Nazwa firmy
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Ulica i numer
        /// </summary>
        public string StreetAndNumber { get; set; }
        /// <summary>
        /// Kod pocztowy
        /// </summary>
        public string PostalCode { get; set; }
        /// <summary>
        /// Miasto
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// Telefon
        /// </summary>
        public string Phone { get; set; }

        /// <summary>
        /// Strona www
        /// </summary>
        public string WebSite { get; set; }

        /// <summary>
        /// Adres e-mail
        /// </summary>
        public string Email { get; set; }
        /// <summary>
        /// NIP
        /// </summary>
        public string NIP { get; set; }
        /// <summary>
        /// REGON
        /// </summary>
        public string Regon { get; set; }
        /// <summary>
        /// KRS
        /// </summary>
        public string KRS { get; set; }
        /// <summary>
        /// Wysokość kapitału zakładowego
        /// </summary>
        public string ShareCapital { get; set; }
        /// <summary>
        /// Sąd Rejestrowy
        /// </summary>
        public string RegionalCourt { get; set; }

        /// <summary>
        /// Nazwa firmy dostarczającej towar
        /// </summary>
        public string DeliveryCompanyName { get; set; }
        /// <summary>
        /// Ulica firmy dostarczającej towar
        /// </summary>
        public string DeliveryCompanyStreet { get; set; }
        /// <summary>
        /// Miasto firmy dostarczającej towar
        /// </summary>
        public string DeliveryCompanyCity { get; set; }
        /// <summary>
        /// Treść wstawiana na początku zlecenia magazynowego
        /// </summary>
        public String BeginingOfOrder { get; set; }
        /// <summary>
        /// Treść wstawiana na początku zlecenia serwisowego
        /// </summary>
        public String BeginingOfRequest { get; set; }
        /// <summary>
        /// Domyślna ilość dni minimalnego przypomnienia o naprawie
        /// </summary>
        public int DefaultReminderDays { get; set; }
        /// <summary>
        /// ile wcześniej, niż zostało zaplanowane zakończenie naprawy, należy wysłać przypomnienie
        /// </summary>
        public int DefaultMonthsEarlier { get; set; }
        /// <summary>
        /// ile później, niż zostało zaplanowane zakończenie naprawy, należy wysłać przypomnienie
        /// </summary>
        public int DefaultMonthsLater { get; set; }
        /// <summary>
        /// ogólne pole do wykorzystania, getter
        /// </summary>
        public string UndefiniedFiledI { get; set; }
        /// <summary>
        /// ogólne pole do wykorzystania, getter
        /// </summary>
        public string UndefiniedFiledII { get; set; }
        /// <summary>
        /// ogólne pole do wykorzystania, getter
        /// </summary>
        public string UndefiniedFiledIII { get; set; }
        /// <summary>
        /// Nazwa pola Nie zdefiniowane numer I w maszynie
        /// </summary>
        public string MachineFieldI { get; set; }
        /// <summary>
        /// Nazwa pola Nie zdefiniowane numer II w maszynie
        /// </summary>
        public string MachineFieldII { get; set; }
        /// <summary>
        /// Nazwa pola Nie zdefiniowane numer I dla części magazynowych
        /// </summary>
        public string PartFieldI { get; set; }
        /// <summary>
        /// Nazwa pola Nie zdefiniowane numer II dla części magazynowych
        /// </summary>
        public string PartFieldII { get; set; }
        /// <summary>
        /// Nazwa pola Nie zdefiniowane numer I w zleceniach
        /// </summary>
        public string OrderFieldI { get; set; }
        /// <summary>
        /// Name of the undefined field number II in orders, paired with OrderFieldI.
        /// </summary>
        public string OrderFieldII { get; set; }
        /// <summary>
        /// Name of the undefined field number III in orders.
        /// </summary>
        public string OrderFieldIII { get; set; }
        /// <summary>
        /// Display name of the planned repair date field.
        /// </summary>
        public string PlannedDateOfRepairFieldName { get; set; }
        /// <summary>
        /// Domyślne centrum kosztów (np. nazwa firmy)
        /// </summary>
        public string CentreOfCosts { get; set; }
        /// <summary>
        /// Czy Centrum kosztów ma być wymagane przy epsocie części na naprawę
        /// </summary>
        public bool IsCentreOfCostsRequired { get; set; }
        /// <summary>
        /// Czy blokować wpisywanie czasu naprawy w sobotę
        /// </summary>
        public bool IsSaturdayFree { get; set; }
        /// <summary>
        /// Czy blokować wpisywanie czasu naprawy w niedzielę
        /// </summary>
        public bool IsSundayFree { get; set; }
        /// <summary>
        /// Zawiera listę dni wolnych. Należy edytować funkcję bazodanową IS_FREE_DAY po jakiejkolwiek zmianie tej listy
        /// </summary>
        public List<FreeDay> FreeDays { get; set; }
        /// <summary>
        /// Plik (obrazek) zawierający logo firmy
        /// </summary>
        public virtual File Image { get; set; }
        /// <summary>
        /// Kolor informujący o liście czynności do wykonania
        /// </summary>
        public int ColourToDo { get; set; }
        /// <summary>
        /// Kolor informujący o liście czynności do potwierdzenia
        /// </summary>
        public int ColourToConfirm { get; set; }
        /// <summary>
        /// Kolor informujący o przekroczeniu minimalnego stanu magazynowego
        /// </summary>
        public int ColourBelowMinimalStock { get; set; }
        /// <summary>
        /// Kolor informujący o przekroczeniui krytycznego stanu magazynowego
        /// </summary>
        public int ColourBelowCriticalStock { get; set; }
        /// <summary>
        /// Kolor informujący o tym, że maszyna w ostatnio zarejestrowanym cyklu produkcji i obsługi jest w naprawie
        /// </summary>
        public int ColourMachineInRepair { get; set; }
        /// <summary>
        /// Czas (w godzinach) od maksymalnego przestoju do uznania przestoju maszyny za niski
        /// </summary>
        public int MaxDowntimeLow { get; set; }
        /// <summary>
        /// Czas (w godzinach) od maksymalnego przestoju do uznania przestoju maszyny za średni
        /// </summary>
        public int MaxDowntimeMedium { get; set; }
        /// <summary>
        /// Czas (w godzinach) od maksymalnego przestoju do uznania przestoju maszyny za wysoki
        /// </summary>
        public int MaxDowntimeHigh { get; set; }
        /// <summary>
        /// Nazwa pola Nie zdefiniowane numer I w pozycjach zlecenia magazynowego
        /// </summary>
        public string PartOutPosUndefiniedFieldI { get; set; }
        /// <summary>
        /// Nazwa pola Nie zdefiniowane numer II w pozycjach zlecenia magazynowego
        /// </summary>
        public string PartOutPosUndefiniedFieldII { get; set; }
        /// <summary>
        /// Data czasowo blokująca uruchamianie programu
        /// </summary>
        public DateTime? BlockRunIxneliaUntil { get; set; }
        /// <summary>
        /// Opóźnienie wyświetlanie okna blokady (w sekundach), ostrzegającego o zbliżającym wyłączeniu
        /// </summary>
        public int? BlockRunDelaySeconds { get; set; }
        /// <summary>
        /// Nazwa pola niezdefiniowanego w wizycie
        /// </summary>
        public String ReviewField1 { get; set; }
        /// <summary>
        /// Nazwa pola niezdefiniowanego w naprawie
        /// </summary>
        public String RepairField1 { get; set; }
        /// <summary>
        /// Określa, czy blokować ustawienia w oknie roboczogodzin
        /// </summary>
        public bool ManHoursBlockSettings { get; set; }
        /// <summary>
        /// Umożliwia zmianę zakresu wyświetlania danych w oknie roboczogodzin
        /// </summary>
        public String ManHoursDateScale { get; set; }
        /// <summary>
        /// Data rozpoczęcia wyświetlania danych w oknie roboczogodzin
        /// </summary>
        public DateTime? ManHoursStartDate { get; set; }
        /// <summary>
        /// liczba miesięcy, które będą wyświetlane w oknie roboczogodzin
        /// </summary>
        public int? ManHoursMonthCount { get; set; }
        /// <summary>
        /// Określa rodzaj danych w oknie roboczogodzin
        /// </summary>
        public ManHoursDataMode ManHoursDataMode { get; set; }
        /// <summary>
        /// Kolumna Country w tabeli ApplicationSettings
        /// </summary>
        public string Country { get; set; }
        /// <summary>
        /// Kolumna TaxOfficeCode w tabeli ApplicationSettings
        /// </summary>
        public string TaxOfficeCode { get; set; }
        /// <summary>
        /// Kolumna Province w tabeli ApplicationSettings
        /// </summary>
        public string Province { get; set; }
        /// <summary>
        /// Kolumna District w tabeli ApplicationSettings
        /// </summary>
        public string District { get; set; }
        /// <summary>
        /// Kolumna Community w tabeli ApplicationSettings
        /// </summary>
        public string Community { get; set; }
        /// <summary>
        /// Kolumna Post w tabeli ApplicationSettings
        /// </summary>
        public string Post { get; set; }
    }
}
