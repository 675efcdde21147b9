/*
 * Adds two nullable audit-style columns, UserId as a 64-bit integer and BranchId as a 32-bit
 * integer, to the same 51 inventory, purchase and sales tables, and removes them again on
 * rollback. Entity Framework 6's migrator calls Up when moving the database forward past this
 * migration and Down when moving it back below it. Up adds every UserId column first, then every
 * BranchId column. Down walks both lists in reverse, BranchId first and then UserId, so the two
 * methods stay mirror images of each other.
 */
namespace WebAPI.Migrations
{
    using System.Data.Entity.Migrations;
    
    public sealed partial class addbranchanduserIdinalltable : DbMigration
    {
        /// <summary>
        /// Makes 102 AddColumn calls, one UserId and one BranchId for each of 51 tables. No column
        /// sets nullable to false or supplies a default value, so every column is created nullable.
        /// Existing rows then hold NULL in both new columns, and the statements succeed on tables
        /// that already contain data.
        /// </summary>
        public override void Up()
        {
            // c.Long() maps to bigint on SQL Server and allows values up to about 9.22e18. For the
            // code-first model to match this schema, the property mapped to each of these columns
            // should be a nullable long. A non-nullable or int property would make Entity
            // Framework see the model as differing from the database, and the next scaffolded
            // migration would pick that difference up as a column change.
            AddColumn("dbo.inventorybatchtracking", "UserId", c => c.Long());
            AddColumn("dbo.inventorybinlocation", "UserId", c => c.Long());
            AddColumn("dbo.InventoryDetail", "UserId", c => c.Long());
            AddColumn("dbo.inventorymaster", "UserId", c => c.Long());
            AddColumn("dbo.inventoryserialtracking", "UserId", c => c.Long());
            // Each table name is passed verbatim as schema-qualified "dbo.<name>", so every string
            // must match an existing table exactly. Changing a spelling or casing here would make
            // the generated ALTER TABLE target a different table name. Down must repeat the
            // identical string for the same table.
            AddColumn("dbo.PurchasItemRequisitionRecevingDetail", "UserId", c => c.Long());
            AddColumn("dbo.ReturnReplacementInventoryMaster", "UserId", c => c.Long());
            AddColumn("dbo.SalePurchasAccountTax", "UserId", c => c.Long());
            AddColumn("dbo.SalePurchasAvgCost", "UserId", c => c.Long());
            AddColumn("dbo.SalePurchasExchangeAccounting", "UserId", c => c.Long());
            AddColumn("dbo.SalePurchasExchangeRate", "UserId", c => c.Long());
            AddColumn("dbo.SalePurchasInvoice", "UserId", c => c.Long());
            AddColumn("dbo.SalePurchasInvoiceDetail", "UserId", c => c.Long());
            AddColumn("dbo.SalePurchasMaster", "UserId", c => c.Long());
            // ItemRequisitionDetail sits between SalePurchasMaster and SalePurchasPayment in this
            // list. Down mirrors that position in reverse, so if tables are added or reordered
            // here, the matching DropColumn lines need the same treatment to keep the two methods
            // aligned.
            AddColumn("dbo.ItemRequisitionDetail", "UserId", c => c.Long());
            AddColumn("dbo.SalePurchasPayment", "UserId", c => c.Long());
            AddColumn("dbo.SalePurchasPaymentType", "UserId", c => c.Long());
            AddColumn("dbo.SalePurchasTransactionType", "UserId", c => c.Long());
            // From here the list moves from purchase and inventory tables to the sales account
            // subscription tables. Each table still gets the same nullable bigint UserId, with no
            // index or foreign key, so nothing in this migration ties the value to a users table.
            AddColumn("dbo.salesAccountSubcriptionDetail", "UserId", c => c.Long());
            AddColumn("dbo.salesAccountSubcriptionMaster", "UserId", c => c.Long());
            AddColumn("dbo.salesAccountSubscriptionDeliverLocation", "UserId", c => c.Long());
            AddColumn("dbo.salesAccountSubscriptionReceving", "UserId", c => c.Long());
            AddColumn("dbo.salesAccountSubscriptionReceivingDetail", "UserId", c => c.Long());
            AddColumn("dbo.salesAccountSubscriptionReceivingPayment", "UserId", c => c.Long());
            AddColumn("dbo.salesAccountSubscriptionReceivingReturn", "UserId", c => c.Long());
            AddColumn("dbo.salesAccountSubscriptionReturnDetail", "UserId", c => c.Long());
            AddColumn("dbo.salesAccountSubscriptionReturnReplacementDetail", "UserId", c => c.Long());
            AddColumn("dbo.salesAccountSubscriptionReturnReplacementMaster", "UserId", c => c.Long());
            // This is one of the longest table names in the list. It is still well under SQL
            // Server's 128-character identifier limit, so the name can be used as given in the
            // generated ALTER TABLE statement.
            AddColumn("dbo.salesAccountSubscriptionReturnReplacementReceiveFromCustomerDetail", "UserId", c => c.Long());
            AddColumn("dbo.salesAccountSubscriptionReturnReplacementReceiveFromCustomerMaster", "UserId", c => c.Long());
            AddColumn("dbo.salesAccountSubscriptionReturnReplacementSentToCustomerDetail", "UserId", c => c.Long());
            AddColumn("dbo.salesAccountSubscriptionReturnReplacementSentToCustomerMaster", "UserId", c => c.Long());
            AddColumn("dbo.salesAccountSubscriptionTax", "UserId", c => c.Long());
            AddColumn("dbo.salesAccountSubscriptionTerms", "UserId", c => c.Long());
            AddColumn("dbo.salesAccountSubscriptionTermTypeDetail", "UserId", c => c.Long());
            AddColumn("dbo.salesAccountWithOrderChangeMaster", "UserId", c => c.Long());
            AddColumn("dbo.salesAccountWithOrderDetail", "UserId", c => c.Long());
            AddColumn("dbo.salesAccountWithOrderMaster", "UserId", c => c.Long());
            AddColumn("dbo.salesAccountWithOrderPaymentMaster", "UserId", c => c.Long());
            AddColumn("dbo.salesAccountWithOrderPosCardDetail", "UserId", c => c.Long());
            // The credit note tables here, and the order tables that follow, receive the column
            // the same way as the others. Adding a nullable column with no default only changes
            // table metadata on SQL Server, so row count does not change what these statements
            // have to do.
            AddColumn("dbo.salesCreditNote", "UserId", c => c.Long());
            AddColumn("dbo.salesCreditNoteDetail", "UserId", c => c.Long());
            AddColumn("dbo.salesCreditNotePayment", "UserId", c => c.Long());
            AddColumn("dbo.salesOrderChangeDetail", "UserId", c => c.Long());
            AddColumn("dbo.salesOrderSubscriptionDetail", "UserId", c => c.Long());
            AddColumn("dbo.salesOrderSubscriptionMaster", "UserId", c => c.Long());
            AddColumn("dbo.salesOrderSubscriptionTax", "UserId", c => c.Long());
            AddColumn("dbo.salespaymenttype", "UserId", c => c.Long());
            AddColumn("dbo.SalesPosCashierShift", "UserId", c => c.Long());
            AddColumn("dbo.salesservicetype", "UserId", c => c.Long());
            // This is the last UserId addition. If a step fails partway through, the migrator does
            // not record this migration as applied, and retrying the migration reruns every
            // AddColumn from the first one.
            AddColumn("dbo.salesTaxType", "UserId", c => c.Long());

            // BranchId uses c.Int(), which maps to a 32-bit int with a range up to 2,147,483,647,
            // unlike UserId's bigint. The mapped model property should be a nullable int for the
            // same model-matching reason as UserId. This block lists the same 51 tables in the
            // same order as the UserId block.
            AddColumn("dbo.inventorybatchtracking", "BranchId", c => c.Int());
            AddColumn("dbo.inventorybinlocation", "BranchId", c => c.Int());
            AddColumn("dbo.InventoryDetail", "BranchId", c => c.Int());
            AddColumn("dbo.inventorymaster", "BranchId", c => c.Int());
            AddColumn("dbo.inventoryserialtracking", "BranchId", c => c.Int());
            AddColumn("dbo.PurchasItemRequisitionRecevingDetail", "BranchId", c => c.Int());
            AddColumn("dbo.ReturnReplacementInventoryMaster", "BranchId", c => c.Int());
            AddColumn("dbo.SalePurchasAccountTax", "BranchId", c => c.Int());
            AddColumn("dbo.SalePurchasAvgCost", "BranchId", c => c.Int());
            AddColumn("dbo.SalePurchasExchangeAccounting", "BranchId", c => c.Int());
            AddColumn("dbo.SalePurchasExchangeRate", "BranchId", c => c.Int());
            // As with UserId, no nullable flag or default is given, so existing invoice rows get
            // NULL for BranchId. Code that reads these rows has to handle a missing branch value
            // for records written before the column existed.
            AddColumn("dbo.SalePurchasInvoice", "BranchId", c => c.Int());
            AddColumn("dbo.SalePurchasInvoiceDetail", "BranchId", c => c.Int());
            AddColumn("dbo.SalePurchasMaster", "BranchId", c => c.Int());
            AddColumn("dbo.ItemRequisitionDetail", "BranchId", c => c.Int());
            AddColumn("dbo.SalePurchasPayment", "BranchId", c => c.Int());
            AddColumn("dbo.SalePurchasPaymentType", "BranchId", c => c.Int());
            AddColumn("dbo.SalePurchasTransactionType", "BranchId", c => c.Int());
            AddColumn("dbo.salesAccountSubcriptionDetail", "BranchId", c => c.Int());
            AddColumn("dbo.salesAccountSubcriptionMaster", "BranchId", c => c.Int());
            AddColumn("dbo.salesAccountSubscriptionDeliverLocation", "BranchId", c => c.Int());
            AddColumn("dbo.salesAccountSubscriptionReceving", "BranchId", c => c.Int());
            AddColumn("dbo.salesAccountSubscriptionReceivingDetail", "BranchId", c => c.Int());
            AddColumn("dbo.salesAccountSubscriptionReceivingPayment", "BranchId", c => c.Int());
            AddColumn("dbo.salesAccountSubscriptionReceivingReturn", "BranchId", c => c.Int());
            AddColumn("dbo.salesAccountSubscriptionReturnDetail", "BranchId", c => c.Int());
            AddColumn("dbo.salesAccountSubscriptionReturnReplacementDetail", "BranchId", c => c.Int());
            AddColumn("dbo.salesAccountSubscriptionReturnReplacementMaster", "BranchId", c => c.Int());
            AddColumn("dbo.salesAccountSubscriptionReturnReplacementReceiveFromCustomerDetail", "BranchId", c => c.Int());
            AddColumn("dbo.salesAccountSubscriptionReturnReplacementReceiveFromCustomerMaster", "BranchId", c => c.Int());
            AddColumn("dbo.salesAccountSubscriptionReturnReplacementSentToCustomerDetail", "BranchId", c => c.Int());
            AddColumn("dbo.salesAccountSubscriptionReturnReplacementSentToCustomerMaster", "BranchId", c => c.Int());
            AddColumn("dbo.salesAccountSubscriptionTax", "BranchId", c => c.Int());
            AddColumn("dbo.salesAccountSubscriptionTerms", "BranchId", c => c.Int());
            AddColumn("dbo.salesAccountSubscriptionTermTypeDetail", "BranchId", c => c.Int());
            AddColumn("dbo.salesAccountWithOrderChangeMaster", "BranchId", c => c.Int());
            AddColumn("dbo.salesAccountWithOrderDetail", "BranchId", c => c.Int());
            AddColumn("dbo.salesAccountWithOrderMaster", "BranchId", c => c.Int());
            // These order payment and card detail tables get BranchId exactly like the tables
            // above. No index, key or constraint is created anywhere in Up, so every one of these
            // columns can later be dropped without first removing dependent objects.
            AddColumn("dbo.salesAccountWithOrderPaymentMaster", "BranchId", c => c.Int());
            AddColumn("dbo.salesAccountWithOrderPosCardDetail", "BranchId", c => c.Int());
            AddColumn("dbo.salesCreditNote", "BranchId", c => c.Int());
            AddColumn("dbo.salesCreditNoteDetail", "BranchId", c => c.Int());
            AddColumn("dbo.salesCreditNotePayment", "BranchId", c => c.Int());
            AddColumn("dbo.salesOrderChangeDetail", "BranchId", c => c.Int());
            AddColumn("dbo.salesOrderSubscriptionDetail", "BranchId", c => c.Int());
            AddColumn("dbo.salesOrderSubscriptionMaster", "BranchId", c => c.Int());
            AddColumn("dbo.salesOrderSubscriptionTax", "BranchId", c => c.Int());
            AddColumn("dbo.salespaymenttype", "BranchId", c => c.Int());
            AddColumn("dbo.SalesPosCashierShift", "BranchId", c => c.Int());
            AddColumn("dbo.salesservicetype", "BranchId", c => c.Int());
            // This is the final AddColumn, and it closes the BranchId block with the same table
            // that ends the UserId block. That shared last table is what Down starts from when it
            // undoes Up in reverse.
            AddColumn("dbo.salesTaxType", "BranchId", c => c.Int());
        }
        
