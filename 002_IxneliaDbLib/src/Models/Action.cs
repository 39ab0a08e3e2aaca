using System;
using IxneliaDbLib.Models;

namespace IxneliaDbLib.Models
{
    /// <summary>
    /// Podstawowa czynnosc konserwacyjna
    /// </summary>
    public class Action : GenericModel
    {
        /// <summary>
        /// maszyna, na ktorej ma sie wykonywac czynnosc
        /// </summary>
        public virtual Machine Machine { get; set; }

        /// <summary>
        /// typ czynnosci, czyli co nalezy zrobic np smarowanie
        /// </summary>
        public virtual ActionType ActionType { get; set; }
        /// <summary>
        /// Czy czynnosc ma sie powtazac, czy bedzie jednorazowa
        /// </summary>
        public bool? Periodic { get; set; }
        /// <summary>
        /// co ile wykonywac ta czynnosc
        /// </summary>
        public int Frequency { get; set; }
        /// <summary>
        /// od ilu m-h, lub dni rozpoczynac przypominac
        /// </summary>
        public int ReminderFrom { get; set; }
        /// <summary>
        /// Do ilu m-h trwa okres przypominania
        /// </summary>
        public int ReminderTo { get; set; }
        /// <summary>
        /// czy czynnosc przypisuje sie potem do RoomToDo
        /// </summary>
        public bool? ToDo { get; set; }
        /// <summary>
        /// flaga wykorzystywana przy generowaniu czynnosci na odstawie szablonow
        /// </summary>
        public bool? AutoGen { get; set; }
        public String Description { get; set; }

        /// <summary>
        /// sprawdza, czy sprawdzana wartosc mieści się w zakresie od ReminderFrom do ReminderTo
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool isInRange(float value)
        {
            // The fractional part is truncated, so 89.9 counts as 89.
            int localValue = (int)value;
            if (Periodic == true)
            {
                // Int modulo by Frequency throws when Frequency is 0.
                localValue = (int)value % Frequency;
                if (localValue >= ReminderFrom && localValue <= ReminderTo)
                {
                    return true;
                }

                // The second check covers a window that extends past one period. For example, with
                // Frequency 100, From 90 and To 110, a value of 205 gives 5, and 5+100=105 is in
                // range.
                if (localValue + Frequency >= ReminderFrom && localValue + Frequency <= ReminderTo)
                {
                    return true;
                }
            }
            else
            {
                if (localValue >= ReminderFrom && localValue <= ReminderTo)
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// pobiera aktualny poczatek przedizialu upomnien
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public int getCurrentFrom(float value)
        {
            // Outside the window, the value itself is returned, truncated.
            if (!isInRange(value))
                return (int)value;
            if (Periodic == true)
            {
                // magiczna formula ;D
                // pierwsze dzielenie jest wazne, ze wzgledu na to, ze w programie wartosci sa liczone od 0
                return (int)Math.Floor((value - ReminderFrom) / Frequency) * Frequency + ReminderFrom;
            }

            return ReminderFrom;
        }

        /// <summary>
        /// pobiera aktualy koniec przedizalu upomnien
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public int getCurrentTo(float value)
        {
            if (!isInRange(value))
                return (int)value;
            if (Periodic == true)
            {
                // The same period as getCurrentFrom, with ReminderTo. The example gives 210.
                return (int)Math.Floor((value - ReminderFrom) / Frequency) * Frequency + ReminderTo;
            }

            return ReminderTo;
        }

        /// <summary>
        /// sprawdza, czy spawdzana wartosc zawiera się w wybranym przedizale
        /// </summary>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        /// <returns></returns>
        public bool isSameRange(float value1, float value2)
        {
            // Only ReminderFrom and ReminderTo are compared. Frequency and periodicity are
            // ignored.
            if (value1 == value2)
                return true;
            if (value1 > value2 && value2 >= ReminderFrom)
            {
                return true;
            }

            if (value1 < value2 && value2 <= ReminderTo)
            {
                return true;
            }

            return false;
        }

        public override string GetDisplayName()
        {
            // Returns an empty string unless both the type and the machine are set.
            if (ActionType == null || Machine == null)
                return "";
            return string.Join(" ", ActionType.GetDisplayName(), Machine.GetDisplayName());
        }
    }
}
