/*
 * Keeps one reminder per outgoing warehouse document that lists parts whose stock fell below the
 * minimum. AddOrUpdateStockLevelReminder looks up the warehouse reminder type and any reminder
 * already linked to the document. It fills that reminder, or a new one, through
 * MapStockLevelsToReminder, and then saves. Add and Update only stamp dates and stage the entity,
 * so they rely on a later SaveChanges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxneliaDbLib.Db;
using IxneliaDbLib.Models;
using IxneliaDbLib.Models.NotMapped;

namespace IxneliaDbLib.Services.Reminder
{
    public class LibReminderService
    {
        private IxneliaDbContext _dbContext;

        public LibReminderService(IxneliaDbContext dbContext)
        {
            _dbContext = dbContext;
        }

        /// <summary>
        /// Add or updates reminder for document out reminding about not enough parts on warehouse
        /// Connects with tooLowParts
        /// </summary>
        public void AddOrUpdateStockLevelReminder(
            WarehouseDocumentOut documentOut, 
            List<PartStock> tooLowParts, 
            Models.User loggedUser)
        {
            Models.Reminder reminder = null;
            bool creatingMode = false;

            // If no reminder type with the ReminderType.Warehouse name exists, no existing
            // reminder is searched and a new reminder is always created.
            ReminderType reminderType = _dbContext.ReminderTypes.FirstOrDefault(t => t.Name == ReminderType.Warehouse);
            if (reminderType != null)
            {
                // The match is on reminder type and related object id equal to documentOut.Id, so
                // repeated calls for the same document reuse one reminder instead of stacking new
                // ones.
                reminder = _dbContext.Remindes.FirstOrDefault(r => 
                r.ReminderType.Id == reminderType.Id
                && r.IdRelatedObject != null
                && r.IdRelatedObject == documentOut.Id);
            }

            if (reminder == null)
            {
                reminder = new Models.Reminder();
                creatingMode = true;
            }
            

            // Mapping runs for new and existing reminders alike, so an update overwrites every
            // mapped field, including EventDate and DateOfAdded.
            MapStockLevelsToReminder(reminder, documentOut, tooLowParts, loggedUser);
            if (creatingMode)
            {
                Add(reminder);
            }
            else
            {
                Update(reminder);
            }

            // Add and Update only change the context, and this call is what writes the reminder to
            // the database.
            _dbContext.SaveChanges();
        }

        /// <summary>
        /// DateOfAdded is set again after mapping, and the reminder is registered with the context;
        /// nothing is saved here.
        /// </summary>
        public void Add(Models.Reminder reminder)
        {
            reminder.DateOfAdded = DateTime.Now;
            reminder.LastChange = DateTime.Now;
            _dbContext.Remindes.Add(reminder);
        }

        /// <summary>
        /// Only LastChange is stamped; the reminder is expected to be tracked already by the same
        /// context that loaded it.
        /// </summary>
        public void Update(Models.Reminder reminder)
        {
            reminder.LastChange = DateTime.Now;
        }

        /// <summary>
        /// Sets up reminder for client
        /// Uses tooLowParts
        /// </summary>
        private void MapStockLevelsToReminder(
            Models.Reminder reminder, 
            WarehouseDocumentOut documentOut, 
            List<PartStock> tooLowParts,
            Models.User loggedUser)
        {
            reminder.EventDate = DateTime.Now;
            reminder.DateOfAdded = DateTime.Now;
            reminder.IdRelatedObject = documentOut.Id;
            reminder.ReminderType = _dbContext.ReminderTypes
                .FirstOrDefault(t => t.Name == ReminderType.Warehouse);
            // loggedUser must be non-null; the reminder is addressed to that user's employee.
            reminder.RecivingEmployee = loggedUser.Employee;
            reminder.RemindDaysEarlier = 0;
            
            // generate list of parts that is too low
            string tooLowPartsList = "Został przekroczony minimalny stan magazynowy na " + (
                tooLowParts.Count == 1 ? "części:" : "częściach:"
            );
            foreach (var tooLowPart in tooLowParts)
            {
                // One line per part with the shortfall; for example, a minimal stock of 10 and an
                // available stock of 4 gives "o 6 szt". The header uses the singular only when
                // exactly one part is passed.
                string minusPartsItemString = $"{tooLowPart.PartCode} {tooLowPart.PartName} o {tooLowPart.PartMinimalStock - tooLowPart.PartStockAvailable} szt";

                tooLowPartsList = String.Join("\n", new string[] {
                    tooLowPartsList, minusPartsItemString
                });
            }
            reminder.EventDesc = tooLowPartsList;
        }
    }
}