        /// <summary>
        /// Undoes Up with 102 DropColumn calls. Dropping a column permanently deletes whatever
        /// UserId or BranchId values were stored in it, so rolling back past this migration loses
        /// that data. Reapplying Up afterwards recreates the columns only as empty NULL columns.
        /// </summary>
        public override void Down()
        {
            // The BranchId drops come first, in exact reverse of the order Up added them, starting
            // from salesTaxType and ending at inventorybatchtracking. Since this migration creates
            // no dependencies between the columns, the reverse order keeps Down a mirror of Up
            // rather than being needed for correctness.
            DropColumn("dbo.salesTaxType", "BranchId");
            DropColumn("dbo.salesservicetype", "BranchId");
            DropColumn("dbo.SalesPosCashierShift", "BranchId");
            DropColumn("dbo.salespaymenttype", "BranchId");
            DropColumn("dbo.salesOrderSubscriptionTax", "BranchId");
            DropColumn("dbo.salesOrderSubscriptionMaster", "BranchId");
            DropColumn("dbo.salesOrderSubscriptionDetail", "BranchId");
            DropColumn("dbo.salesOrderChangeDetail", "BranchId");
            DropColumn("dbo.salesCreditNotePayment", "BranchId");
            DropColumn("dbo.salesCreditNoteDetail", "BranchId");
            DropColumn("dbo.salesCreditNote", "BranchId");
            DropColumn("dbo.salesAccountWithOrderPosCardDetail", "BranchId");
            DropColumn("dbo.salesAccountWithOrderPaymentMaster", "BranchId");
            DropColumn("dbo.salesAccountWithOrderMaster", "BranchId");
            DropColumn("dbo.salesAccountWithOrderDetail", "BranchId");
            DropColumn("dbo.salesAccountWithOrderChangeMaster", "BranchId");
            DropColumn("dbo.salesAccountSubscriptionTermTypeDetail", "BranchId");
            DropColumn("dbo.salesAccountSubscriptionTerms", "BranchId");
            DropColumn("dbo.salesAccountSubscriptionTax", "BranchId");
            DropColumn("dbo.salesAccountSubscriptionReturnReplacementSentToCustomerMaster", "BranchId");
            DropColumn("dbo.salesAccountSubscriptionReturnReplacementSentToCustomerDetail", "BranchId");
            DropColumn("dbo.salesAccountSubscriptionReturnReplacementReceiveFromCustomerMaster", "BranchId");
            DropColumn("dbo.salesAccountSubscriptionReturnReplacementReceiveFromCustomerDetail", "BranchId");
            DropColumn("dbo.salesAccountSubscriptionReturnReplacementMaster", "BranchId");
            DropColumn("dbo.salesAccountSubscriptionReturnReplacementDetail", "BranchId");
            DropColumn("dbo.salesAccountSubscriptionReturnDetail", "BranchId");
            DropColumn("dbo.salesAccountSubscriptionReceivingReturn", "BranchId");
            DropColumn("dbo.salesAccountSubscriptionReceivingPayment", "BranchId");
            DropColumn("dbo.salesAccountSubscriptionReceivingDetail", "BranchId");
            DropColumn("dbo.salesAccountSubscriptionReceving", "BranchId");
            DropColumn("dbo.salesAccountSubscriptionDeliverLocation", "BranchId");
            DropColumn("dbo.salesAccountSubcriptionMaster", "BranchId");
            DropColumn("dbo.salesAccountSubcriptionDetail", "BranchId");
            DropColumn("dbo.SalePurchasTransactionType", "BranchId");
            DropColumn("dbo.SalePurchasPaymentType", "BranchId");
            DropColumn("dbo.SalePurchasPayment", "BranchId");
            // ItemRequisitionDetail again sits between SalePurchasPayment and SalePurchasMaster,
            // which is the reverse of its position in Up. Each table and column pair here must
            // match a pair added in Up, or the DROP would refer to a column that does not exist.
            DropColumn("dbo.ItemRequisitionDetail", "BranchId");
            DropColumn("dbo.SalePurchasMaster", "BranchId");
            DropColumn("dbo.SalePurchasInvoiceDetail", "BranchId");
            DropColumn("dbo.SalePurchasInvoice", "BranchId");
            DropColumn("dbo.SalePurchasExchangeRate", "BranchId");
            DropColumn("dbo.SalePurchasExchangeAccounting", "BranchId");
            DropColumn("dbo.SalePurchasAvgCost", "BranchId");
            DropColumn("dbo.SalePurchasAccountTax", "BranchId");
            DropColumn("dbo.ReturnReplacementInventoryMaster", "BranchId");
            DropColumn("dbo.PurchasItemRequisitionRecevingDetail", "BranchId");
            DropColumn("dbo.inventoryserialtracking", "BranchId");
            DropColumn("dbo.inventorymaster", "BranchId");
            DropColumn("dbo.InventoryDetail", "BranchId");
            DropColumn("dbo.inventorybinlocation", "BranchId");
            // This is the last BranchId drop, and it matches the first BranchId line in Up. After
            // this line, no table touched by this migration still has a BranchId column from this
            // migration.
            DropColumn("dbo.inventorybatchtracking", "BranchId");
            // The UserId drops follow, again in reverse of Up's order. The column name string
            // "UserId" has to match Up's spelling exactly, including case, because the DROP
            // targets the column by that name.
            DropColumn("dbo.salesTaxType", "UserId");
            DropColumn("dbo.salesservicetype", "UserId");
            DropColumn("dbo.SalesPosCashierShift", "UserId");
            DropColumn("dbo.salespaymenttype", "UserId");
            DropColumn("dbo.salesOrderSubscriptionTax", "UserId");
            DropColumn("dbo.salesOrderSubscriptionMaster", "UserId");
            DropColumn("dbo.salesOrderSubscriptionDetail", "UserId");
            DropColumn("dbo.salesOrderChangeDetail", "UserId");
            DropColumn("dbo.salesCreditNotePayment", "UserId");
            DropColumn("dbo.salesCreditNoteDetail", "UserId");
            DropColumn("dbo.salesCreditNote", "UserId");
            DropColumn("dbo.salesAccountWithOrderPosCardDetail", "UserId");
            DropColumn("dbo.salesAccountWithOrderPaymentMaster", "UserId");
            DropColumn("dbo.salesAccountWithOrderMaster", "UserId");
            DropColumn("dbo.salesAccountWithOrderDetail", "UserId");
            DropColumn("dbo.salesAccountWithOrderChangeMaster", "UserId");
            DropColumn("dbo.salesAccountSubscriptionTermTypeDetail", "UserId");
            DropColumn("dbo.salesAccountSubscriptionTerms", "UserId");
            DropColumn("dbo.salesAccountSubscriptionTax", "UserId");
            DropColumn("dbo.salesAccountSubscriptionReturnReplacementSentToCustomerMaster", "UserId");
            DropColumn("dbo.salesAccountSubscriptionReturnReplacementSentToCustomerDetail", "UserId");
            DropColumn("dbo.salesAccountSubscriptionReturnReplacementReceiveFromCustomerMaster", "UserId");
            DropColumn("dbo.salesAccountSubscriptionReturnReplacementReceiveFromCustomerDetail", "UserId");
            DropColumn("dbo.salesAccountSubscriptionReturnReplacementMaster", "UserId");
            DropColumn("dbo.salesAccountSubscriptionReturnReplacementDetail", "UserId");
            DropColumn("dbo.salesAccountSubscriptionReturnDetail", "UserId");
            DropColumn("dbo.salesAccountSubscriptionReceivingReturn", "UserId");
            DropColumn("dbo.salesAccountSubscriptionReceivingPayment", "UserId");
            DropColumn("dbo.salesAccountSubscriptionReceivingDetail", "UserId");
            DropColumn("dbo.salesAccountSubscriptionReceving", "UserId");
            DropColumn("dbo.salesAccountSubscriptionDeliverLocation", "UserId");
            DropColumn("dbo.salesAccountSubcriptionMaster", "UserId");
            DropColumn("dbo.salesAccountSubcriptionDetail", "UserId");
            DropColumn("dbo.SalePurchasTransactionType", "UserId");
            DropColumn("dbo.SalePurchasPaymentType", "UserId");
            DropColumn("dbo.SalePurchasPayment", "UserId");
            DropColumn("dbo.ItemRequisitionDetail", "UserId");
            DropColumn("dbo.SalePurchasMaster", "UserId");
            DropColumn("dbo.SalePurchasInvoiceDetail", "UserId");
            DropColumn("dbo.SalePurchasInvoice", "UserId");
            DropColumn("dbo.SalePurchasExchangeRate", "UserId");
            DropColumn("dbo.SalePurchasExchangeAccounting", "UserId");
            DropColumn("dbo.SalePurchasAvgCost", "UserId");
            DropColumn("dbo.SalePurchasAccountTax", "UserId");
            DropColumn("dbo.ReturnReplacementInventoryMaster", "UserId");
            DropColumn("dbo.PurchasItemRequisitionRecevingDetail", "UserId");
            DropColumn("dbo.inventoryserialtracking", "UserId");
            DropColumn("dbo.inventorymaster", "UserId");
            DropColumn("dbo.InventoryDetail", "UserId");
            DropColumn("dbo.inventorybinlocation", "UserId");
            // This final drop matches the very first AddColumn in Up, which completes the mirror.
            // After it, the 51 tables have the same columns they had before Up ran.
            DropColumn("dbo.inventorybatchtracking", "UserId");
        }
    }
}
