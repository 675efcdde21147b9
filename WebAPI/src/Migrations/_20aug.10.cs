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
        public override void Up()
        {
            AddColumn("dbo.SALESLINES", "STGROUP", c => c.Long());
            AddColumn("dbo.SALESLINES", "WORKSTATION_ID", c => c.Long());
            AddColumn("dbo.SALESLINES", "OFFER_TOTAL", c => c.Long());
            AddColumn("dbo.SALESLINES", "OFFER_CUR_TOTAL", c => c.Long());
            AddColumn("dbo.SALESLINES", "VOUCHER_TOTAL", c => c.Long());
            AddColumn("dbo.SALESLINES", "VOUCHER_CUR_TOTAL", c => c.Long());
            AddColumn("dbo.SALESLINES", "STORE_VOUCHER_TOTAL", c => c.Long());
            AddColumn("dbo.SALESLINES", "OFFER_TOTAL_SHARE", c => c.Int());
            AddColumn("dbo.SALESLINES", "LINE_TOTAL", c => c.Long());
            AddColumn("dbo.SALESLINES", "OFFER_TOTAL_SHARE_DISE", c => c.Long());
            AddColumn("dbo.SALESLINES", "OFFER_TOTAL_SHARE_DISS", c => c.Long());
            AddColumn("dbo.SALESLINES", "OFFER_TOTAL_SHARE_DISC", c => c.Long());
            AddColumn("dbo.SALESLINES", "OFFER_TOTAL_SHARE_DISH", c => c.Long());
            AddColumn("dbo.SALESLINES", "OFFER_TOTAL_SHARE_DISM", c => c.Long());
            AddColumn("dbo.SALESLINES", "OFFER_TOTAL_SHARE_DISR", c => c.Long());
            AddColumn("dbo.SALESLINES", "OFFER_TOTAL_SHARE_DISL", c => c.Long());
            AddColumn("dbo.SALESLINES", "OFFER_TOTAL_SHARE_DISB", c => c.Long());
            AddColumn("dbo.SALESLINES", "OFFER_TOTAL_SHARE_DISG", c => c.Long());
            AddColumn("dbo.SALESLINES", "SHIFTNO", c => c.Long());
            AddColumn("dbo.SALESLINES", "DISCOUNTTYPE", c => c.Long());
            AddColumn("dbo.SALESLINES", "HOF", c => c.Long());
            AddColumn("dbo.SALESLINES", "ORIGIN", c => c.String(unicode: false));
            AddColumn("dbo.SALESLINES", "LINE_TOTAL_NETWITHDIS", c => c.Long());
            AddColumn("dbo.SALESLINES", "LINE_TOTAL_NETWITHDIS1", c => c.Long());
            AddColumn("dbo.SALESLINES", "FINAL_COST", c => c.Long());
            AddColumn("dbo.SALESLINES", "FINAL_NET", c => c.Long());
            AddColumn("dbo.SALESLINES", "FINAL_GROSS", c => c.Long());
            AddColumn("dbo.SALESLINES", "TABLENUM", c => c.Long());
            AddColumn("dbo.SALESLINES", "SERVICE1", c => c.String(unicode: false));
            AddColumn("dbo.SALESLINES", "ORDERMODE", c => c.String(unicode: false));
            AddColumn("dbo.SALESLINES", "SENDTO", c => c.String(unicode: false));
            AddColumn("dbo.SALESLINES", "ORDERTYPE", c => c.String(unicode: false));
            AddColumn("dbo.SALESLINES", "PRICETYPE", c => c.String(unicode: false));
            AddColumn("dbo.SALESLINES", "PRICE", c => c.Long());
            AddColumn("dbo.SALESLINES", "ORIGNAME", c => c.String(unicode: false));
            AddColumn("dbo.SALESLINES", "PROMOTIONLINE", c => c.Long());
            AddColumn("dbo.SALESLINES", "VAT", c => c.Long());
            AddColumn("dbo.SALESLINES", "NETPRICE", c => c.Long());
            AddColumn("dbo.SALESLINES", "GROSSPRICE", c => c.Long());
            AddColumn("dbo.SALESLINES", "VATORIG", c => c.Long());
            AddColumn("dbo.SALESLINES", "VATVALUETYPE", c => c.String(unicode: false));
            AddColumn("dbo.SALESLINES", "RETURNTYPE", c => c.String(unicode: false));
            AddColumn("dbo.SALESLINES", "MODIFIER", c => c.String(unicode: false));
            AddColumn("dbo.SALESLINES", "NOTE", c => c.String(unicode: false));
            AddColumn("dbo.SALESLINES", "SERVICETIME", c => c.DateTime());
            AddColumn("dbo.SALESLINES", "COURSE", c => c.Long());
            AddColumn("dbo.SALESLINES", "LASTLINE", c => c.Long());
            AddColumn("dbo.SALESLINES", "IsChefPrinted", c => c.Boolean(nullable: false));
            AddColumn("dbo.SALESLINES", "IsBarPrinted", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.SALESLINES", "IsBarPrinted");
            DropColumn("dbo.SALESLINES", "IsChefPrinted");
            DropColumn("dbo.SALESLINES", "LASTLINE");
            DropColumn("dbo.SALESLINES", "COURSE");
            DropColumn("dbo.SALESLINES", "SERVICETIME");
            DropColumn("dbo.SALESLINES", "NOTE");
            DropColumn("dbo.SALESLINES", "MODIFIER");
            DropColumn("dbo.SALESLINES", "RETURNTYPE");
            DropColumn("dbo.SALESLINES", "VATVALUETYPE");
            DropColumn("dbo.SALESLINES", "VATORIG");
            DropColumn("dbo.SALESLINES", "GROSSPRICE");
            DropColumn("dbo.SALESLINES", "NETPRICE");
            DropColumn("dbo.SALESLINES", "VAT");
            DropColumn("dbo.SALESLINES", "PROMOTIONLINE");
            DropColumn("dbo.SALESLINES", "ORIGNAME");
            DropColumn("dbo.SALESLINES", "PRICE");
            DropColumn("dbo.SALESLINES", "PRICETYPE");
            DropColumn("dbo.SALESLINES", "ORDERTYPE");
            DropColumn("dbo.SALESLINES", "SENDTO");
            DropColumn("dbo.SALESLINES", "ORDERMODE");
            DropColumn("dbo.SALESLINES", "SERVICE1");
            DropColumn("dbo.SALESLINES", "TABLENUM");
            DropColumn("dbo.SALESLINES", "FINAL_GROSS");
            DropColumn("dbo.SALESLINES", "FINAL_NET");
            DropColumn("dbo.SALESLINES", "FINAL_COST");
            DropColumn("dbo.SALESLINES", "LINE_TOTAL_NETWITHDIS1");
            DropColumn("dbo.SALESLINES", "LINE_TOTAL_NETWITHDIS");
            DropColumn("dbo.SALESLINES", "ORIGIN");
            DropColumn("dbo.SALESLINES", "HOF");
            DropColumn("dbo.SALESLINES", "DISCOUNTTYPE");
            DropColumn("dbo.SALESLINES", "SHIFTNO");
            DropColumn("dbo.SALESLINES", "OFFER_TOTAL_SHARE_DISG");
            DropColumn("dbo.SALESLINES", "OFFER_TOTAL_SHARE_DISB");
            DropColumn("dbo.SALESLINES", "OFFER_TOTAL_SHARE_DISL");
            DropColumn("dbo.SALESLINES", "OFFER_TOTAL_SHARE_DISR");
            DropColumn("dbo.SALESLINES", "OFFER_TOTAL_SHARE_DISM");
            DropColumn("dbo.SALESLINES", "OFFER_TOTAL_SHARE_DISH");
            DropColumn("dbo.SALESLINES", "OFFER_TOTAL_SHARE_DISC");
            DropColumn("dbo.SALESLINES", "OFFER_TOTAL_SHARE_DISS");
            DropColumn("dbo.SALESLINES", "OFFER_TOTAL_SHARE_DISE");
            DropColumn("dbo.SALESLINES", "LINE_TOTAL");
            DropColumn("dbo.SALESLINES", "OFFER_TOTAL_SHARE");
            DropColumn("dbo.SALESLINES", "STORE_VOUCHER_TOTAL");
            DropColumn("dbo.SALESLINES", "VOUCHER_CUR_TOTAL");
            DropColumn("dbo.SALESLINES", "VOUCHER_TOTAL");
            DropColumn("dbo.SALESLINES", "OFFER_CUR_TOTAL");
            DropColumn("dbo.SALESLINES", "OFFER_TOTAL");
            DropColumn("dbo.SALESLINES", "WORKSTATION_ID");
            DropColumn("dbo.SALESLINES", "STGROUP");
        }
    }
}
