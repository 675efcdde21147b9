/*
 * Adds nullable integer BranchId and UserId columns to a long list of existing tables and, on
 * ReportHeaderFooterConfigs alone, a large set of report layout columns: flags, free text, decimal
 * sizes and margins, a copy count and a gallery reference. Up and Down are the two halves that
 * Entity Framework's Code First migration runner calls. It calls Up when the database moves
 * forward to this migration and Down when it is rolled back past it. Down drops exactly the
 * columns Up adds, in reverse order. No data is copied, and no index, default value or foreign key
 * is declared anywhere in the file.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class addbranchanduserIdinalltable : DbMigration
    {
        /// <summary>
        /// Each statement adds one column to the named table, and the statements run in the order
        /// written. If any one of them throws, for example because a table is missing or a column
        /// already exists, Up ends at that point. The int, long, decimal and string columns are
        /// created nullable, so existing rows simply hold null and need no backfill. Only the
        /// boolean columns on ReportHeaderFooterConfigs are declared non-nullable.
        /// </summary>
        public override void Up()
        {
            // BranchId and UserId are plain nullable int columns. This migration declares no
            // foreign key, index or default for them, so it does not tie their values to rows in
            // Branches or Users. Rows written before the migration keep null until application
            // code sets them.
            AddColumn("AppCountries", "BranchId", c => c.Int());
            AddColumn("AppCountries", "UserId", c => c.Int());
            AddColumn("AppCurrencies", "BranchId", c => c.Int());
            AddColumn("AppCurrencies", "UserId", c => c.Int());
            AddColumn("AppDetails", "BranchId", c => c.Int());
            AddColumn("AppDetails", "UserId", c => c.Int());
            // Branches gets the same BranchId and UserId pair as every other table here. That
            // column sits beside whatever key the table already has, and this migration does not
            // relate the two.
            AddColumn("Branches", "BranchId", c => c.Int());
            AddColumn("Branches", "UserId", c => c.Int());
            AddColumn("ComboDetails", "BranchId", c => c.Int());
            AddColumn("ComboDetails", "UserId", c => c.Int());
            AddColumn("Combos", "BranchId", c => c.Int());
            AddColumn("Combos", "UserId", c => c.Int());
            AddColumn("CompanyMasters", "BranchId", c => c.Int());
            AddColumn("CompanyMasters", "UserId", c => c.Int());
            AddColumn("CurrentStocks", "BranchId", c => c.Int());
            AddColumn("CurrentStocks", "UserId", c => c.Int());
            AddColumn("Customers", "BranchId", c => c.Int());
            AddColumn("Customers", "UserId", c => c.Int());
            AddColumn("CustMasters", "BranchId", c => c.Int());
            AddColumn("CustMasters", "UserId", c => c.Int());
            AddColumn("DamageEntries", "BranchId", c => c.Int());
            AddColumn("DamageEntries", "UserId", c => c.Int());
            AddColumn("DamageEntryMasters", "BranchId", c => c.Int());
            AddColumn("DamageEntryMasters", "UserId", c => c.Int());
            AddColumn("DBNamesViewModels", "BranchId", c => c.Int());
            AddColumn("DBNamesViewModels", "UserId", c => c.Int());
            AddColumn("Employees", "BranchId", c => c.Int());
            AddColumn("Employees", "UserId", c => c.Int());
            AddColumn("ExpenceMasters", "BranchId", c => c.Int());
            AddColumn("ExpenceMasters", "UserId", c => c.Int());
            AddColumn("Genericses", "BranchId", c => c.Int());
            AddColumn("Genericses", "UserId", c => c.Int());
            AddColumn("GrnDetails", "BranchId", c => c.Int());
            AddColumn("GrnDetails", "UserId", c => c.Int());
            AddColumn("GrnMasters", "BranchId", c => c.Int());
            AddColumn("GrnMasters", "UserId", c => c.Int());
            AddColumn("PIDetails", "BranchId", c => c.Int());
            AddColumn("PIDetails", "UserId", c => c.Int());
            AddColumn("Manufactors", "BranchId", c => c.Int());
            AddColumn("Manufactors", "UserId", c => c.Int());
            AddColumn("PIMasters", "BranchId", c => c.Int());
            AddColumn("PIMasters", "UserId", c => c.Int());
            AddColumn("PrevilageChanges", "BranchId", c => c.Int());
            AddColumn("PrevilageChanges", "UserId", c => c.Int());
            AddColumn("PriceHystories", "BranchId", c => c.Int());
            AddColumn("PriceHystories", "UserId", c => c.Int());
            AddColumn("ReportConfigs", "BranchId", c => c.Int());
            AddColumn("ReportConfigs", "UserId", c => c.Int());
            // ReportHeaderFooterConfigs gets the shared pair first, like the other tables. The
            // layout columns that follow are added to this table only.
            AddColumn("ReportHeaderFooterConfigs", "BranchId", c => c.Int());
            AddColumn("ReportHeaderFooterConfigs", "UserId", c => c.Int());
            // PaperSizeValue and the later PaperSize are both unbounded strings, and the migration
            // constrains neither to a fixed list of sizes.
            AddColumn("ReportHeaderFooterConfigs", "PaperSizeValue", c => c.String());
            // These boolean flags are non-nullable, so unlike every other column here they cannot
            // hold null. Rows already in the table must receive a value when the column is added.
            // This call passes no defaultValue of its own, which leaves that value to the SQL
            // generator of the provider in use.
            AddColumn("ReportHeaderFooterConfigs", "IsPageNoWithTotal", c => c.Boolean(nullable: false));
            AddColumn("ReportHeaderFooterConfigs", "IsFooterOnCurrentPageBottom", c => c.Boolean(nullable: false));
            AddColumn("ReportHeaderFooterConfigs", "IsFooterOnEveryPageBottom", c => c.Boolean(nullable: false));
            AddColumn("ReportHeaderFooterConfigs", "IsReportWithHeader", c => c.Boolean(nullable: false));
            AddColumn("ReportHeaderFooterConfigs", "IsReportWithFooter", c => c.Boolean(nullable: false));
            AddColumn("ReportHeaderFooterConfigs", "IsAmountInWord", c => c.Boolean(nullable: false));
            AddColumn("ReportHeaderFooterConfigs", "IsShowAddress", c => c.Boolean(nullable: false));
            AddColumn("ReportHeaderFooterConfigs", "IsShowEmail", c => c.Boolean(nullable: false));
            AddColumn("ReportHeaderFooterConfigs", "IsShowLocalTaxNo", c => c.Boolean(nullable: false));
            AddColumn("ReportHeaderFooterConfigs", "IsShowTelephone", c => c.Boolean(nullable: false));
            AddColumn("ReportHeaderFooterConfigs", "IsShowVatNo", c => c.Boolean(nullable: false));
            // GalleryId is a nullable long, the only 64-bit column in this migration. Like the int
            // columns, it gets no foreign key here.
            AddColumn("ReportHeaderFooterConfigs", "GalleryId", c => c.Long());
            // The four Nepali flags are independent booleans. The schema does not require
            // IsReportInNepali to be set when one of the narrower flags is.
            AddColumn("ReportHeaderFooterConfigs", "IsNameInNepali", c => c.Boolean(nullable: false));
            AddColumn("ReportHeaderFooterConfigs", "IsReportInNepali", c => c.Boolean(nullable: false));
            AddColumn("ReportHeaderFooterConfigs", "IsPageNumberInNepali", c => c.Boolean(nullable: false));
            AddColumn("ReportHeaderFooterConfigs", "IsPrintDateAndTimeInNepali", c => c.Boolean(nullable: false));
            // ReportHeader and AdditionalDataAfterReportHeader, like most of the string columns
            // added here, are declared without maxLength, so the model puts no limit on their
            // length.
            AddColumn("ReportHeaderFooterConfigs", "ReportHeader", c => c.String());
            AddColumn("ReportHeaderFooterConfigs", "AdditionalDataAfterReportHeader", c => c.String());
            // Every size and margin column uses precision 18 and scale 2: at most 18 digits, with
            // 2 of them after the point. The largest value is therefore 9999999999999999.99, and a
            // setting such as 0.125 cannot be stored exactly, only with two decimals. These
            // columns are nullable, so an unset margin reads back as null rather than 0.
            AddColumn("ReportHeaderFooterConfigs", "PaperWidth", c => c.Decimal(precision: 18, scale: 2));
            AddColumn("ReportHeaderFooterConfigs", "FontSize", c => c.Decimal(precision: 18, scale: 2));
            AddColumn("ReportHeaderFooterConfigs", "MarginLeft", c => c.Decimal(precision: 18, scale: 2));
            AddColumn("ReportHeaderFooterConfigs", "MarginRight", c => c.Decimal(precision: 18, scale: 2));
            AddColumn("ReportHeaderFooterConfigs", "MarginTop", c => c.Decimal(precision: 18, scale: 2));
            AddColumn("ReportHeaderFooterConfigs", "MarginBottom", c => c.Decimal(precision: 18, scale: 2));
            AddColumn("ReportHeaderFooterConfigs", "FooterHeight", c => c.Decimal(precision: 18, scale: 2));
            AddColumn("ReportHeaderFooterConfigs", "HeaderHeight", c => c.Decimal(precision: 18, scale: 2));
            // FontName is the only string column given a length limit, 20 characters. A font name
            // of 24 characters does not fit the column, so a save carrying it fails.
            AddColumn("ReportHeaderFooterConfigs", "FontName", c => c.String(maxLength: 20));
            AddColumn("ReportHeaderFooterConfigs", "PaperSize", c => c.String());
            AddColumn("ReportHeaderFooterConfigs", "NameToDateSpacer", c => c.String());
            AddColumn("ReportHeaderFooterConfigs", "ReportTitleCenter", c => c.String());
            AddColumn("ReportHeaderFooterConfigs", "ReportTitleLeft", c => c.String());
            AddColumn("ReportHeaderFooterConfigs", "ReportTitleRight", c => c.String());
            // NoOfCopy is a nullable int, so an unset copy count is stored as null and not as 0.
            AddColumn("ReportHeaderFooterConfigs", "NoOfCopy", c => c.Int());
            // These four spacing values share the decimal(18,2) shape of the margins above. Their
            // column names must stay exactly as written, because the model reads and writes these
            // columns by name. A changed string here would leave the model pointing at a column
            // that does not exist.
            AddColumn("ReportHeaderFooterConfigs", "RightMarginWithOnePointLine", c => c.Decimal(precision: 18, scale: 2));
            AddColumn("ReportHeaderFooterConfigs", "RightMargineWithEqualSpacer", c => c.Decimal(precision: 18, scale: 2));
            AddColumn("ReportHeaderFooterConfigs", "LeftAndRightMageinWithEqualSpacer", c => c.Decimal(precision: 18, scale: 2));
            AddColumn("ReportHeaderFooterConfigs", "LeftAndRightMarginWithOnePointLineExtended", c => c.Decimal(precision: 18, scale: 2));
            // Both underline settings are stored as strings, not numbers, so the schema places no
            // numeric rule on what they hold.
            AddColumn("ReportHeaderFooterConfigs", "UnderLineEqualToDataColumnLength", c => c.String());
            AddColumn("ReportHeaderFooterConfigs", "UnderLineEqualToDataRowLength", c => c.String());
            AddColumn("ReportHeaderFooterConfigs", "TitleHeight", c => c.Decimal(precision: 18, scale: 2));
            // IsBillNoAutomaticReset is another non-nullable flag, placed among the layout
            // columns. The same rule about rows that already exist applies to it as to the flags
            // above.
            AddColumn("ReportHeaderFooterConfigs", "IsBillNoAutomaticReset", c => c.Boolean(nullable: false));
            AddColumn("ReportHeaderFooterConfigs", "FooterDetail", c => c.String());
            // ColumnSortOrders, SortColumnList and FilterQueryCondition are free-form strings with
            // no length or format given. Any parsing of their content happens outside the
            // database.
            AddColumn("ReportHeaderFooterConfigs", "ColumnSortOrders", c => c.String());
            AddColumn("ReportHeaderFooterConfigs", "SortColumnList", c => c.String());
            AddColumn("ReportHeaderFooterConfigs", "FilterQueryCondition", c => c.String());
            // From here the list goes back to adding only the BranchId and UserId pair, one table
            // after another, with BranchId before UserId for each table.
            AddColumn("ReportSignatures", "BranchId", c => c.Int());
            AddColumn("ReportSignatures", "UserId", c => c.Int());
            AddColumn("Roles", "BranchId", c => c.Int());
            AddColumn("Roles", "UserId", c => c.Int());
            AddColumn("RoleWiseUser", "BranchId", c => c.Int());
            AddColumn("RoleWiseUser", "UserId", c => c.Int());
            AddColumn("SalesCounters", "BranchId", c => c.Int());
            AddColumn("SalesCounters", "UserId", c => c.Int());
            AddColumn("SalesDetails", "BranchId", c => c.Int());
            AddColumn("SalesDetails", "UserId", c => c.Int());
            AddColumn("SalesMasters", "BranchId", c => c.Int());
            AddColumn("SalesMasters", "UserId", c => c.Int());
            AddColumn("AreaAccesses", "BranchId", c => c.Int());
            AddColumn("AreaAccesses", "UserId", c => c.Int());
            AddColumn("AreaChanges", "BranchId", c => c.Int());
            AddColumn("AreaChanges", "UserId", c => c.Int());
            AddColumn("Scanners", "BranchId", c => c.Int());
            AddColumn("Scanners", "UserId", c => c.Int());
            AddColumn("StockLimitWarnings", "BranchId", c => c.Int());
            AddColumn("StockLimitWarnings", "UserId", c => c.Int());
            // Each SSDenomination table gets the pair separately. The migration treats them as
            // unrelated tables and adds no link between them, SSCashDenominations or
            // SSDenominationEntryDetails.
            AddColumn("SSCashDenominations", "BranchId", c => c.Int());
            AddColumn("SSCashDenominations", "UserId", c => c.Int());
            AddColumn("SSDenomination100", "BranchId", c => c.Int());
            AddColumn("SSDenomination100", "UserId", c => c.Int());
            AddColumn("SSDenomination20", "BranchId", c => c.Int());
            AddColumn("SSDenomination20", "UserId", c => c.Int());
            AddColumn("SSDenomination500", "BranchId", c => c.Int());
            AddColumn("SSDenomination500", "UserId", c => c.Int());
            AddColumn("SSDenomination50", "BranchId", c => c.Int());
            AddColumn("SSDenomination50", "UserId", c => c.Int());
            AddColumn("SSDenomination1000", "BranchId", c => c.Int());
            AddColumn("SSDenomination1000", "UserId", c => c.Int());
            AddColumn("SSDenomination5", "BranchId", c => c.Int());
            AddColumn("SSDenomination5", "UserId", c => c.Int());
            AddColumn("SSDenominationEntryDetails", "BranchId", c => c.Int());
            AddColumn("SSDenominationEntryDetails", "UserId", c => c.Int());
            AddColumn("Suppliers", "BranchId", c => c.Int());
            AddColumn("Suppliers", "UserId", c => c.Int());
            AddColumn("SuppLedgers", "BranchId", c => c.Int());
            AddColumn("SuppLedgers", "UserId", c => c.Int());
            AddColumn("SuppMasters", "BranchId", c => c.Int());
            AddColumn("SuppMasters", "UserId", c => c.Int());
            AddColumn("TrialBalanceAccountHeads", "BranchId", c => c.Int());
            AddColumn("TrialBalanceAccountHeads", "UserId", c => c.Int());
            AddColumn("TrialBalances", "BranchId", c => c.Int());
            AddColumn("TrialBalances", "UserId", c => c.Int());
            AddColumn("TxnTypes", "BranchId", c => c.Int());
            AddColumn("TxnTypes", "UserId", c => c.Int());
            AddColumn("Units", "BranchId", c => c.Int());
            AddColumn("Units", "UserId", c => c.Int());
            AddColumn("UsedDays", "BranchId", c => c.Int());
            AddColumn("UsedDays", "UserId", c => c.Int());
            AddColumn("Users", "BranchId", c => c.Int());
            AddColumn("Users", "UserId", c => c.Int());
            // UserBranch is the last table in Up. Because Down runs in reverse, its two columns
            // are the first ones dropped.
            AddColumn("UserBranch", "BranchId", c => c.Int());
            AddColumn("UserBranch", "UserId", c => c.Int());
        }
        
        /// <summary>
        /// Down undoes Up by dropping every column Up adds, walking the list backwards from the
        /// last AddColumn to the first. DropColumn removes the column together with its data.
        /// Rolling back and then reapplying therefore gives columns without the earlier values.
        /// </summary>
        public override void Down()
        {
            // For each table, UserId is dropped before BranchId, which mirrors Up adding BranchId
            // first. The two columns have no dependency between them in this migration, so the
            // sequence simply follows Up in reverse.
            DropColumn("UserBranch", "UserId");
            DropColumn("UserBranch", "BranchId");
            DropColumn("Users", "UserId");
            DropColumn("Users", "BranchId");
            DropColumn("UsedDays", "UserId");
            DropColumn("UsedDays", "BranchId");
            DropColumn("Units", "UserId");
            DropColumn("Units", "BranchId");
            DropColumn("TxnTypes", "UserId");
            DropColumn("TxnTypes", "BranchId");
            DropColumn("TrialBalances", "UserId");
            DropColumn("TrialBalances", "BranchId");
            DropColumn("TrialBalanceAccountHeads", "UserId");
            DropColumn("TrialBalanceAccountHeads", "BranchId");
            DropColumn("SuppMasters", "UserId");
            DropColumn("SuppMasters", "BranchId");
            DropColumn("SuppLedgers", "UserId");
            DropColumn("SuppLedgers", "BranchId");
            DropColumn("Suppliers", "UserId");
            DropColumn("Suppliers", "BranchId");
            DropColumn("SSDenominationEntryDetails", "UserId");
            DropColumn("SSDenominationEntryDetails", "BranchId");
            DropColumn("SSDenomination5", "UserId");
            DropColumn("SSDenomination5", "BranchId");
            DropColumn("SSDenomination1000", "UserId");
            DropColumn("SSDenomination1000", "BranchId");
            DropColumn("SSDenomination50", "UserId");
            DropColumn("SSDenomination50", "BranchId");
            DropColumn("SSDenomination500", "UserId");
            DropColumn("SSDenomination500", "BranchId");
            DropColumn("SSDenomination20", "UserId");
            DropColumn("SSDenomination20", "BranchId");
            DropColumn("SSDenomination100", "UserId");
            DropColumn("SSDenomination100", "BranchId");
            DropColumn("SSCashDenominations", "UserId");
            DropColumn("SSCashDenominations", "BranchId");
            DropColumn("StockLimitWarnings", "UserId");
            DropColumn("StockLimitWarnings", "BranchId");
            DropColumn("Scanners", "UserId");
            DropColumn("Scanners", "BranchId");
            DropColumn("AreaChanges", "UserId");
            DropColumn("AreaChanges", "BranchId");
            DropColumn("AreaAccesses", "UserId");
            DropColumn("AreaAccesses", "BranchId");
            DropColumn("SalesMasters", "UserId");
            DropColumn("SalesMasters", "BranchId");
            DropColumn("SalesDetails", "UserId");
            DropColumn("SalesDetails", "BranchId");
            DropColumn("SalesCounters", "UserId");
            DropColumn("SalesCounters", "BranchId");
            DropColumn("RoleWiseUser", "UserId");
            DropColumn("RoleWiseUser", "BranchId");
            DropColumn("Roles", "UserId");
            DropColumn("Roles", "BranchId");
            DropColumn("ReportSignatures", "UserId");
            DropColumn("ReportSignatures", "BranchId");
            // The ReportHeaderFooterConfigs layout columns are dropped from FilterQueryCondition
            // back to PaperSizeValue, the reverse of the order Up added them. Only after that are
            // the table's UserId and BranchId dropped.
            DropColumn("ReportHeaderFooterConfigs", "FilterQueryCondition");
            DropColumn("ReportHeaderFooterConfigs", "SortColumnList");
            DropColumn("ReportHeaderFooterConfigs", "ColumnSortOrders");
            DropColumn("ReportHeaderFooterConfigs", "FooterDetail");
            DropColumn("ReportHeaderFooterConfigs", "IsBillNoAutomaticReset");
            DropColumn("ReportHeaderFooterConfigs", "TitleHeight");
            DropColumn("ReportHeaderFooterConfigs", "UnderLineEqualToDataRowLength");
            DropColumn("ReportHeaderFooterConfigs", "UnderLineEqualToDataColumnLength");
            DropColumn("ReportHeaderFooterConfigs", "LeftAndRightMarginWithOnePointLineExtended");
            DropColumn("ReportHeaderFooterConfigs", "LeftAndRightMageinWithEqualSpacer");
            DropColumn("ReportHeaderFooterConfigs", "RightMargineWithEqualSpacer");
            DropColumn("ReportHeaderFooterConfigs", "RightMarginWithOnePointLine");
            DropColumn("ReportHeaderFooterConfigs", "NoOfCopy");
            DropColumn("ReportHeaderFooterConfigs", "ReportTitleRight");
            DropColumn("ReportHeaderFooterConfigs", "ReportTitleLeft");
            DropColumn("ReportHeaderFooterConfigs", "ReportTitleCenter");
            DropColumn("ReportHeaderFooterConfigs", "NameToDateSpacer");
            DropColumn("ReportHeaderFooterConfigs", "PaperSize");
            DropColumn("ReportHeaderFooterConfigs", "FontName");
            DropColumn("ReportHeaderFooterConfigs", "HeaderHeight");
            DropColumn("ReportHeaderFooterConfigs", "FooterHeight");
            DropColumn("ReportHeaderFooterConfigs", "MarginBottom");
            DropColumn("ReportHeaderFooterConfigs", "MarginTop");
            DropColumn("ReportHeaderFooterConfigs", "MarginRight");
            DropColumn("ReportHeaderFooterConfigs", "MarginLeft");
            DropColumn("ReportHeaderFooterConfigs", "FontSize");
            DropColumn("ReportHeaderFooterConfigs", "PaperWidth");
            DropColumn("ReportHeaderFooterConfigs", "AdditionalDataAfterReportHeader");
            DropColumn("ReportHeaderFooterConfigs", "ReportHeader");
            DropColumn("ReportHeaderFooterConfigs", "IsPrintDateAndTimeInNepali");
            DropColumn("ReportHeaderFooterConfigs", "IsPageNumberInNepali");
            DropColumn("ReportHeaderFooterConfigs", "IsReportInNepali");
            DropColumn("ReportHeaderFooterConfigs", "IsNameInNepali");
            // Dropping GalleryId and the Nepali flags discards those saved report settings for
            // every row. Reapplying Up brings the columns back without the old values.
            DropColumn("ReportHeaderFooterConfigs", "GalleryId");
            DropColumn("ReportHeaderFooterConfigs", "IsShowVatNo");
            DropColumn("ReportHeaderFooterConfigs", "IsShowTelephone");
            DropColumn("ReportHeaderFooterConfigs", "IsShowLocalTaxNo");
            DropColumn("ReportHeaderFooterConfigs", "IsShowEmail");
            DropColumn("ReportHeaderFooterConfigs", "IsShowAddress");
            DropColumn("ReportHeaderFooterConfigs", "IsAmountInWord");
            DropColumn("ReportHeaderFooterConfigs", "IsReportWithFooter");
            DropColumn("ReportHeaderFooterConfigs", "IsReportWithHeader");
            DropColumn("ReportHeaderFooterConfigs", "IsFooterOnEveryPageBottom");
            DropColumn("ReportHeaderFooterConfigs", "IsFooterOnCurrentPageBottom");
            DropColumn("ReportHeaderFooterConfigs", "IsPageNoWithTotal");
            DropColumn("ReportHeaderFooterConfigs", "PaperSizeValue");
            DropColumn("ReportHeaderFooterConfigs", "UserId");
            DropColumn("ReportHeaderFooterConfigs", "BranchId");
            DropColumn("ReportConfigs", "UserId");
            DropColumn("ReportConfigs", "BranchId");
            DropColumn("PriceHystories", "UserId");
            DropColumn("PriceHystories", "BranchId");
            DropColumn("PrevilageChanges", "UserId");
            DropColumn("PrevilageChanges", "BranchId");
            DropColumn("PIMasters", "UserId");
            DropColumn("PIMasters", "BranchId");
            DropColumn("Manufactors", "UserId");
            DropColumn("Manufactors", "BranchId");
            DropColumn("PIDetails", "UserId");
            DropColumn("PIDetails", "BranchId");
            DropColumn("GrnMasters", "UserId");
            DropColumn("GrnMasters", "BranchId");
            DropColumn("GrnDetails", "UserId");
            DropColumn("GrnDetails", "BranchId");
            DropColumn("Genericses", "UserId");
            DropColumn("Genericses", "BranchId");
            DropColumn("ExpenceMasters", "UserId");
            DropColumn("ExpenceMasters", "BranchId");
            DropColumn("Employees", "UserId");
            DropColumn("Employees", "BranchId");
            DropColumn("DBNamesViewModels", "UserId");
            DropColumn("DBNamesViewModels", "BranchId");
            DropColumn("DamageEntryMasters", "UserId");
            DropColumn("DamageEntryMasters", "BranchId");
            DropColumn("DamageEntries", "UserId");
            DropColumn("DamageEntries", "BranchId");
            DropColumn("CustMasters", "UserId");
            DropColumn("CustMasters", "BranchId");
            DropColumn("Customers", "UserId");
            DropColumn("Customers", "BranchId");
            DropColumn("CurrentStocks", "UserId");
            DropColumn("CurrentStocks", "BranchId");
            DropColumn("CompanyMasters", "UserId");
            DropColumn("CompanyMasters", "BranchId");
            DropColumn("Combos", "UserId");
            DropColumn("Combos", "BranchId");
            DropColumn("ComboDetails", "UserId");
            DropColumn("ComboDetails", "BranchId");
            // Branches loses its BranchId and UserId columns here, like every other table. Any key
            // columns the table already had are not touched by this migration.
            DropColumn("Branches", "UserId");
            DropColumn("Branches", "BranchId");
            DropColumn("AppDetails", "UserId");
            DropColumn("AppDetails", "BranchId");
            DropColumn("AppCurrencies", "UserId");
            DropColumn("AppCurrencies", "BranchId");
            // AppCountries was the first table in Up, so its pair is the last thing Down removes.
            // Once this call completes, every column Up added has been dropped.
            DropColumn("AppCountries", "UserId");
            DropColumn("AppCountries", "BranchId");
        }
    }
}
