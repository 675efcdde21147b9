namespace WebAPI.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class _20aug : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            CreateTable(
                "dbo.custSalesResult_Table",
                c => new
                    {
                        Id = c.Long(nullable: false),
                        articleId = c.Int(),
                        articleNo = c.String(),
                        BillingDocument = c.String(),
                        documentType = c.String(),
                        itemCategory = c.Int(),
                        materialGroup = c.String(),
                        itemExchange = c.Decimal(precision: 18, scale: 3),
                        itemLocal = c.Decimal(precision: 18, scale: 3),
                        itemLocalAmountExGST = c.Decimal(precision: 18, scale: 3),
                        itemLocalAmountIncGST = c.Decimal(precision: 18, scale: 3),
                        itemLocalCost = c.Decimal(precision: 18, scale: 3),
                        itemLocalDiscount = c.Decimal(precision: 18, scale: 3),
                        itemLocalRoyalty = c.Decimal(precision: 18, scale: 3),
                        Material = c.String(),
                        Price = c.Decimal(precision: 18, scale: 3),
                        Rank = c.String(),
                        Quantity = c.Decimal(precision: 18, scale: 3),
                        SalesUnit = c.String(),
                        salesOrg = c.String(),
                        State = c.String(),
                        year = c.Int(),
                        customerRef = c.String(),
                        BillingLocalNo = c.String(),
                        globalCurrency = c.Decimal(precision: 18, scale: 3),
                        group = c.String(),
                        local = c.String(),
                        globalroyalty = c.Decimal(precision: 18, scale: 3),
                        scanType1 = c.String(),
                        scanType2 = c.String(),
                        rangeType = c.Int(),
                        UsageKey = c.Int(),
                        isDir = c.Boolean(),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.tblCustSKUPerformanceScoreCards",
                c => new
                    {
                        idPK = c.Long(nullable: false),
                        idxRange = c.Int(nullable: false),
                        state = c.String(),
                        customerRef = c.String(),
                        salesOrgID = c.String(),
                        articleNo = c.String(),
                        scanType1 = c.String(),
                        scanType2 = c.String(),
                        rank = c.String(),
                        year = c.Int(nullable: false),
                        month = c.Int(),
                        local = c.String(),
                        globalCurrency = c.Decimal(precision: 18, scale: 3),
                        quantity = c.Decimal(precision: 18, scale: 3),
                        globalroyalty = c.Decimal(precision: 18, scale: 3),
                        isSupplierScanned = c.Decimal(precision: 18, scale: 3),
                        createdBy = c.String(),
                        createdDate = c.DateTime(),
                        updatedBy = c.String(),
                        updatedDate = c.DateTime(),
                    })
                .PrimaryKey(t => t.idPK);
            
            CreateTable(
                "dbo.tblCustSKUPerfScoreCards_RangeType",
                c => new
                    {
                        IdxRange = c.Int(nullable: false, identity: true),
                        RangeType = c.String(),
                        chkbox = c.String(),
                        chkboxval = c.Int(),
                        createdBy = c.String(),
                        createdDate = c.DateTime(),
                        updatedBy = c.String(),
                        updatedDate = c.DateTime(),
                    })
                .PrimaryKey(t => t.IdxRange);
            
            CreateTable(
                "dbo.custSalesResult02_Table",
                c => new
                    {
                        Id = c.Long(nullable: false),
                        ArticleID = c.Int(),
                        ArticleNumber = c.String(),
                        BillingDoc = c.String(),
                        DocType = c.String(),
                        ItemCategory = c.Int(),
                        MaterialPricingGroup = c.String(),
                        ItemExchange = c.Decimal(precision: 18, scale: 3),
                        ItemLocal = c.Decimal(precision: 18, scale: 3),
                        ItemLocalAmountExGST = c.Decimal(precision: 18, scale: 3),
                        ItemLocalAmountIncGST = c.Decimal(precision: 18, scale: 3),
                        ItemLocalCost = c.Decimal(precision: 18, scale: 3),
                        ItemLocalDiscount = c.Decimal(precision: 18, scale: 3),
                        ItemLocalRoyalty = c.Decimal(precision: 18, scale: 3),
                        MaterialCode = c.String(),
                        MaterialPrice = c.Decimal(precision: 18, scale: 3),
                        MaterialRank = c.String(),
                        MaterialSoldQty = c.Decimal(precision: 18, scale: 3),
                        SalesUnit = c.String(),
                        SalesOrganization = c.String(),
                        ShiptoState = c.String(),
                        YearSold = c.Int(),
                        CustomerRef = c.String(),
                        BillingLocalNo = c.String(),
                        GlobalCurrency = c.Decimal(precision: 18, scale: 3),
                        PriceGroup = c.String(),
                        LocalCurrency = c.String(),
                        LocalRoyalty = c.Decimal(precision: 18, scale: 3),
                        ActualScanType = c.String(),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.custSalesResult_Table_testdata",
                c => new
                    {
                        Id = c.Long(nullable: false),
                        articleId = c.Int(),
                        articleNo = c.String(),
                        BillingDocument = c.String(),
                        documentType = c.String(),
                        itemCategory = c.Int(),
                        materialGroup = c.String(),
                        itemExchange = c.Decimal(precision: 18, scale: 3),
                        itemLocal = c.Decimal(precision: 18, scale: 3),
                        itemLocalAmountExGST = c.Decimal(precision: 18, scale: 3),
                        itemLocalAmountIncGST = c.Decimal(precision: 18, scale: 3),
                        itemLocalCost = c.Decimal(precision: 18, scale: 3),
                        itemLocalDiscount = c.Decimal(precision: 18, scale: 3),
                        itemLocalRoyalty = c.Decimal(precision: 18, scale: 3),
                        Material = c.String(),
                        Price = c.Decimal(precision: 18, scale: 3),
                        Rank = c.String(),
                        Quantity = c.Decimal(precision: 18, scale: 3),
                        SalesUnit = c.String(),
                        salesOrg = c.String(),
                        State = c.String(),
                        year = c.Int(),
                        customerRef = c.String(),
                        BillingLocalNo = c.String(),
                        globalCurrency = c.Decimal(precision: 18, scale: 3),
                        group = c.String(),
                        local = c.String(),
                        globalroyalty = c.Decimal(precision: 18, scale: 3),
                        scanType1 = c.String(),
                        scanType2 = c.String(),
                        rangeType = c.Int(),
                        UsageKey = c.Int(),
                        isDir = c.Boolean(),
                    })
                .PrimaryKey(t => t.Id);
            
        }
        
        public override void Down()
        {
            DropTable("dbo.custSalesResult_Table_testdata");
            DropTable("dbo.custSalesResult02_Table");
            DropTable("dbo.tblCustSKUPerfScoreCards_RangeType");
            DropTable("dbo.tblCustSKUPerformanceScoreCards");
            DropTable("dbo.custSalesResult_Table");
        }
    }
}
