-- Tables of the database that the REST program reads and writes, with the columns that
-- Entity Framework maps for IxneliaDbContext's model. Batches are separated by GO lines.

CREATE TABLE [dbo].[ApplicationSettings] (
    [Id] [bigint] IDENTITY(1,1) NOT NULL,
    [Name] [nvarchar](max) NULL,
    [StreetAndNumber] [nvarchar](max) NULL,
    [PostalCode] [nvarchar](max) NULL,
    [City] [nvarchar](max) NULL,
    [Phone] [nvarchar](max) NULL,
    [WebSite] [nvarchar](max) NULL,
    [Email] [nvarchar](max) NULL,
    [NIP] [nvarchar](max) NULL,
    [Regon] [nvarchar](max) NULL,
    [KRS] [nvarchar](max) NULL,
    [ShareCapital] [nvarchar](max) NULL,
    [RegionalCourt] [nvarchar](max) NULL,
    [DeliveryCompanyName] [nvarchar](max) NULL,
    [DeliveryCompanyStreet] [nvarchar](max) NULL,
    [DeliveryCompanyCity] [nvarchar](max) NULL,
    [BeginingOfOrder] [nvarchar](max) NULL,
    [BeginingOfRequest] [nvarchar](max) NULL,
    [DefaultReminderDays] [int] NOT NULL,
    [DefaultMonthsEarlier] [int] NOT NULL,
    [DefaultMonthsLater] [int] NOT NULL,
    [UndefiniedFiledI] [nvarchar](max) NULL,
    [UndefiniedFiledII] [nvarchar](max) NULL,
    [UndefiniedFiledIII] [nvarchar](max) NULL,
    [MachineFieldI] [nvarchar](max) NULL,
    [MachineFieldII] [nvarchar](max) NULL,
    [PartFieldI] [nvarchar](max) NULL,
    [PartFieldII] [nvarchar](max) NULL,
    [OrderFieldI] [nvarchar](max) NULL,
    [OrderFieldII] [nvarchar](max) NULL,
    [OrderFieldIII] [nvarchar](max) NULL,
    [PlannedDateOfRepairFieldName] [nvarchar](max) NULL,
    [CentreOfCosts] [nvarchar](max) NULL,
    [IsCentreOfCostsRequired] [bit] NOT NULL,
    [IsSaturdayFree] [bit] NOT NULL,
    [IsSundayFree] [bit] NOT NULL,
    [ColourToDo] [int] NOT NULL,
    [ColourToConfirm] [int] NOT NULL,
    [ColourBelowMinimalStock] [int] NOT NULL,
    [ColourBelowCriticalStock] [int] NOT NULL,
    [ColourMachineInRepair] [int] NOT NULL,
    [MaxDowntimeLow] [int] NOT NULL,
    [MaxDowntimeMedium] [int] NOT NULL,
    [MaxDowntimeHigh] [int] NOT NULL,
    [PartOutPosUndefiniedFieldI] [nvarchar](max) NULL,
    [PartOutPosUndefiniedFieldII] [nvarchar](max) NULL,
    [BlockRunIxneliaUntil] [datetime] NULL,
    [BlockRunDelaySeconds] [int] NULL,
    [ReviewField1] [nvarchar](max) NULL,
    [RepairField1] [nvarchar](max) NULL,
    [ManHoursBlockSettings] [bit] NOT NULL,
    [ManHoursDateScale] [nvarchar](max) NULL,
    [ManHoursStartDate] [datetime] NULL,
    [ManHoursMonthCount] [int] NULL,
    [ManHoursDataMode] [int] NOT NULL,
    [Country] [nvarchar](max) NULL,
    [TaxOfficeCode] [nvarchar](max) NULL,
    [Province] [nvarchar](max) NULL,
    [District] [nvarchar](max) NULL,
    [Community] [nvarchar](max) NULL,
    [Post] [nvarchar](max) NULL,
    [Image_Id] [bigint] NULL,
    CONSTRAINT [PK_dbo.ApplicationSettings] PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[Contractors] (
    [Id] [bigint] IDENTITY(1,1) NOT NULL,
    [Code] [nvarchar](max) NULL,
    [Name] [nvarchar](max) NULL,
    [Producer] [bit] NULL,
    [Technician] [bit] NULL,
    [Seller] [bit] NULL,
    [Inspector] [bit] NULL,
    [Distributor] [bit] NULL,
    [Insurer] [bit] NULL,
    [LeasingCompany] [bit] NULL,
    [ClientNumber] [nvarchar](max) NULL,
    [PaymentDate] [int] NULL,
    [Address] [nvarchar](max) NULL,
    [Phone] [nvarchar](max) NULL,
    [Fax] [nvarchar](max) NULL,
    [Email] [nvarchar](max) NULL,
    [ContactPerson] [nvarchar](max) NULL,
    [Nip] [nvarchar](max) NULL,
    [Regon] [nvarchar](max) NULL,
    [Krs] [nvarchar](max) NULL,
    [DistrictCourt] [nvarchar](max) NULL,
    [ShareCapital] [nvarchar](max) NULL,
    [Description] [nvarchar](max) NULL,
    [DocumentsTree] [nvarchar](max) NULL,
    [PaymentType_Id] [bigint] NULL,
    CONSTRAINT [PK_dbo.Contractors] PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[Employees] (
    [Id] [bigint] IDENTITY(1,1) NOT NULL,
    [Name] [nvarchar](max) NULL,
    [Surname] [nvarchar](max) NULL,
    [User_Id] [bigint] NULL,
    CONSTRAINT [PK_dbo.Employees] PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[ReminderTypes] (
    [Id] [bigint] IDENTITY(1,1) NOT NULL,
    [Name] [nvarchar](max) NULL,
    [Description] [nvarchar](max) NULL,
    CONSTRAINT [PK_dbo.ReminderTypes] PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[Reminders] (
    [Id] [bigint] IDENTITY(1,1) NOT NULL,
    [EventDate] [datetime] NULL,
    [DateOfAdded] [datetime] NULL,
    [LastChange] [datetime] NULL,
    [EventDesc] [nvarchar](max) NULL,
    [RemindDaysEarlier] [int] NOT NULL,
    [IdRelatedObject] [bigint] NULL,
    [RecivingEmployee_Id] [bigint] NULL,
    [ReminderType_Id] [bigint] NULL,
    CONSTRAINT [PK_dbo.Reminders] PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[UserGroups] (
    [Id] [bigint] IDENTITY(1,1) NOT NULL,
    [AccessToAllWarehouses] [int] NOT NULL,
    CONSTRAINT [PK_dbo.UserGroups] PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[Users] (
    [Id] [bigint] IDENTITY(1,1) NOT NULL,
    [IsAdmin] [bit] NOT NULL,
    [AccessToAllWarehouses] [int] NOT NULL,
    [UserGroup_Id] [bigint] NULL,
    CONSTRAINT [PK_dbo.Users] PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[Warehouses] (
    [Id] [bigint] IDENTITY(1,1) NOT NULL,
    [Name] [nvarchar](max) NULL,
    [IsActive] [bit] NOT NULL,
    CONSTRAINT [PK_dbo.Warehouses] PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[WarehouseChangeStockReasons] (
    [Id] [bigint] IDENTITY(1,1) NOT NULL,
    [Name] [nvarchar](max) NULL,
    [Description] [nvarchar](max) NULL,
    CONSTRAINT [PK_dbo.WarehouseChangeStockReasons] PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[WarehouseDocumentInPositions] (
    [Id] [bigint] IDENTITY(1,1) NOT NULL,
    [Stock] [decimal](18, 2) NOT NULL,
    [LeftStock] [decimal](18, 2) NOT NULL,
    [UnitGrossValue] [decimal](18, 2) NULL,
    [Part_Id] [bigint] NULL,
    [Warehouse_Id] [bigint] NOT NULL,
    CONSTRAINT [PK_dbo.WarehouseDocumentInPositions] PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[WarehouseDocumentOutPositions] (
    [Id] [bigint] IDENTITY(1,1) NOT NULL,
    [Stock] [decimal](18, 2) NOT NULL,
    [ChangeStockReason_Id] [bigint] NULL,
    [Part_Id] [bigint] NULL,
    [RepairReviewUsedPart_Id] [bigint] NULL,
    [Warehouse_Id] [bigint] NOT NULL,
    [WarehouseDocumentInPosition_Id] [bigint] NULL,
    [WarehouseDocumentOut_Id] [bigint] NULL,
    CONSTRAINT [PK_dbo.WarehouseDocumentOutPositions] PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[WarehouseDocumentOuts] (
    [Id] [bigint] IDENTITY(1,1) NOT NULL,
    [Number] [int] NOT NULL,
    [NumberString] [nvarchar](max) NULL,
    [Date] [datetime] NULL,
    [IssuingDocumentPerson_Id] [bigint] NULL,
    [ReceivingPartPerson_Id] [bigint] NULL,
    [SourceWarehouse_Id] [bigint] NOT NULL,
    [WarehouseTypeOfOutDoc_Id] [bigint] NULL,
    CONSTRAINT [PK_dbo.WarehouseDocumentOuts] PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[WarehouseEmployees] (
    [Id] [bigint] IDENTITY(1,1) NOT NULL,
    [Employee_Id] [bigint] NULL,
    [Warehouse_Id] [bigint] NULL,
    CONSTRAINT [PK_dbo.WarehouseEmployees] PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[WarehouseParts] (
    [Id] [bigint] IDENTITY(1,1) NOT NULL,
    [PartCode] [nvarchar](max) NULL,
    [Name] [nvarchar](max) NULL,
    [BarCode] [nvarchar](max) NULL,
    [MinimalStock] [int] NOT NULL,
    [CriticalStock] [int] NOT NULL,
    [CatalogNumber] [nvarchar](max) NULL,
    [UndefiniedField1] [nvarchar](max) NULL,
    [UndefiniedField2] [nvarchar](max) NULL,
    [Description] [nvarchar](max) NULL,
    [DateOfLastExceeding] [datetime] NULL,
    [IsPriorityPart] [bit] NOT NULL,
    [UnitNetValue] [decimal](18, 2) NULL,
    [Producer_Id] [bigint] NULL,
    [Supplier_Id] [bigint] NULL,
    [TypeOfPart_Id] [bigint] NULL,
    [Unit_Id] [bigint] NULL,
    CONSTRAINT [PK_dbo.WarehouseParts] PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[WarehouseTypeOfOutDocs] (
    [Id] [bigint] IDENTITY(1,1) NOT NULL,
    [Name] [nvarchar](max) NULL,
    [Description] [nvarchar](max) NULL,
    CONSTRAINT [PK_dbo.WarehouseTypeOfOutDocs] PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[WarehouseTypeOfParts] (
    [Id] [bigint] IDENTITY(1,1) NOT NULL,
    [Name] [nvarchar](max) NULL,
    [Description] [nvarchar](max) NULL,
    CONSTRAINT [PK_dbo.WarehouseTypeOfParts] PRIMARY KEY ([Id])
)
GO
-- The built-in entries the warehouse services look up by name.
INSERT INTO [dbo].[WarehouseTypeOfOutDocs] ([Name]) VALUES (N'RW')
INSERT INTO [dbo].[ReminderTypes] ([Name]) VALUES (N'Magazyn')
INSERT INTO [dbo].[WarehouseChangeStockReasons] ([Name]) VALUES (N'Inny')
GO
