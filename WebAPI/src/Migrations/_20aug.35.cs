/*
 * Moves the database schema forward and back for one explicit migration. Up creates an order
 * header table and a detail table tied to it by a cascading foreign key. It also creates a
 * purchase return table keyed on four columns and adds a nullable column to the existing SP_Chalan
 * table. Down removes the same objects, dropping the foreign key before the tables. The
 * migration's Id and target model come from the partial class's IMigrationMetadata members.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class _20aug : DbMigration
    {
        /// <summary>
        /// Applies the schema changes when the database is updated past this migration, and Down
        /// must stay its exact inverse so a rollback restores the earlier schema.
        /// </summary>
        public override void Up()
        {
            // Each detail row belongs to one production order: ProductionOrderId is required,
            // indexed for lookups by order, and deleting an order deletes its details through
            // cascadeDelete. Decimal columns use precision 18 and scale 3, so they hold at most 15
            // digits before the point and three after.
            CreateTable(
                "dbo.ProductionOrderDetails",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        ProductionOrderId = c.Int(nullable: false),
                        FabricCode = c.String(nullable: false),
                        ProductionColor = c.String(nullable: false),
                        Qty = c.Int(nullable: false),
                        SewingLine = c.String(nullable: false),
                        Price = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ONCode = c.String(nullable: false),
                        ColourCode = c.String(),
                        ItemDescription = c.String(),
                        TotalPrice = c.Decimal(nullable: false, precision: 18, scale: 3),
                        BalanceCutting = c.Decimal(nullable: false, precision: 18, scale: 3),
                        BalanceToReceive = c.Decimal(nullable: false, precision: 18, scale: 3),
                        BalanceToOrder = c.Decimal(nullable: false, precision: 18, scale: 3),
                        BalanceCancel = c.Decimal(nullable: false, precision: 18, scale: 3),
                        BalanceCuttingQty = c.Int(),
                        BalanceColor = c.String(),
                        PreviousBalCutting = c.Int(),
                        Currency = c.String(),
                        POProductionColour = c.String(),
                        PORepeatNo = c.String(),
                        UnitofMeasurement = c.String(),
                        UnitPriceCurrency = c.Decimal(nullable: false, precision: 18, scale: 3),
                        MyprPrice = c.Decimal(nullable: false, precision: 18, scale: 3),
                        PrdColor = c.String(nullable: false),
                        CustOrdNo = c.String(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.ProductionOrders", t => t.ProductionOrderId, cascadeDelete: true)
                .Index(t => t.ProductionOrderId);
            
            // ProductionOrderId is an identity column, so the database assigns it on insert. Every
            // other column is nullable, so a header can be saved with only its key.
            CreateTable(
                "dbo.ProductionOrders",
                c => new
                    {
                        ProductionOrderId = c.Int(nullable: false, identity: true),
                        ProductionOrderNo = c.String(),
                        ProductionOrderDate = c.DateTime(),
                        OrderedQty = c.Int(),
                        ColourCode = c.String(),
                        DescriptionOfGoods = c.String(),
                        PoRepeat = c.String(),
                        CustomerOrderNo = c.String(),
                        Build = c.String(),
                    })
                .PrimaryKey(t => t.ProductionOrderId);
            
            // There is no identity column here. The primary key is FinYear, VNo, PRNo and
            // ProductCode together, so each must be supplied, and a row repeating all four values
            // is rejected. String key columns need a maximum length because SQL Server cannot use
            // nvarchar(max) in a key, and here each is 50 characters.
            CreateTable(
                "dbo.SP_PurchaseReturn",
                c => new
                    {
                        FinYear = c.Int(nullable: false),
                        VNo = c.String(nullable: false, maxLength: 50),
                        PRNo = c.String(nullable: false, maxLength: 50),
                        ReturnNo = c.Int(nullable: false),
                        PQty = c.Decimal(nullable: false, precision: 18, scale: 3),
                        SchQty = c.Decimal(nullable: false, precision: 18, scale: 3),
                        SchNo = c.String(),
                        BomNo = c.Int(),
                        BomPeiceSrNo = c.Int(),
                        Division = c.String(maxLength: 50),
                        VDate = c.DateTime(nullable: false),
                        Master_Code = c.String(maxLength: 50),
                        ProductCode = c.String(nullable: false, maxLength: 50),
                        ProdColorCode = c.String(maxLength: 50),
                        Qty = c.Decimal(nullable: false, precision: 18, scale: 3),
                        QtyOrgUnit = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ExpectedDate = c.DateTime(),
                        Qty1 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Qty2 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Rate = c.Decimal(nullable: false, precision: 18, scale: 3),
                        RateCurrency = c.String(maxLength: 50),
                        RateConvFactor = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Amount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        DiscPercent = c.Decimal(nullable: false, precision: 18, scale: 3),
                        DiscValue = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Narration = c.String(maxLength: 50),
                        ALTQty = c.Decimal(nullable: false, precision: 18, scale: 3),
                        UOM_Code = c.String(maxLength: 50),
                        UOMCode = c.String(maxLength: 50),
                        UOMQty = c.Decimal(nullable: false, precision: 18, scale: 3),
                        POQty = c.Decimal(nullable: false, precision: 18, scale: 3),
                        POOrgUnitQty = c.Decimal(nullable: false, precision: 18, scale: 3),
                        GRNQty = c.Decimal(nullable: false, precision: 18, scale: 3),
                        GRNOrgUnitQty = c.Decimal(nullable: false, precision: 18, scale: 3),
                        BRSQty = c.Decimal(nullable: false, precision: 18, scale: 3),
                        BRSOrgUnitQty = c.Decimal(nullable: false, precision: 18, scale: 3),
                        PRQty = c.Decimal(nullable: false, precision: 18, scale: 3),
                        PROrgUnitQty = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Prev_Qty = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Prev_QtyOrgUnit = c.Decimal(nullable: false, precision: 18, scale: 3),
                        PRDID = c.Long(),
                        PRDRefID = c.Int(),
                        PONo = c.String(maxLength: 50),
                        PODID = c.Long(),
                        PRRefID = c.Int(),
                        DirectPassed = c.Int(),
                        IRTime = c.Time(precision: 7),
                        SECTIONCODE = c.String(maxLength: 50),
                    })
                .PrimaryKey(t => new { t.FinYear, t.VNo, t.PRNo, t.ProductCode });
            
            // The new column is a nullable int, so rows already in SP_Chalan receive NULL and no
            // default value is needed.
            AddColumn("dbo.SP_Chalan", "AuditFinancialYear", c => c.Int());
        }
        
        /// <summary>
        /// Reverses Up, removing dependent objects first so that no constraint blocks a later drop.
        /// </summary>
        public override void Down()
        {
            // The foreign key goes first, because while it exists SQL Server refuses to drop
            // ProductionOrders, which ProductionOrderDetails still references.
            DropForeignKey("dbo.ProductionOrderDetails", "ProductionOrderId", "dbo.ProductionOrders");
            // Mirrors the Index call in Up on the detail table's ProductionOrderId column.
            DropIndex("dbo.ProductionOrderDetails", new[] { "ProductionOrderId" });
            // Dropping the column discards any AuditFinancialYear values stored since Up ran.
            DropColumn("dbo.SP_Chalan", "AuditFinancialYear");
            DropTable("dbo.SP_PurchaseReturn");
            // With the foreign key gone, the header table can be dropped before its former detail
            // table.
            DropTable("dbo.ProductionOrders");
            DropTable("dbo.ProductionOrderDetails");
        }
    }
}
