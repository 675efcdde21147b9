namespace WebAPI.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Builders;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class addbranchanduserIdinalltable : DbMigration, IMigrationMetadata
    {
        private static object PaymentParameters(ParameterBuilder p) {
            return new {
                PaymentID = p.Int(),
                SalesID = p.Int(),
                CustomerNO = p.String(),
                Name = p.String(),
                FiscalYearID = p.Int(),
                Periods = p.String(),
                PaymentDate = p.Decimal(precision: 18, scale: 3),
                Amount = p.Decimal(precision: 18, scale: 3),
                PriceWithVat = p.Decimal(precision: 18, scale: 3),
                PayPrice = p.Decimal(precision: 18, scale: 3),
                Deference = p.Decimal(precision: 18, scale: 3),
                FinalTotal = p.Decimal(precision: 18, scale: 3),
                DeferenceTotal = p.Decimal(precision: 18, scale: 3),
                RemainingAmount = p.String(),
                VAT = p.Decimal(precision: 18, scale: 3),
                SpecificDiscount = p.Decimal(precision: 18, scale: 3),
                GeneralDiscount = p.Decimal(precision: 18, scale: 3),
                NetTotal = p.Decimal(precision: 18, scale: 3),
                Pay_IN_Currency = p.Decimal(precision: 18, scale: 3),
                Remainder = p.Decimal(precision: 18, scale: 3),
                Status = p.String(),
                OperatingSystemInfo = p.String(),
                Notes = p.String(),
                ScreenName = p.String(maxLength: 20),
                PayValue = p.Decimal(precision: 18, scale: 3),
                BranchID = p.Int(),
                TaxNotes = p.String(),
                CreatedAt = p.DateTime(),
            };
        }
        
        private static object PaymentWithBranchParameters(ParameterBuilder p) {
            return new {
                PaymentID = p.Int(),
                SalesID = p.Int(),
                BranchID = p.Int(),
                CustomerNO = p.String(),
                Name = p.String(),
                FiscalYearID = p.Int(),
                Periods = p.String(),
                PaymentDate = p.Decimal(precision: 18, scale: 3),
                Amount = p.Decimal(precision: 18, scale: 3),
                PriceWithVat = p.Decimal(precision: 18, scale: 3),
                PayPrice = p.Decimal(precision: 18, scale: 3),
                Deference = p.Decimal(precision: 18, scale: 3),
                FinalTotal = p.Decimal(precision: 18, scale: 3),
                DeferenceTotal = p.Decimal(precision: 18, scale: 3),
                RemainingAmount = p.String(),
                VAT = p.Decimal(precision: 18, scale: 3),
                SpecificDiscount = p.Decimal(precision: 18, scale: 3),
                GeneralDiscount = p.Decimal(precision: 18, scale: 3),
                NetTotal = p.Decimal(precision: 18, scale: 3),
                Pay_IN_Currency = p.Decimal(precision: 18, scale: 3),
                Remainder = p.Decimal(precision: 18, scale: 3),
                Status = p.String(),
                OperatingSystemInfo = p.String(),
                Notes = p.String(),
                ScreenName = p.String(maxLength: 20),
                PayValue = p.Decimal(precision: 18, scale: 3),
                UserID = p.Int(),
                TaxNotes = p.String(),
                CreatedAt = p.DateTime(),
            };
        }
        
        private static object PaymentDetailParameters(ParameterBuilder p) {
            return new {
                PaymentID = p.String(),
                SalesID = p.String(),
                BranchID = p.DateTime(),
                PaymentDate = p.String(),
                CustomerNO = p.String(),
                Name = p.String(),
                NetTotal = p.Decimal(precision: 18, scale: 3),
                CodeNO = p.String(),
                ISInstallment = p.String(),
                Amount = p.Decimal(precision: 18, scale: 3),
                VAT = p.Decimal(precision: 18, scale: 3),
                PriceWithVAT = p.Decimal(precision: 18, scale: 3),
                DistinationDescount = p.Decimal(precision: 18, scale: 3),
                GeniralDescount = p.Decimal(precision: 18, scale: 3),
                Deference = p.Decimal(precision: 18, scale: 3),
                FinalTotal = p.String(),
                PayPrice = p.Decimal(precision: 18, scale: 3),
                RemainingAmount = p.Decimal(precision: 18, scale: 3),
                Status = p.Decimal(precision: 18, scale: 3),
                CreatADte = p.Decimal(precision: 18, scale: 3),
                ISReviewed = p.Decimal(precision: 18, scale: 3),
                ReviewdBy = p.Decimal(precision: 18, scale: 3),
                ReviewdAt = p.Decimal(precision: 18, scale: 3),
                ISApproved = p.Decimal(precision: 18, scale: 3),
                AppovedBy = p.Decimal(precision: 18, scale: 3),
                AppovedAt = p.Decimal(precision: 18, scale: 3),
                SoftwereInfo = p.Decimal(precision: 18, scale: 3),
                OperatingSystemInfo = p.Decimal(precision: 18, scale: 3),
                CreatedBy = p.Decimal(precision: 18, scale: 3),
                Notes = p.Decimal(precision: 18, scale: 3),
                RejcetedReason = p.Decimal(precision: 18, scale: 3),
                LineNumber = p.Decimal(precision: 18, scale: 3),
                ScreenName = p.Decimal(precision: 18, scale: 3),
                BranchName = p.Decimal(precision: 18, scale: 3),
                PayType = p.Decimal(precision: 18, scale: 3),
                Period = p.Decimal(precision: 18, scale: 3),
                FiscalYearID = p.String(),
                YearID = p.String(),
                PayValue = p.String(),
                DeferenceTotal = p.Decimal(precision: 18, scale: 3),
                CreatedAt = p.String(),
                Pay_IN_Currency = p.DateTime(),
                Remainder = p.Int(),
                Value_pound = p.Int(),
                NoOfCheck = p.String(),
            };
        }
    }
}
