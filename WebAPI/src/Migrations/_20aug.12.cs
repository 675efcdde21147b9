/*
 * Defines an Entity Framework 6 code-first migration that creates four tables for category
 * pricing, quantity-based price slabs, product details and dated product prices, and drops them
 * again on rollback. Up and Down are called by the migrations runner, not by application code. The
 * partial class is joined with the generated metadata part, which supplies the migration Id and
 * the stored model snapshot the runner compares against. None of the four tables declares a
 * foreign key or index beyond its primary key, so links between them, such as CatProId in the slab
 * table, are not enforced by the database.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class _20aug : DbMigration
    {
        /// <summary>
        /// Applied when the database is moved to or past this migration. Each CreateTable call
        /// turns an anonymous object into a table: every property becomes a column, and the lambda
        /// passed to PrimaryKey picks the key column by property name. Renaming a property here
        /// renames the database column, so it must stay in step with the entity mapping.
        /// </summary>
        public override void Up()
        {
            // Holds category-level price and discount figures per provider and product, keyed by
            // an auto-incrementing long. Every decimal column uses precision 18 and scale 3, so it
            // holds at most 15 digits before the point and 3 after: 999999999999999.999 fits, but
            // a fourth decimal place cannot be kept. Non-nullable columns have no database
            // default, so each insert must supply a value. Strings capped at 10 characters, such
            // as ParentCategoryName, reject longer values rather than widening. TimeStamp here is
            // a long, unlike the DateTime column of the same name in the slab table.
            CreateTable(
                "dbo.tbl_Category",
                c => new
                    {
                        CatProId = c.Long(nullable: false, identity: true),
                        ProviderID = c.Long(nullable: false),
                        categoryId = c.Int(nullable: false),
                        ProductId = c.Int(nullable: false),
                        ParentCategoryName = c.String(maxLength: 10),
                        ParentCategoryId = c.Int(nullable: false),
                        CategoryName = c.String(maxLength: 1000),
                        SubCategoryId = c.Int(nullable: false),
                        SubCategoryName = c.String(maxLength: 1000),
                        NPrice = c.Decimal(nullable: false, precision: 18, scale: 3),
                        PrevPrice = c.Decimal(nullable: false, precision: 18, scale: 3),
                        MRPrice = c.Decimal(nullable: false, precision: 18, scale: 3),
                        DP_r_s = c.Decimal(nullable: false, precision: 18, scale: 3),
                        CP = c.Decimal(nullable: false, precision: 18, scale: 3),
                        DPAmt = c.Decimal(nullable: false, precision: 18, scale: 3),
                        MRP = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Barcode = c.String(maxLength: 1000),
                        ProSchId = c.Int(nullable: false),
                        DPScheme = c.Decimal(nullable: false, precision: 18, scale: 3),
                        DPDiscount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        DP_CP = c.Decimal(nullable: false, precision: 18, scale: 3),
                        SDPScheme = c.Decimal(nullable: false, precision: 18, scale: 3),
                        SDPDiscount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        TotalDiscountWithTax = c.Decimal(nullable: false, precision: 18, scale: 3),
                        TotalDiscount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        DPSchEanbale = c.String(maxLength: 10),
                        ODPScheme = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ODPDiscount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ODP_CP = c.Decimal(nullable: false, precision: 18, scale: 3),
                        OSDPScheme = c.Decimal(nullable: false, precision: 18, scale: 3),
                        OSDPDiscount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        OTotalDiscountWithTax = c.Decimal(nullable: false, precision: 18, scale: 3),
                        OTotalDiscount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        MBQ = c.Decimal(nullable: false, precision: 18, scale: 3),
                        MOQ = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ODPSchEanbale = c.String(maxLength: 10),
                        TimeStamp = c.Long(nullable: false),
                        EffectiveDate = c.DateTime(nullable: false),
                        CreatedUser_Id = c.String(maxLength: 128),
                        createdDate = c.DateTime(nullable: false),
                        Updateupdateuser_Id = c.String(maxLength: 128),
                        UpdatedDate = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.CatProId);
            
            // Holds quantity slabs tied to a category row through CatProId, with MinQty and MaxQty
            // as whole-number bounds. The key column is named TimeStampId but is an identity
            // counter, not a time value; the separate TimeStamp column is a DateTime. Nothing here
            // checks that MinQty is at most MaxQty or that slabs for one CatProId do not overlap,
            // so any such rule has to be kept by the code that writes these rows.
            CreateTable(
                "dbo.tbl_Category_DP_Slab",
                c => new
                    {
                        TimeStampId = c.Long(nullable: false, identity: true),
                        ProviderID = c.Long(nullable: false),
                        CatProId = c.Long(nullable: false),
                        ProductId = c.Int(nullable: false),
                        MinQty = c.Int(nullable: false),
                        MaxQty = c.Int(nullable: false),
                        applyqty = c.Int(nullable: false),
                        Anything = c.Decimal(nullable: false, precision: 18, scale: 3),
                        NPrice = c.Decimal(nullable: false, precision: 18, scale: 3),
                        PrevPrice = c.Decimal(nullable: false, precision: 18, scale: 3),
                        MRPrice = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ProSchId = c.Int(nullable: false),
                        DPScheme = c.Decimal(nullable: false, precision: 18, scale: 3),
                        DPDiscount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        DP_CP = c.Decimal(nullable: false, precision: 18, scale: 3),
                        SDPScheme = c.Decimal(nullable: false, precision: 18, scale: 3),
                        SDPDiscount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        TotalDiscountWithTax = c.Decimal(nullable: false, precision: 18, scale: 3),
                        TotalDiscount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        DPSchEanbale = c.String(maxLength: 10),
                        ODPScheme = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ODPDiscount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ODP_CP = c.Decimal(nullable: false, precision: 18, scale: 3),
                        OSDPScheme = c.Decimal(nullable: false, precision: 18, scale: 3),
                        OSDPDiscount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        OTotalDiscountWithTax = c.Decimal(nullable: false, precision: 18, scale: 3),
                        OTotalDiscount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        MBQ = c.Decimal(nullable: false, precision: 18, scale: 3),
                        MOQ = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ODPSchEanbale = c.String(maxLength: 10),
                        TimeStamp = c.DateTime(nullable: false),
                        EffectiveDate = c.DateTime(nullable: false),
                        CreatedUser_Id = c.String(maxLength: 128),
                        createdDate = c.DateTime(nullable: false),
                        Updateupdateuser_Id = c.String(maxLength: 128),
                        UpdatedDate = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.TimeStampId);
            
            // Differs from the category table in nullability: ProductId, CategoryId,
            // SubCategoryId, ProSchId, StockQty and EffectiveDate are nullable here, so readers
            // must handle missing values. Strings without maxLength, such as ProductName and
            // ImagePath, have no length cap and map to nvarchar(max) on SQL Server. The decimal
            // amounts, including TaxRate, TaxAmount, Weight and Volume, stay non-nullable with
            // scale 3.
            CreateTable(
                "dbo.tbl_ProductDetail",
                c => new
                    {
                        ProductDetailId = c.Long(nullable: false, identity: true),
                        ProductId = c.Int(),
                        UnitCode = c.String(maxLength: 10),
                        CategoryId = c.Int(),
                        CategoryName = c.String(),
                        SubCategoryId = c.Int(),
                        SubCategoryName = c.String(),
                        NPrice = c.Decimal(nullable: false, precision: 18, scale: 3),
                        PrevPrice = c.Decimal(nullable: false, precision: 18, scale: 3),
                        MRPrice = c.Decimal(nullable: false, precision: 18, scale: 3),
                        DP_r_s = c.Decimal(nullable: false, precision: 18, scale: 3),
                        CP = c.Decimal(nullable: false, precision: 18, scale: 3),
                        DPAmt = c.Decimal(nullable: false, precision: 18, scale: 3),
                        MRP = c.Decimal(nullable: false, precision: 18, scale: 3),
                        TaxRate = c.Decimal(nullable: false, precision: 18, scale: 3),
                        TaxAmount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Barcode = c.String(),
                        DPScheme = c.Decimal(nullable: false, precision: 18, scale: 3),
                        DPDiscount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ProductName = c.String(),
                        Description = c.String(),
                        ImagePath = c.String(),
                        SDPScheme = c.Decimal(nullable: false, precision: 18, scale: 3),
                        SDPDiscount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        TotalDiscount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        DPSchEanbale = c.String(),
                        ODPScheme = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ODPDiscount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ODP_CP = c.Decimal(nullable: false, precision: 18, scale: 3),
                        OSDPScheme = c.Decimal(nullable: false, precision: 18, scale: 3),
                        OSDPDiscount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        OTotalDiscountWithTax = c.Decimal(nullable: false, precision: 18, scale: 3),
                        OTotalDiscount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        MBQ = c.Decimal(nullable: false, precision: 18, scale: 3),
                        MOQ = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ProSchId = c.Int(),
                        ODPSchEanbale = c.String(),
                        Brand = c.String(),
                        PackSize = c.String(),
                        StockQty = c.Int(),
                        Weight = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Volume = c.Decimal(nullable: false, precision: 18, scale: 3),
                        EffectiveDate = c.DateTime(),
                        CreatedBy = c.String(),
                    })
                .PrimaryKey(t => t.ProductDetailId);
            
            // Stores one price per product, provider and effective date, keyed by an int identity
            // instead of the long used by the other tables. ProviderId is an int here while the
            // category and slab tables use a long ProviderID. A provider value above the int range
            // therefore cannot be stored here even though it fits in the other tables. No unique
            // constraint stops two rows with the same product, provider and date.
            CreateTable(
                "dbo.tbl_ProductPrice",
                c => new
                    {
                        ProductPriceId = c.Int(nullable: false, identity: true),
                        ProductId = c.Int(nullable: false),
                        ProviderId = c.Int(nullable: false),
                        Price = c.Decimal(nullable: false, precision: 18, scale: 3),
                        EffectiveDate = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.ProductPriceId);
            
        }
        
        /// <summary>
        /// Runs when the database is rolled back to a migration before this one. It removes the
        /// four tables in the reverse of the order Up created them. Every row in them is lost,
        /// since nothing is copied out first.
        /// </summary>
        public override void Down()
        {
            // With no foreign keys between these tables, the drop order is not forced by
            // constraints. If a later change adds a key from the slab table to tbl_Category, the
            // slab table must still be dropped before tbl_Category.
            DropTable("dbo.tbl_ProductPrice");
            DropTable("dbo.tbl_ProductDetail");
            DropTable("dbo.tbl_Category_DP_Slab");
            // The last table Up created is dropped last. After this runs, the schema matches the
            // model of the previous migration.
            DropTable("dbo.tbl_Category");
        }
    }
}
