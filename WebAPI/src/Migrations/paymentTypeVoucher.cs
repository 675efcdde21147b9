/*
 * Adds a PaymentType text column of at most 15 characters to the Vouchers table, then redefines
 * the Voucher_Insert and Voucher_Update stored procedures so each takes a PaymentType parameter
 * and writes it. The column is added before the procedures are altered, so the procedure bodies
 * that name it refer to a column that already exists. Down removes the column and then throws, so
 * this migration cannot be reverted by running Down.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class paymentTypeVoucher : DbMigration
    {
        public override void Up()
        {
            // The maxLength of 15 here matches the PaymentType parameter declared in both
            // procedures below.
            AddColumn("dbo.Vouchers", "PaymentType", c => c.String(maxLength: 15));
            // The parameter list must stay in step with the column and VALUES lists in the body; a
            // column added to the table needs an entry in all three. After the INSERT,
            // scope_identity() fetches the new VoucherId, and the final SELECT returns it. If the
            // INSERT affected no rows, the @@ROWCOUNT check stops any id from being returned.
            AlterStoredProcedure(
                "dbo.Voucher_Insert",
                p => new
                    {
                        BillNo = p.Int(),
                        VoucheNo = p.String(),
                        AccountCode = p.String(),
                        AccountName = p.String(),
                        DDate = p.DateTime(),
                        CreatedOn = p.DateTime(),
                        Dr = p.Decimal(precision: 18, scale: 3),
                        Cr = p.Decimal(precision: 18, scale: 3),
                        Type = p.String(maxLength: 200),
                        Description = p.String(),
                        TransactionId = p.Int(),
                        FormType = p.String(maxLength: 15),
                        PaymentType = p.String(maxLength: 15),
                        ParentCode = p.String(),
                        HeadCode = p.Int(),
                        OrderNO = p.Int(),
                        RID = p.String(),
                        Status = p.Int(),
                        BranchId = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"INSERT [dbo].[Vouchers]([BillNo], [VoucheNo], [AccountCode], [AccountName], [DDate], [CreatedOn], [Dr], [Cr], [Type], [Description], [TransactionId], [FormType], [PaymentType], [ParentCode], [HeadCode], [OrderNO], [RID], [Status], [BranchId], [UserId])
                      VALUES (@BillNo, @VoucheNo, @AccountCode, @AccountName, @DDate, @CreatedOn, @Dr, @Cr, @Type, @Description, @TransactionId, @FormType, @PaymentType, @ParentCode, @HeadCode, @OrderNO, @RID, @Status, @BranchId, @UserId)
                      
                      DECLARE @VoucherId int
                      SELECT @VoucherId = [VoucherId]
                      FROM [dbo].[Vouchers]
                      WHERE @@ROWCOUNT > 0 AND [VoucherId] = scope_identity()
                      
                      SELECT t0.[VoucherId]
                      FROM [dbo].[Vouchers] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[VoucherId] = @VoucherId"
            );
            
            // The UPDATE sets every column, PaymentType included, from its parameter, and matches
            // on VoucherId. Any column left out of the call is overwritten rather than kept.
            AlterStoredProcedure(
                "dbo.Voucher_Update",
                p => new
                    {
                        VoucherId = p.Int(),
                        BillNo = p.Int(),
                        VoucheNo = p.String(),
                        AccountCode = p.String(),
                        AccountName = p.String(),
                        DDate = p.DateTime(),
                        CreatedOn = p.DateTime(),
                        Dr = p.Decimal(precision: 18, scale: 3),
                        Cr = p.Decimal(precision: 18, scale: 3),
                        Type = p.String(maxLength: 200),
                        Description = p.String(),
                        TransactionId = p.Int(),
                        FormType = p.String(maxLength: 15),
                        PaymentType = p.String(maxLength: 15),
                        ParentCode = p.String(),
                        HeadCode = p.Int(),
                        OrderNO = p.Int(),
                        RID = p.String(),
                        Status = p.Int(),
                        BranchId = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"UPDATE [dbo].[Vouchers]
                      SET [BillNo] = @BillNo, [VoucheNo] = @VoucheNo, [AccountCode] = @AccountCode, [AccountName] = @AccountName, [DDate] = @DDate, [CreatedOn] = @CreatedOn, [Dr] = @Dr, [Cr] = @Cr, [Type] = @Type, [Description] = @Description, [TransactionId] = @TransactionId, [FormType] = @FormType, [PaymentType] = @PaymentType, [ParentCode] = @ParentCode, [HeadCode] = @HeadCode, [OrderNO] = @OrderNO, [RID] = @RID, [Status] = @Status, [BranchId] = @BranchId, [UserId] = @UserId
                      WHERE ([VoucherId] = @VoucherId)");
            
        }
        
        /// <summary>
        /// Reverting reaches DropColumn first, but the exception that follows ends the method.
        /// </summary>
        public override void Down()
        {
            DropColumn("dbo.Vouchers", "PaymentType");
            // The procedure bodies cannot be generated in reverse, so this exception is raised
            // whenever this migration is reverted.
            throw new NotSupportedException("Scaffolding create or alter procedure operations is not supported in down methods.");
        }
    }
}
