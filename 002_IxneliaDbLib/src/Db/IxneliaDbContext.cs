/*
 * Entity Framework 6 context that maps the application's entity sets onto a SQL Server database. A
 * static connection string is set once, and Create builds each context over a new SqlConnection
 * that the context owns and disposes along with itself. Change detection is manual, so the
 * SaveChanges override runs it before saving. OnModelCreating adds the fluent mapping that
 * conventions cannot infer: join table and key column names, cascade rules, one-to-one links,
 * indexes and a table split between File and FileContent. FindRecord and its typed wrappers load a
 * row by primary key and throw NotFoundException with an English and a Polish message when nothing
 * matches.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;
using IxneliaDbLib.Models;
using System.Data.SqlClient;
using IxneliaDbLib.Exceptions;
using System.Data.Entity.Migrations;
using System.Configuration;
using IxneliaDbLib.Models.NotMapped;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Infrastructure.Annotations;

namespace IxneliaDbLib.Db
{
    public class IxneliaDbContext : DbContext
    {
        /// <summary>
        /// Shared by every context in the process; it must hold a valid SQL Server connection
        /// string before Create is first called, and changing it affects only contexts created
        /// afterwards.
        /// </summary>
        public static string ConnectionString { get; set; }
        /// <summary>
        /// Protected, so outside code gets instances through Create or a subclass; passing true
        /// makes the context dispose the connection when the context is disposed.
        /// </summary>
        protected IxneliaDbContext(System.Data.Common.DbConnection connection) : base(connection, true)
        {
            // Lazy loading lets virtual navigation properties query the database on first access,
            // which needs the context to still be alive at that point.
            Configuration.LazyLoadingEnabled = true;
            // With automatic change detection off, edits to tracked entities are not noticed until
            // DetectChanges runs; SaveChanges below still calls it, but queries and Find do not see
            // pending property edits through the change tracker first.
            Configuration.AutoDetectChangesEnabled = false;
        }

        /// <summary>
        /// The base SaveChanges skips change detection when AutoDetectChangesEnabled is false, so
        /// without this explicit call, property edits made to tracked, non-proxy entities would be
        /// silently left out of the update.
        /// </summary>
        public override int SaveChanges()
        {
            ChangeTracker.DetectChanges();
            return base.SaveChanges();
        }

        /// <summary>
        /// Each call returns a fresh context with its own connection; callers should dispose it,
        /// which also closes that connection.
        /// </summary>
        public static IxneliaDbContext Create()
        {
            return new IxneliaDbContext(new SqlConnection(ConnectionString));
        }

        public DbSet<EmployeeOrganizationalUnit> EmployeeOrganizationalUnits { get; set; }
        public DbSet<EmployeePosition> EmployeePositions { get; set; }
        public DbSet<EmployeeType> EmployeeTypes { get; set; }
        public DbSet<EmploymentType> EmploymentTypes { get; set; }
        public DbSet<Employee> Employees { get; set; }
        public DbSet<EmployeeDistinct> EmployeeDistinct { get; set; }


        public DbSet<Machine> Machines { get; set; }
        public DbSet<MachinesGroup> MachinesGroups { get; set; }
        public DbSet<MachineSort> MachinesSorts { get; set; }
        public DbSet<MachinesType> MachinesTypes { get; set; }

        public DbSet<MachineTask> MachinesTasks { get; set; }
        public DbSet<EmployeeAuthorization> EmployeeAuthorizations { get; set; }
        public DbSet<EmployeeTraining> EmployeeTrainings { get; set; }

        public DbSet<Contractor> Contractors { get; set; }
        public DbSet<ContractorDocument> ContractorDocuments { get; set; }
        public DbSet<PaymentType> PaymentTypes { get; set; }
        public DbSet<MachineCertificate> MachineCertificates { get; set; }
        public DbSet<EmployeeMachine> EmployeesMachines { get; set; }
        public DbSet<User> Users { get; set; }
        public DbSet<UserGroup> UserGroups { get; set; }
        public DbSet<CompanyInfo> CompanyInfoes { get; set; }
        public DbSet<Currency> Currencies { get; set; }
        public DbSet<VatRate> VatRates { get; set; }


        public DbSet<Warehouse> Warehouse { get; set; }
        public DbSet<WarehouseCostCentre> WarehouseCostCentres { get; set; }
        public DbSet<WarehouseCompletedType> WarehouseCompletedTypes { get; set; }
        public DbSet<WarehouseDeliveryCostType> WarehouseDeliveryCostTypes { get; set; }
        public DbSet<WarehouseDeliveryType> WarehouseDeliveryTypes { get; set; }
        public DbSet<WarehouseDocumentIn> WarehouseDocumentsIn { get; set; }
        public DbSet<WarehouseDocumentOut> WarehouseDocumentsOut { get; set; }
        public DbSet<WarehouseOrder> WarehouseOrders { get; set; }
        public DbSet<WarehouseOrderPosition> WarehouseOrderPositions { get; set; }
        public DbSet<WarehousePart> WarehouseParts { get; set; }
        public DbSet<WarehousePartLocation> WarehousePartLocations { get; set; }
        public DbSet<WarehouseDocumentInPosition> WarehouseDocumentInPositions { get; set; }
        public DbSet<WarehouseDocumentOutPosition> WarehouseDocumentOutPositions { get; set; }
        public DbSet<WarehouseStocktackingPosition> WarehouseStocktackingPositions { get; set; }
        public DbSet<WarehouseStocktaking> WarehouseStocktakings { get; set; }
        public DbSet<WarehouseTypeOfInDoc> WarehouseTypeOfInDocs { get; set; }
        public DbSet<WarehouseTypeOfOrder> WarehouseTypeOfOrders { get; set; }
        public DbSet<WarehouseTypeOfOutDoc> WarehouseTypeOfOutDocs { get; set; }
        public DbSet<WarehouseTypeOfPart> WarehouseTypeOfParts { get; set; }
        public DbSet<WarehouseUnit> WarehouseUnits { get; set; }
        public DbSet<WarehouseChangeStockReason> WarehouseChangeStockReason { get; set; }

        /// <summary>
        /// Code reaches the repair table through this property name as written.
        /// </summary>
        public DbSet<Repair> Rapairs { get; set; }
        /// <summary>
        /// The property names here do not follow the entity type names: Location rows are reached
        /// through RepairLocations, and MachineLocation rows through Locations.
        /// </summary>
        public DbSet<Location> RepairLocations { get; set; }
        public DbSet<MachineLocation> Locations { get; set; }
        public DbSet<RepairCalcMethod> RepairCalcMethods { get; set; }
        public DbSet<RepairTypeOfRepair> RepairTypeOfRepairs { get; set; }
        public DbSet<RepairTypeOfDamage> RepairTypeOfDamages { get; set; }
        public DbSet<ActivityWorker> ActivityWorkers { get; set; }
        public DbSet<RepairUsedParts> RepairUsedParts { get; set; }
        public DbSet<TimeUnit> TimeUnits { get; set; }
        public DbSet<Review> Reviews { get; set; }
        public DbSet<ReviewTypeOfReview> ReviewTypeOfReviews { get; set; }
        public DbSet<ReviewSortOfReview> ReviewSortOfReviews { get; set; }
        public DbSet<ReviewWarranty> ReviewWarranties { get; set; }
        public DbSet<Reminder> Remindes { get; set; }
        public DbSet<ReminderType> ReminderTypes { get; set; }
        public DbSet<ReportType> ReportTypes { get; set; }
        public DbSet<ReminderStatus> ReminderStatus { get; set; }
        public DbSet<CrashReport> CrashReports { get; set; }
        public DbSet<EmployeeInspection> EmployeeInspections { get; set; }
        public DbSet<EmployeeAssortment> EmployeesAssortments { get; set; }
        public DbSet<Assortment> Assortments { get; set; }
        public DbSet<File> Files { get; set; }


        public DbSet<UserChanges> UserChanges { get; set; }

        public DbSet<EmployeeTrainingEmployees> EmployeeTrainingEmployees { get; set; }
        public DbSet<MachineToEquipment> MachineToEquipment { get; set; }
        public DbSet<MachineToTool> MachineToTool { get; set; }
        public DbSet<MachineToMachine> MachineToMachine { get; set; }

        public DbSet<Event> Events { get; set; }
        public DbSet<EventType> EventTypes { get; set; }
        public DbSet<EventUsedPart> EventUsedParts { get; set; }
        public DbSet<MachineOrderPosition> MachineOrderPositions { get; set; }

        public DbSet<MachineOrders> MachineOrders { get; set; }

        public DbSet<ControlList> ControlLists { get; set; }
        public DbSet<ControlListQuestion> Questions { get; set; }
        public DbSet<ControlListQuestionDict> QuestionsDict { get; set; }
        public DbSet<ControlListAnswer> Answers { get; set; }
        public DbSet<MachineControlList> MachineControlLists { get; set; }
        public DbSet<MachineControlListAnswer> MachineControlListAnswers { get; set; }
        public DbSet<Maintenance> Maintenences { get; set; }
        public DbSet<MachineMaintenanceAnswer> MachineMaintenanceAnswers { get; set; }
        public DbSet<MaintenanceQuestion> MaintenanceQuestions { get; set; }
        public DbSet<ApplicationSettings> ApplicationSettings { get; set; }

        public DbSet<FreeDay> FreeDays { get; set; }
        public DbSet<ReservedParts> ReservedParts { get; set; }

        public DbSet<WarehouseOrderStatus> WarehouseOrderStatus { get; set; }
        public DbSet<WarehouseEmployee> WarehouseEmployees { get; set; }
        public DbSet<MeasurementPoint> MeasurementPoints { get; set; }
        public DbSet<Measurement> Measurements { get; set; }
        public DbSet<MachineToDocument> MachineToDocuments { get; set; }
        public DbSet<ManHour> ManHours { get; set; }

        public DbSet<MachineToMaintenanceDoc> MachineToMaintenanceDoc { get; set; }
        public DbSet<CrashReportDamageDesc> CrashReportDamageDesc { get; set; }
        public DbSet<ActionType> ActionTypes { get; set; }
        /// <summary>
        /// Fully qualified because the using System directive also brings System.Action into scope,
        /// which would make the bare name ambiguous.
        /// </summary>
        public DbSet<IxneliaDbLib.Models.Action> Actions { get; set; }
        public DbSet<MachineMaintenancesAssigned> MachineMaintenancesAssigned { get; set; }
        public DbSet<MachineBackup> MachineBackups { get; set; }
        public DbSet<BackgroundJob> BackgroundJobs { get; set; }
        public DbSet<MediaType> MediaTypes { get; set; }
        public DbSet<Media> Media { get; set; }

        /// <summary>
        /// EF runs this once per context type and caches the resulting model, so changes here alter
        /// the database schema and must be matched by a migration.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // With cascade off, deleting the manufacturer does not delete its machines at database
            // level; machines that still reference it block the delete unless their reference is
            // cleared first.
            modelBuilder.Entity<Machine>()
                .HasOptional(u => u.Manufacturer)
                .WithMany(g => g.ProducedMachines)
                .WillCascadeOnDelete(false);


            // Without Map, EF would name the join table and its columns by convention; the left
            // key points at Machine, the type being configured, and the right key at Contractor.
            modelBuilder.Entity<Machine>()
            .HasMany(u => u.Contractors)
            .WithMany(g => g.Machines)
            .Map(m =>
            {
                m.MapLeftKey("MachineId");
                m.MapRightKey("ContractorId");
                m.ToTable("MachinesContractors");
            });

            // Left key is the Reminder side; this join table and the employee one below are
            // independent, so a reminder can link to machines, employees, both or neither.
            modelBuilder.Entity<Reminder>()
                .HasMany(u => u.Machines)
                .WithMany(g => g.Reminders)
                .Map(m =>
                {
                    m.MapLeftKey("ReminderId");
                    m.MapRightKey("MachineId");
                    m.ToTable("RemindersMachines");
                });

            modelBuilder.Entity<Reminder>()
                .HasMany(u => u.Employees)
                .WithMany(g => g.Reminders)
                .Map(m =>
                {
                    m.MapLeftKey("ReminderId");
                    m.MapRightKey("EmployeeId");
                    m.ToTable("RemindersEmployees");
                });

            // Optional on both ends; WithOptionalDependent makes Employee the dependent, so the
            // Employee table holds the nullable foreign key to User.
            modelBuilder.Entity<Employee>()
                .HasOptional(u => u.User)
                .WithOptionalDependent(u => u.Employee);

            // MapKey names the foreign key column when Review has no foreign key property of its
            // own, making this an independent association handled only through the navigation.
            modelBuilder.Entity<Review>()
                .HasOptional(t => t.TypeOfReview)
                .WithMany(t => t.Reviews)
                .Map(m =>
                {
                    m.MapKey("TypeOfReview_Id");
                });

            // Repair, Review and CrashReport each get their own nullable foreign key on the worker
            // rows, so a single worker row can be tied to any of them.
            modelBuilder.Entity<Repair>()
                .HasMany(r => r.WorkersDb)
                .WithOptional(a => a.Repair);

            // A non-unique index with the default name, which speeds up filtering or sorting
            // repairs by DateOfDone while still allowing many repairs to share a date.
            modelBuilder.Entity<Repair>().Property(r => r.DateOfDone).HasColumnAnnotation("Index", new IndexAnnotation(new IndexAttribute { IsUnique = false }));

            modelBuilder.Entity<Review>()
                .HasMany(r => r.WorkersDb)
                .WithOptional(a => a.Review);

            modelBuilder.Entity<CrashReport>()
                .HasMany(r => r.WorkersDb)
                .WithOptional(a => a.CrashReport);

            // Recommended and replaced parts are two separate many-to-many links, so each needs
            // its own join table even though both use the same column names.
            modelBuilder.Entity<CrashReport>()
                .HasMany(c => c.RecommendedParts)
                .WithMany(p => p.CrashReportsRecommended)
                .Map(c =>
                {
                    c.MapLeftKey("CrashReportId");
                    c.MapRightKey("WarehousePartId");
                    c.ToTable("CrashReportPartsRecommended");
                });

            modelBuilder.Entity<CrashReport>()
                .HasMany(c => c.PartsReplaced)
                .WithMany(p => p.CrashReportsReplaced)
                .Map(c =>
                {
                    c.MapLeftKey("CrashReportId");
                    c.MapRightKey("WarehousePartId");
                    c.ToTable("CrashReportPartsReplaced");
                });

            // Required makes the warehouse foreign key non-nullable, so a document cannot be saved
            // without a warehouse.
            modelBuilder.Entity<WarehouseDocumentIn>()
                .HasRequired(d => d.Warehouse);

            // Index on Stock for the in-document positions; the out-document positions get the
            // same index below.
            modelBuilder.Entity<WarehouseDocumentInPosition>().Property(e => e.Stock).HasColumnAnnotation("Index", new IndexAnnotation(new IndexAttribute()));
            modelBuilder.Entity<WarehouseDocumentInPosition>().HasRequired(p => p.Warehouse);

            modelBuilder.Entity<WarehouseDocumentOut>()
                .HasRequired(d => d.SourceWarehouse);

            modelBuilder.Entity<WarehouseDocumentOutPosition>().Property(e => e.Stock).HasColumnAnnotation("Index", new IndexAnnotation(new IndexAttribute()));
            modelBuilder.Entity<WarehouseDocumentOutPosition>().HasRequired(p => p.Warehouse);

            // Positions may exist without a stocktaking, but deleting a stocktaking removes all
            // positions that point to it through the database cascade.
            modelBuilder.Entity<WarehouseStocktaking>()
                .HasMany(s => s.Positions)
                .WithOptional(p => p.Stocktaking)
                .WillCascadeOnDelete(true);

            // Left key is the part and right key the warehouse, stored in its own join table.
            modelBuilder.Entity<WarehousePart>()
                .HasMany(p => p.WithdrawedInWarehouses)
                .WithMany(w => w.WithdrawedParts)
                .Map(m =>
                {
                    m.MapLeftKey("PartId");
                    m.MapRightKey("WarehouseId");
                    m.ToTable("WarehousePartWithdrawed");
                });

            // File and FileContent are mapped to the same Files table, which lets file metadata be
            // queried without reading the content columns; this split only works with the required
            // one-to-one link declared two lines below.
            modelBuilder.Entity<File>().ToTable("Files");
            modelBuilder.Entity<FileContent>().ToTable("Files");
            // Both ends are required and share the primary key, so a File must be saved together
            // with its FileContent row.
            modelBuilder.Entity<File>().HasRequired(f => f.FileContent).WithRequiredPrincipal();
            modelBuilder.Entity<File>().HasOptional(f => f.Employee);
            // A one-to-one link in which ContractorDocument is the dependent: its primary key is
            // also the foreign key to its File, so each file has at most one contractor document.
            modelBuilder.Entity<ContractorDocument>().HasRequired(cd => cd.Document).WithOptional(f => f.ContractorDocument);

            // These optional links leave the foreign key columns nullable; a media row may refer
            // to a repair, a review, a machine, any combination of these or none.
            modelBuilder.Entity<MediaType>().HasOptional(mt => mt.Unit);

            modelBuilder.Entity<Media>().HasOptional(m => m.Repair);
            modelBuilder.Entity<Media>().HasOptional(m => m.Review);
            modelBuilder.Entity<Media>().HasOptional(m => m.Machine);

            base.OnModelCreating(modelBuilder);
        }

        /// <summary>
        /// Find first checks entities already tracked by this context and queries the database only
        /// if none matches. The key is passed as a long, so T must have a single key of that type.
        /// Example: FindRecord&lt;User&gt;(5, "użytkownika") with no such row throws with "Cannot
        /// find record User id=5" and "Nie znaleziono użytkownika o id=5"; without a name the
        /// Polish text falls back to "rekordu".
        /// </summary>
        public T FindRecord<T>(long id, string userFriendlyTableName = null) where T : class
        {
            var record = Set<T>().Find(id);
            if (record == null)
            {
                throw new NotFoundException(string.Format("Cannot find record {0} id={1}", typeof(T).Name, id),
                    string.Format("Nie znaleziono {0} o id={1}", userFriendlyTableName ?? "rekordu", id));
            }
            return record;
        }

        /// <summary>
        /// These wrappers only supply the Polish noun for the not-found message; they look up and
        /// throw in the same way as FindRecord.
        /// </summary>
        public Warehouse FindWarehouse(long id)
        {
            return FindRecord<Warehouse>(id, "magazynu");
        }

        public User FindUser(long id)
        {
            return FindRecord<User>(id, "użytkownika");
        }

        public WarehousePart FindWarehousPart(long id)
        {
            return FindRecord<WarehousePart>(id, "części");
        }
    }
}
