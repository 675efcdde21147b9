namespace WebAPI.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class fixvoucherdates : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(fixvoucherdates));
        
        string IMigrationMetadata.Id
        {
            get { return "202303151100213_fix-voucher-dates"; }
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
            AddColumn("dbo.ChequeDetails", "Date", c => c.DateTime(nullable: false));
            AddColumn("dbo.Vouchers", "CreatedOn", c => c.DateTime(nullable: false));
            AlterColumn("dbo.CurrencyDetails", "Date", c => c.DateTime(nullable: false));
            AlterColumn("dbo.GoldDetails", "Date", c => c.DateTime(nullable: false));
            AlterColumn("dbo.Vouchers", "DDate", c => c.DateTime(nullable: false));
            
            AlterStoredProcedure(
                "dbo.ChequeDetail_Insert",
                p => new
                    {
                        PaymentId = p.Int(),
                        PaymentType = p.String(),
                        Description = p.String(),
                        Net = p.Decimal(precision: 18, scale: 3),
                        Amount = p.Decimal(precision: 18, scale: 3),
                        Remarks = p.String(),
                        ChequeNumber = p.Int(),
                        ChequeDate = p.DateTime(),
                        Date = p.DateTime(),
                        ConvertType = p.String(),
                        Vno = p.String(),
                        GoldRate = p.String(),
                        Status = p.String(),
                        BankId = p.Int(),
                        BankAccountHolderId = p.Int(),
                        AccountNo = p.String(),
                        TransactionId = p.Int(),
                        FormType = p.String(),
                        ChildCode = p.String(),
                        BranchId = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"INSERT [dbo].[ChequeDetails]([PaymentId], [PaymentType], [Description], [Net], [Amount], [Remarks], [ChequeNumber], [ChequeDate], [Date], [ConvertType], [Vno], [GoldRate], [Status], [BankId], [BankAccountHolderId], [AccountNo], [TransactionId], [FormType], [ChildCode], [BranchId], [UserId])
                      VALUES (@PaymentId, @PaymentType, @Description, @Net, @Amount, @Remarks, @ChequeNumber, @ChequeDate, @Date, @ConvertType, @Vno, @GoldRate, @Status, @BankId, @BankAccountHolderId, @AccountNo, @TransactionId, @FormType, @ChildCode, @BranchId, @UserId)
                      
                      DECLARE @Id int
                      SELECT @Id = [Id]
                      FROM [dbo].[ChequeDetails]
                      WHERE @@ROWCOUNT > 0 AND [Id] = scope_identity()
                      
                      SELECT t0.[Id]
                      FROM [dbo].[ChequeDetails] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[Id] = @Id"
            );
            
            AlterStoredProcedure(
                "dbo.ChequeDetail_Update",
                p => new
                    {
                        Id = p.Int(),
                        PaymentId = p.Int(),
                        PaymentType = p.String(),
                        Description = p.String(),
                        Net = p.Decimal(precision: 18, scale: 3),
                        Amount = p.Decimal(precision: 18, scale: 3),
                        Remarks = p.String(),
                        ChequeNumber = p.Int(),
                        ChequeDate = p.DateTime(),
                        Date = p.DateTime(),
                        ConvertType = p.String(),
                        Vno = p.String(),
                        GoldRate = p.String(),
                        Status = p.String(),
                        BankId = p.Int(),
                        BankAccountHolderId = p.Int(),
                        AccountNo = p.String(),
                        TransactionId = p.Int(),
                        FormType = p.String(),
                        ChildCode = p.String(),
                        BranchId = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"UPDATE [dbo].[ChequeDetails]
                      SET [PaymentId] = @PaymentId, [PaymentType] = @PaymentType, [Description] = @Description, [Net] = @Net, [Amount] = @Amount, [Remarks] = @Remarks, [ChequeNumber] = @ChequeNumber, [ChequeDate] = @ChequeDate, [Date] = @Date, [ConvertType] = @ConvertType, [Vno] = @Vno, [GoldRate] = @GoldRate, [Status] = @Status, [BankId] = @BankId, [BankAccountHolderId] = @BankAccountHolderId, [AccountNo] = @AccountNo, [TransactionId] = @TransactionId, [FormType] = @FormType, [ChildCode] = @ChildCode, [BranchId] = @BranchId, [UserId] = @UserId
                      WHERE ([Id] = @Id)"
            );
            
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
                        ParentCode = p.String(),
                        HeadCode = p.Int(),
                        OrderNO = p.Int(),
                        RID = p.Int(),
                        Status = p.String(),
                        BranchId = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"INSERT [dbo].[Vouchers]([BillNo], [VoucheNo], [AccountCode], [AccountName], [DDate], [CreatedOn], [Dr], [Cr], [Type], [Description], [TransactionId], [FormType], [ParentCode], [HeadCode], [OrderNO], [RID], [Status], [BranchId], [UserId])
                      VALUES (@BillNo, @VoucheNo, @AccountCode, @AccountName, @DDate, @CreatedOn, @Dr, @Cr, @Type, @Description, @TransactionId, @FormType, @ParentCode, @HeadCode, @OrderNO, @RID, @Status, @BranchId, @UserId)
                      
                      DECLARE @VoucherId int
                      SELECT @VoucherId = [VoucherId]
                      FROM [dbo].[Vouchers]
                      WHERE @@ROWCOUNT > 0 AND [VoucherId] = scope_identity()
                      
                      SELECT t0.[VoucherId]
                      FROM [dbo].[Vouchers] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[VoucherId] = @VoucherId"
            );
            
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
                        ParentCode = p.String(),
                        HeadCode = p.Int(),
                        OrderNO = p.Int(),
                        RID = p.Int(),
                        Status = p.String(),
                        BranchId = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"UPDATE [dbo].[Vouchers]
                      SET [BillNo] = @BillNo, [VoucheNo] = @VoucheNo, [AccountCode] = @AccountCode, [AccountName] = @AccountName, [DDate] = @DDate, [CreatedOn] = @CreatedOn, [Dr] = @Dr, [Cr] = @Cr, [Type] = @Type, [Description] = @Description, [TransactionId] = @TransactionId, [FormType] = @FormType, [ParentCode] = @ParentCode, [HeadCode] = @HeadCode, [OrderNO] = @OrderNO, [RID] = @RID, [Status] = @Status, [BranchId] = @BranchId, [UserId] = @UserId
                      WHERE ([VoucherId] = @VoucherId)"
            );
            
        }
        
        public override void Down()
        {
            AlterColumn("dbo.Vouchers", "DDate", c => c.DateTime());
            AlterColumn("dbo.GoldDetails", "Date", c => c.DateTime());
            AlterColumn("dbo.CurrencyDetails", "Date", c => c.DateTime());
            DropColumn("dbo.Vouchers", "CreatedOn");
            DropColumn("dbo.ChequeDetails", "Date");
            throw new NotSupportedException("Scaffolding create or alter procedure operations is not supported in down methods.");
        }
    }
}
