/*
 * Applies one Entity Framework schema migration to a SQL Server database. Up changes the types and
 * scales of numeric, text and date columns across equipment, category, inventory, product, ledger,
 * journal and bill-setting tables, adds cancellation fields to sale ledger bookings and a flag to
 * raw materials, and renames an inventory column. It also replaces the runner assignment's
 * descriptive columns with a foreign key to a runner branch. Changes with no migration builder,
 * such as renames and these type changes, go through raw Sql calls. Down reverses the runner,
 * category, raw material, booking, equipment id and rename changes.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class _20aug : DbMigration
    {
        /// <summary>
        /// Runs when the migration is applied, and each call becomes a statement run in the listed
        /// order, so later steps can rely on earlier ones: the index and key on RunnerBranchId need
        /// the column to exist first.
        /// </summary>
        public override void Up()
        {
            // tinyint holds only 0 to 255, so this alter fails with an overflow if any existing
            // SLSaleEquipId is outside that range, for example 300.
            Sql("ALTER TABLE [dbo].[Equipments] ALTER COLUMN [SLSaleEquipId] [tinyint]");
            // Scale 3 keeps three decimal places, and converting an existing value with more
            // digits rounds it, so 12.34567 becomes 12.346.
            AlterColumn("dbo.Equipments", "IRCharge", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            AlterColumn("dbo.Equipments", "SecuritiesDepositCollectCharge", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            AlterColumn("dbo.Equipments", "EquipmentCharge", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            AlterColumn("dbo.Equipments", "SecuritiesDepositCollectMoneyCharge", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            AlterColumn("dbo.Equipments", "IRChargeActual", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            AlterColumn("dbo.Equipments", "EquipmentChargePlan", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            AlterColumn("dbo.Equipments", "SecuritiesDepositCollectChargeActual", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            AlterColumn("dbo.Equipments", "SecuritiesDepositReturnChargePlan", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            AlterColumn("dbo.Equipments", "SecuritiesDepositReturnChargeActual", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            // Adds a required flag to each raw material row, and Down drops it again along with
            // its values.
            AddColumn("dbo.RawMaterials", "IsEnergy", c => c.Boolean(nullable: false));
            // Category charges use scale 2, not the scale 3 used for the equipment charges above.
            // Down restores scale 4, but digits rounded away here do not come back, so 5.1267
            // stays 5.13.
            AlterColumn("dbo.Categories", "IRChargePlan", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.Categories", "EquipmentDepositCharge", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            // sp_rename keeps the column's data, which a drop followed by an add would not. The
            // object name is given as table.column, while the new name is the bare column name.
            Sql(
                "EXEC sp_rename @objname = 'Inventories.IsOutSource', @newname = 'IsOutWard', @objtype = 'COLUMN'"
            );
            Sql("ALTER TABLE [dbo].[InventoryDetails] ALTER COLUMN [Rate] [decimal](18, 3) ");
            Sql("ALTER TABLE [dbo].[InventoryDetails] ALTER COLUMN [NetWeight] [decimal](18, 3) ");
            // Shortening to nvarchar(200) fails with a truncation error if any existing memo is
            // longer than 200 characters.
            Sql("ALTER TABLE [dbo].[InventoryDetails] ALTER COLUMN [JournalMemo] [nvarchar](200) ");
            Sql("ALTER TABLE [dbo].[InventoryDetails] ALTER COLUMN [ActionTime] [datetime] ");
            Sql("ALTER TABLE [dbo].[InventoryDetails] ALTER COLUMN [CreatedDate] [datetime] ");
            Sql("ALTER TABLE [dbo].[InventoryDetails] ALTER COLUMN [DPAdvanceG] [decimal](18, 3) ");
            Sql("ALTER TABLE [dbo].[InventoryDetails] ALTER COLUMN [DPAdvanceGST] [decimal](18, 3) ");
            Sql("ALTER TABLE [dbo].[InventoryDetails] ALTER COLUMN [DPAdvanceIGST] [decimal](18, 3) ");
            Sql("ALTER TABLE [dbo].[InventoryDetails] ALTER COLUMN [KarigarAmount] [decimal](18, 3) ");
            Sql("ALTER TABLE [dbo].[Products] ALTER COLUMN [IBLength] [decimal](18, 3) ");
            Sql("ALTER TABLE [dbo].[Products] ALTER COLUMN [IBDia] [decimal](18, 3) ");
            Sql("ALTER TABLE [dbo].[Products] ALTER COLUMN [Length] [decimal](18, 3) ");
            // Likewise, any DocumentNo longer than 20 characters makes this statement fail.
            Sql("ALTER TABLE [dbo].[Ledgers] ALTER COLUMN [DocumentNo] [nvarchar](20) ");
            Sql("ALTER TABLE [dbo].[Ledgers] ALTER COLUMN [AmountCr] [decimal](18, 3) ");
            Sql("ALTER TABLE [dbo].[Ledgers] ALTER COLUMN [AmountDr] [decimal](18, 3) ");
            Sql("ALTER TABLE [dbo].[Ledgers] ALTER COLUMN [OppLedger] [nvarchar](max) ");
            Sql("ALTER TABLE [dbo].[Ledgers] ALTER COLUMN [ActionTime] [datetime] ");
            Sql("ALTER TABLE [dbo].[Ledgers] ALTER COLUMN [CreatedDate] [datetime] ");
            Sql("ALTER TABLE [dbo].[JournalLeds] ALTER COLUMN [FineGrossAmount] [decimal](18, 3) ");
            Sql("ALTER TABLE [dbo].[JournalLeds] ALTER COLUMN [FineNetAmount] [decimal](18, 3) ");
            Sql("ALTER TABLE [dbo].[JournalLeds] ALTER COLUMN [FineQty] [decimal](18, 3) ");
            Sql("ALTER TABLE [dbo].[JournalLeds] ALTER COLUMN [WeightGram] [decimal](18, 3) ");
            Sql("ALTER TABLE [dbo].[JournalLeds] ALTER COLUMN [WeightKg] [decimal](18, 3) ");
            Sql("ALTER TABLE [dbo].[JournalLeds] ALTER COLUMN [RatePerGram] [decimal](18, 3) ");
            Sql("ALTER TABLE [dbo].[JournalLeds] ALTER COLUMN [RatePerCarat] [decimal](18, 3) ");
            Sql("ALTER TABLE [dbo].[JournalLeds] ALTER COLUMN [Vat] [decimal](18, 3) ");
            Sql("ALTER TABLE [dbo].[JournalLeds] ALTER COLUMN [DocDate] [datetime] ");
            Sql("ALTER TABLE [dbo].[JournalLeds] ALTER COLUMN [GST] [decimal](18, 3) ");
            Sql("ALTER TABLE [dbo].[JournalLeds] ALTER COLUMN [IGST] [decimal](18, 3) ");
            // A cancellation is recorded as a required flag plus a nullable date and a nullable
            // int for who cancelled, so bookings that were never cancelled keep both of these
            // null.
            AddColumn("dbo.SaleLedgerBookings", "IsCancelled", c => c.Boolean(nullable: false));
            AddColumn("dbo.SaleLedgerBookings", "CancelDate", c => c.DateTime());
            AddColumn("dbo.SaleLedgerBookings", "CanceledBy", c => c.Int());
            Sql("ALTER TABLE [dbo].[BillSettings] ALTER COLUMN [ConGstValue] [decimal](18, 3) ");
            Sql("ALTER TABLE [dbo].[BillSettings] ALTER COLUMN [ConFineValue] [decimal](18, 3) ");
            Sql("ALTER TABLE [dbo].[BillSettings] ALTER COLUMN [ConAmountValue] [decimal](18, 3) ");
            Sql("ALTER TABLE [dbo].[BillSettings] ALTER COLUMN [ConCashValue] [decimal](18, 3) ");
            Sql("ALTER TABLE [dbo].[BillSettings] ALTER COLUMN [ConMarkUpFineValue] [decimal](18, 3) ");
            
            // The column has to exist before the index and the foreign key that follow it.
            AddColumn("dbo.RunnerAssignedDetails", "RunnerBranchId", c => c.Int(nullable: false));
            CreateIndex("dbo.RunnerAssignedDetails", "RunnerBranchId");
            // With cascadeDelete, deleting a RunnerBranchDetails row also deletes every
            // RunnerAssignedDetails row that points to it. The key also requires each row's
            // RunnerBranchId to match an existing branch.
            AddForeignKey("dbo.RunnerAssignedDetails", "RunnerBranchId", "dbo.RunnerBranchDetails", "RunnerBranchId", cascadeDelete: true);
            // The from, to, type, date, commission and credit columns are removed together with
            // their data.
            DropColumn("dbo.RunnerAssignedDetails", "RunnerFrom");
            DropColumn("dbo.RunnerAssignedDetails", "RunnerTo");
            DropColumn("dbo.RunnerAssignedDetails", "RunnerType");
            DropColumn("dbo.RunnerAssignedDetails", "StartingDate");
            DropColumn("dbo.RunnerAssignedDetails", "EndingDate");
            DropColumn("dbo.RunnerAssignedDetails", "Commission");
            DropColumn("dbo.RunnerAssignedDetails", "RunnerCreditDays");
            DropColumn("dbo.RunnerAssignedDetails", "RunnerCreditAmount");
        }
        
        /// <summary>
        /// Undoes the runner changes first and the rename last, the reverse of the order those
        /// changes have in Up.
        /// </summary>
        public override void Down()
        {
            // These columns are re-created empty, because the values dropped in Up are gone.
            AddColumn("dbo.RunnerAssignedDetails", "RunnerCreditAmount", c => c.Decimal(precision: 18, scale: 2));
            AddColumn("dbo.RunnerAssignedDetails", "RunnerCreditDays", c => c.Int());
            AddColumn("dbo.RunnerAssignedDetails", "Commission", c => c.Decimal(precision: 18, scale: 2));
            AddColumn("dbo.RunnerAssignedDetails", "EndingDate", c => c.DateTime(nullable: false));
            AddColumn("dbo.RunnerAssignedDetails", "StartingDate", c => c.DateTime(nullable: false));
            AddColumn("dbo.RunnerAssignedDetails", "RunnerType", c => c.String(nullable: false));
            AddColumn("dbo.RunnerAssignedDetails", "RunnerTo", c => c.String(nullable: false));
            AddColumn("dbo.RunnerAssignedDetails", "RunnerFrom", c => c.String(nullable: false));
            // The foreign key and then the index must be removed before RunnerBranchId can be
            // dropped, because SQL Server refuses to drop a column that a key or index still
            // references.
            DropForeignKey("dbo.RunnerAssignedDetails", "RunnerBranchId", "dbo.RunnerBranchDetails");
            DropIndex("dbo.RunnerAssignedDetails", new[] { "RunnerBranchId" });
            DropColumn("dbo.RunnerAssignedDetails", "RunnerBranchId");
            // Going back to scale 4 pads existing values with zeros, so 5.13 becomes 5.1300.
            AlterColumn("dbo.Categories", "EquipmentDepositCharge", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.Categories", "IRChargePlan", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            DropColumn("dbo.RawMaterials", "IsEnergy");
            DropColumn("dbo.SaleLedgerBookings", "CanceledBy");
            DropColumn("dbo.SaleLedgerBookings", "CancelDate");
            DropColumn("dbo.SaleLedgerBookings", "IsCancelled");
            // Widening tinyint back to int cannot overflow, since every value from 0 to 255 fits.
            Sql("ALTER TABLE [dbo].[Equipments] ALTER COLUMN [SLSaleEquipId] [int]");
            // Swaps the names back so the column is IsOutSource again, with its data unchanged.
            Sql(
                "EXEC sp_rename @objname = 'Inventories.IsOutWard', @newname = 'IsOutSource', @objtype = 'COLUMN'"
            );
        }
    }
}
