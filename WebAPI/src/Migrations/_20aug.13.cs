namespace WebAPI.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class _20aug : DbMigration, IMigrationMetadata
    {
        string IMigrationMetadata.Id
        {
            get { return "202408281252055_20aug"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        public override void Up()
        {
            CreateTable(
                "dbo.AD_COMPANY",
                c => new
                    {
                COMPANY_ID = c.Long(nullable: false, identity: true),
                YEAR_CODE = c.Int(nullable: false),
                COMPANY_CODE = c.String(),
                COMPANY_NAME = c.String(),
                MAKER_ID = c.Int(),
                COMPANY_TYPE = c.String(),
                MANAGER_NAME = c.String(),
                MAKE_DATE = c.Int(nullable: false),
                ADD_LINE1 = c.String(),
                ADD_LINE2 = c.String(),
                ADD_LINE3 = c.String(),
                APPROVED_FLAG = c.Decimal(nullable: false, precision: 18, scale: 3),
                CITY = c.String(),
                COMPANY_PHONE = c.Decimal(nullable: false, precision: 18, scale: 3),
                COMPANY_FAX = c.Decimal(nullable: false, precision: 18, scale: 3),
                COMPANY_EMAIL = c.String(),
                COMPANY_URL = c.Decimal(nullable: false, precision: 18, scale: 3),
                APP_LOGO_PATH = c.String(),
                RPT_LOGO_PATH = c.Decimal(nullable: false, precision: 18, scale: 3),
                APPROVAL_BOUNDARY = c.Decimal(nullable: false, precision: 18, scale: 3),
                AUTH_SIGNATORY1 = c.String(),
                AUTH_SIGNATORY2 = c.String(),
                AUTO_PR = c.String(),
                AUTO_GE = c.Decimal(nullable: false, precision: 18, scale: 3),
                AUTO_PO = c.Decimal(nullable: false, precision: 18, scale: 3),
                AUTO_SUPP = c.Decimal(nullable: false, precision: 18, scale: 3),
                TAX_NO = c.String(),
                FLAG = c.Decimal(nullable: false, precision: 18, scale: 3),
                MAK_DATE = c.Decimal(nullable: false, precision: 18, scale: 3),
                FINYEAR = c.Decimal(nullable: false, precision: 18, scale: 3),
                IN_FAVOUR = c.Decimal(nullable: false, precision: 18, scale: 3),
                STATE = c.Decimal(nullable: false, precision: 18, scale: 3),
                COUNTRY = c.Decimal(nullable: false, precision: 18, scale: 3),
                PHONE_NO = c.Decimal(nullable: false, precision: 18, scale: 3),
                INVOICE_EMAIL = c.Decimal(nullable: false, precision: 18, scale: 3),
                COMPANY_STATUS = c.Decimal(nullable: false, precision: 18, scale: 3),
                GROUP = c.Int(),
                REG_NO = c.String(),
                PAN_NO = c.String(),
                MSME_NO = c.Int(),
                IEC_NO = c.Decimal(nullable: false, precision: 18, scale: 3),
                CST_NO = c.Decimal(nullable: false, precision: 18, scale: 3),
                WEBSITE = c.String(),
                EMAIL_ID = c.String(),
            })
                .PrimaryKey(t => t.COMPANY_ID, clustered: false);
            
            CreateTable(
                "dbo.AD_TAX",
                c => new
                    {
                TAX_ID = c.Int(nullable: false, identity: true),
                TAX_NAME = c.String(),
                TAX_RATE = c.Decimal(nullable: false, precision: 18, scale: 3),
                TAX_AMOUNT = c.Decimal(nullable: false, precision: 18, scale: 3),
                COMPANY_ID = c.Int(),
                EFFECTIVE_DATE = c.DateTime(nullable: false),
                DESCRIPTION = c.String(),
                REMARKS = c.String(),
            })
                .PrimaryKey(t => t.TAX_ID);
            
            CreateTable(
                "dbo.AD_ITEM",
                c => new
                    {
                ITEM_ID = c.Int(nullable: false, identity: true),
                COMPANY_ID = c.Int(),
                ITEM_NAME = c.String(),
                UNIT_ID = c.Int(),
                OPENING_QTY = c.Decimal(nullable: false, precision: 18, scale: 3),
                OPENING_RATE = c.Decimal(nullable: false, precision: 18, scale: 3),
                OPENING_VALUE = c.Decimal(nullable: false, precision: 18, scale: 3),
                PURCHASE_RATE = c.Decimal(nullable: false, precision: 18, scale: 3),
                SALE_RATE = c.Decimal(nullable: false, precision: 18, scale: 3),
                MIN_LEVEL = c.Decimal(nullable: false, precision: 18, scale: 3),
                MAX_LEVEL = c.Decimal(nullable: false, precision: 18, scale: 3),
                GROUP_ID = c.Int(),
                CATEGORY_ID = c.Int(),
                TAX_ID = c.Int(),
                YEAR_CODE = c.Int(),
                USER_ID = c.Int(),
            })
                .PrimaryKey(t => t.ITEM_ID);
        }
        
        public override void Down()
        {
        }
    }
}
