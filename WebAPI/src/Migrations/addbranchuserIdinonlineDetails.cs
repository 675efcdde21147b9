/*
 * Adds BranchId and UserId columns to the OnlineDetails table and rewrites its insert and update
 * stored procedures so both columns are written. Up adds the columns before altering the
 * procedures, because the new procedure bodies reference them. Down removes the columns but then
 * throws, so it cannot restore the earlier procedure definitions.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class addbranchuserIdinonlineDetails : DbMigration
    {
        public override void Up()
        {
            // BranchId is a non-nullable int, so every insert has to supply it; the insert
            // procedure passes @BranchId for this.
            AddColumn("dbo.OnlineDetails", "BranchId", c => c.Int(nullable: false));
            // UserId is added as a nullable string column with no length given.
            AddColumn("dbo.OnlineDetails", "UserId", c => c.String());
            // The insert procedure writes all eighteen columns in parameter order. It then reads
            // the new key through scope_identity() and returns it as a one-column result set. The
            // @@ROWCOUNT > 0 checks make that result set empty when no row was written.
            AlterStoredProcedure(
                "dbo.OnlineDetail_Insert",
                p => new
                    {
                        PaymentId = p.Int(),
                        PaymentType = p.String(),
                        Description = p.String(),
                        Net = p.Decimal(precision: 18, scale: 3),
                        Amount = p.Decimal(precision: 18, scale: 3),
                        Remarks = p.String(),
                        Date = p.DateTime(),
                        ConvertType = p.String(),
                        Vno = p.String(),
                        Status = p.String(),
                        BankId = p.Int(),
                        BankAccountHolderId = p.Int(),
                        AccountNo = p.String(),
                        TransactionId = p.String(),
                        FormType = p.String(),
                        ChildCode = p.Int(),
                        BranchId = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"INSERT [dbo].[OnlineDetails]([PaymentId], [PaymentType], [Description], [Net], [Amount], [Remarks], [Date], [ConvertType], [Vno], [Status], [BankId], [BankAccountHolderId], [AccountNo], [TransactionId], [FormType], [ChildCode], [BranchId], [UserId])
                      VALUES (@PaymentId, @PaymentType, @Description, @Net, @Amount, @Remarks, @Date, @ConvertType, @Vno, @Status, @BankId, @BankAccountHolderId, @AccountNo, @TransactionId, @FormType, @ChildCode, @BranchId, @UserId)
                      
                      DECLARE @Id int
                      SELECT @Id = [Id]
                      FROM [dbo].[OnlineDetails]
                      WHERE @@ROWCOUNT > 0 AND [Id] = scope_identity()
                      
                      SELECT t0.[Id]
                      FROM [dbo].[OnlineDetails] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[Id] = @Id"
            );
            
            // The update procedure overwrites every column of the row matching @Id, including the
            // new BranchId and UserId. Callers must therefore pass current values even for fields
            // they are not changing. An @Id that matches no row updates nothing.
            AlterStoredProcedure(
                "dbo.OnlineDetail_Update",
                p => new
                    {
                        Id = p.Int(),
                        PaymentId = p.Int(),
                        PaymentType = p.String(),
                        Description = p.String(),
                        Net = p.Decimal(precision: 18, scale: 3),
                        Amount = p.Decimal(precision: 18, scale: 3),
                        Remarks = p.String(),
                        Date = p.DateTime(),
                        ConvertType = p.String(),
                        Vno = p.String(),
                        Status = p.String(),
                        BankId = p.Int(),
                        BankAccountHolderId = p.Int(),
                        AccountNo = p.String(),
                        TransactionId = p.String(),
                        FormType = p.String(),
                        ChildCode = p.Int(),
                        BranchId = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"UPDATE [dbo].[OnlineDetails]
                      SET [PaymentId] = @PaymentId, [PaymentType] = @PaymentType, [Description] = @Description, [Net] = @Net, [Amount] = @Amount, [Remarks] = @Remarks, [Date] = @Date, [ConvertType] = @ConvertType, [Vno] = @Vno, [Status] = @Status, [BankId] = @BankId, [BankAccountHolderId] = @BankAccountHolderId, [AccountNo] = @AccountNo, [TransactionId] = @TransactionId, [FormType] = @FormType, [ChildCode] = @ChildCode, [BranchId] = @BranchId, [UserId] = @UserId
                      WHERE ([Id] = @Id)"
            );
            
        }
        
        /// <summary>
        /// Reverts the columns in the reverse order that Up added them.
        /// </summary>
        public override void Down()
        {
            DropColumn("dbo.OnlineDetails", "UserId");
            DropColumn("dbo.OnlineDetails", "BranchId");
            // Down stops here after both columns are dropped. The procedures keep the definitions
            // set by Up, so a rollback must restore them separately.
            throw new NotSupportedException("Scaffolding create or alter procedure operations is not supported in down methods.");
        }
    }
}
