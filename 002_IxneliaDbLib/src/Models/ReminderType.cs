/*
 * Dictionary entry for reminder types, with static settable names for the built-in types.
 * BuildinTypes copies those name values when the class initializes, so reassigning one of the
 * static fields later does not change the list.
 */
using System.Collections.Generic;

namespace IxneliaDbLib.Models
{
    public class ReminderType : Dictionary
    {
        public static string Repairs = "Naprawy";
        public static string Reviews = "Przeglądy";
        public static string CrashReports = "Zgłoszenie naprawy/przeglądu";
        public static string Measurements = "Pomiary elektryczne";
        public static string Machines = "Maszyny";
        public static string Warehouse = "Magazyn";
        public static string Trainings = "Szkolenia";
        public static string Events = "Zdarzenie";
        public static string MachineBackup = "Kopia zapasowa maszyny";
        public static List<string> BuildinTypes = new List<string>() { Repairs, Reviews, CrashReports, Measurements, Machines, Warehouse, Events, MachineBackup};
    }
}
