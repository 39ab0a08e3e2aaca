using System.ComponentModel.DataAnnotations.Schema;
using IxneliaDbLib.Helpers;
using IxneliaDbLib.Models;

namespace IxneliaDbLib.Models
{
    /// <summary>
    /// pracownik wykonujący czynnośc.
    /// Ad entity CrashReportWorker - We reuse ActivityWorker type, ''
    /// </summary>
    public class ActivityWorker : GenericModel
    {
        public ActivityWorker()
        {
        }

        /// <summary>
        /// Copy constructor. Hourly goes through its setter, so the encoded text is produced again.
        /// CrashReport is not copied.
        /// </summary>
        public ActivityWorker(ActivityWorker worker)
        {
            this.AdditionalMoney = worker.AdditionalMoney;
            this.Cost = worker.Cost;
            this.DaysOfWork = worker.DaysOfWork;
            this.Employee = worker.Employee;
            this.Hourly = worker.Hourly;
            this.HoursOfWork = worker.HoursOfWork;
            this.IsAddedToCosts = worker.IsAddedToCosts;
            this.MinutesOfWork = worker.MinutesOfWork;
            this.Review = worker.Review;
            this.Repair = worker.Repair;
        }

        /// <summary>
        /// Kwota zapłaty
        /// </summary>
        public decimal? AdditionalMoney { get; set; }
        /// <summary>
        /// Czy ujmować w totalu kosztów
        /// </summary>
        public bool IsAddedToCosts { get; set; }
        /// <summary>
        /// Koszt wykonania podzielony przez 60. W kontekście roboczogodziny wystarczy wiedzieć, że jest to koszt minuty pracy pracownika
        /// </summary>
        public string HourlyEncrypted { get; set; }

        /// <summary>
        /// Pracownik którzy wykonywał pracę
        /// </summary>
        public virtual Employee Employee { get; set; }
        /// <summary>
        /// Wizyta
        /// </summary>
        public virtual Review Review { get; set; }
        /// <summary>
        /// Naprawa
        /// </summary>
        public virtual Repair Repair { get; set; }
         /// <summary>
         /// Crash Report
         /// </summary>
        public virtual CrashReport CrashReport { get; set; }

        /// <summary>
        /// Koszt wykonania podzielony przez 60. W kontekście roboczogodziny wystarczy wiedzieć, że jest to koszt minuty pracy pracownika
        /// </summary>
        [NotMapped]
        public decimal Hourly
        {
            // Only the encoded string is stored. This property converts on every access.
            get { return Obfuscator.DeobfuscateDecimal(HourlyEncrypted); }
            set { HourlyEncrypted = Obfuscator.ObfuscateDecimal(value); }
        }

        /// <summary>
        /// Koszt wykonania
        /// </summary>
        public decimal Cost
        {
            get
            {
                // Recomputed only when an Employee is set. Otherwise the last stored value is
                // returned. For example, 1 day, 2 hours and 30 minutes at Hourly 10 gives
                // 240+20+5=265.00.
                if (Employee != null)
                    _cost = decimal.Round(DaysOfWork * 24 * Hourly +
                                          HoursOfWork * Hourly +
                                          MinutesOfWork * Hourly / 60, 2);
                return _cost;
            }
            set
            {
                // The assigned value is ignored. The cost is always computed from the work time
                // and Hourly.
                if (Employee != null)
                    _cost = decimal.Round(DaysOfWork * 24 * Hourly +
                                          HoursOfWork * Hourly +
                                          MinutesOfWork * Hourly / 60, 2);
            }
        }

        /// <summary>
        /// InformaCja, ile zajęła czynność
        /// </summary>
        [NotMapped]
        public string TimeOfWork
        {
            get
            {
                return GetTimeAsString(DaysOfWork, HoursOfWork, MinutesOfWork);
            }
        }

        private decimal _cost;

        /// <summary>
        /// Czas pracy w godzinach (uwaga! jeden mnożnik wspolny dla godzin i minut - 60 minut to tyle samo co 1 godzina)
        /// </summary>
        public int HoursOfWork { get; set; }
        
        /// <summary>
        /// Czas pracy w dniach
        /// </summary>
        public int DaysOfWork { get; set; }

        /// <summary>
        /// Czas pracy w minutach (uwaga! jeden mnożnik wspolny dla godzin i minut - 60 minut to tyle samo co 1 godzina)
        /// </summary>
        public int MinutesOfWork { get; set; }
    }
}
