/*
 * Defines an Entity Framework 6 code-first migration that creates the leave-balance table
 * dbo.tblleave_balance and removes it again. Up builds the table in a single CreateTable call,
 * whose anonymous-object lambda lists every column with its SQL type, nullability and size, and
 * then declares a composite primary key. Down drops that table. The migration runner calls Up when
 * the database moves forward past this migration and Down when it is rolled back below it, so the
 * two methods must stay mirror images of each other. The two methods share no state.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class _20aug : DbMigration
    {
        /// <summary>
        /// Runs when migrating forward. The table starts empty, so the NOT NULL columns without
        /// default values convert no existing data here. Later inserts must supply a value for each
        /// of them, or the database rejects the row. The key is the pair (e_id, leave_period), so
        /// one row exists per pair: rows (42, 1) and (42, 2) can coexist, but a second (42, 1)
        /// fails with a key violation. Once applied, this migration is recorded and not rerun, so
        /// schema changes need a new migration rather than edits here.
        /// </summary>
        public override void Up()
        {
            // Each property of the anonymous object becomes a column with the same name. Every
            // c.Decimal(nullable: false, precision: 18, scale: 3) column becomes decimal(18,3) NOT
            // NULL, with 15 digits before the point and 3 after. So 2.5 is stored as 2.500, and
            // the largest value is 999999999999999.999. Most amounts come in pairs, a plain name
            // and the same name ending in _SL, which share this type. Keeping the two members of a
            // pair in step is up to the code that writes them.
            CreateTable(
                "dbo.tblleave_balance",
                c => new
                    {
                        e_id = c.Long(nullable: false),
                        leave_period = c.Int(nullable: false),
                        LeaveCreditPrev = c.Decimal(nullable: false, precision: 18, scale: 3),
                        CarryFwdPrevYear = c.Decimal(nullable: false, precision: 18, scale: 3),
                        CarryFwdPrevYear_SL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        LeaveType = c.String(maxLength: 8),
                        CreatedUser = c.String(),
                        CreatedTime = c.DateTime(),
                        ModifiedUser = c.String(),
                        ModifiedTime = c.DateTime(),
                        Closing = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Closing_SL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Opening = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Opening_SL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Availed = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Availed_SL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        LeaveCredited = c.Decimal(nullable: false, precision: 18, scale: 3),
                        LeaveCredited_SL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Encash = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Encash_SL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        DeleteFlag = c.String(maxLength: 1),
                        Expire = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expire_SL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Cancelled = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Cancelled_SL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        MarkAsLWP = c.Decimal(nullable: false, precision: 18, scale: 3),
                        MarkAsLWP_SL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Adjustment = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Adjustment_SL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        LWP = c.Decimal(nullable: false, precision: 18, scale: 3),
                        LWP_SL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        LeaveCreditYear = c.String(maxLength: 20),
                        CarryFwd_SL = c.String(maxLength: 8),
                        res_carry = c.String(maxLength: 1),
                        res_carryfwd = c.String(maxLength: 1),
                        CummLeaveCredit = c.String(maxLength: 1),
                        CarryFwdRestricted = c.Boolean(nullable: false),
                        CarryFwd_Post = c.String(maxLength: 8),
                        CompOff_Credit = c.Int(nullable: false),
                        CompOff_Credit_SL = c.String(maxLength: 1),
                        LWP1 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        LWP1_SL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        LWP_FH = c.Decimal(nullable: false, precision: 18, scale: 3),
                        LWP_FH_SL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        HL_Comp = c.Decimal(nullable: false, precision: 18, scale: 3),
                        HL_Comp_SL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        HL_Avail = c.Decimal(nullable: false, precision: 18, scale: 3),
                        HL_Avail_SL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        AnnualLeaveAccrual = c.Decimal(nullable: false, precision: 18, scale: 3),
                        AnnualLeaveAccrual_SL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        LwpDeductType = c.String(maxLength: 1),
                        LWPWithAL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        LWPWithAL_SL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Refund = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Refund_SL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ProposedLeaveEncash = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ProposedLeaveEncash_SL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Undertime = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Undertime_SL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        LateIn = c.Decimal(nullable: false, precision: 18, scale: 3),
                        LateIn_SL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        LateIn_LWP_Days = c.Decimal(nullable: false, precision: 18, scale: 3),
                        LateIn_LWP_Days_SL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        EarlyOut_LWP_Days = c.Decimal(nullable: false, precision: 18, scale: 3),
                        EarlyOut_LWP_Days_SL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ProposedLeaveELData = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ProposedLeaveELData_SL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        LeaveELFutureDatedPost = c.Decimal(nullable: false, precision: 18, scale: 3),
                        LeaveELFutureDatedPost_SL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ProposedLeaveEncash_Post = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ProposedLeaveEncash_Post_SL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        OvertimeOff = c.Decimal(nullable: false, precision: 18, scale: 3),
                        OvertimeOff_SL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        OvertimeOff_FH = c.Decimal(nullable: false, precision: 18, scale: 3),
                        OvertimeOff_FH_SL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        PreviousPeriod_IsAbsent = c.String(maxLength: 1),
                        PaternityLeaveCnt = c.Int(nullable: false),
                        PaternityLeaveCnt_SL = c.Int(nullable: false),
                        OvertimeOff_Post = c.Decimal(nullable: false, precision: 18, scale: 3),
                        OvertimeOff_Post_SL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        AddCreditPeriod = c.DateTime(),
                        SpecLeaveEncash = c.Decimal(nullable: false, precision: 18, scale: 3),
                        SpecLeaveEncash_SL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        SpecLeaveEncash_Post = c.Decimal(nullable: false, precision: 18, scale: 3),
                        SpecLeaveEncash_Post_SL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        LateInLWPLimitCrossed = c.Decimal(nullable: false, precision: 18, scale: 3),
                        LateInLWPLimitCrossed_SL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        LatLoginOrECOLWPLimitCrossed = c.Decimal(nullable: false, precision: 18, scale: 3),
                        LatLoginOrECOLWPLimitCrossed_SL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ProposedLeaveEncashHourly = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ProposedLeaveEncashHourly_SL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Workflow_ID = c.Int(nullable: false),
                        CarryFwd_Hourly = c.Decimal(nullable: false, precision: 18, scale: 3),
                        CarryFwd_Hourly_SL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Accrual_Hourly_Bal = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Accrual_Hourly_Bal_SL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        System_Reason = c.String(maxLength: 50),
                        HalfDayAvailMinutes = c.Decimal(nullable: false, precision: 18, scale: 3),
                        HalfDayAvailMinutes_SL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        LeaveEncashment = c.Decimal(nullable: false, precision: 18, scale: 3),
                        LeaveEncashment_SL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        MaternityBenefitAvail = c.Decimal(nullable: false, precision: 18, scale: 3),
                        MaternityBenefitAvail_SL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        CLGained_Maduai = c.Decimal(nullable: false, precision: 18, scale: 3),
                        CLGained_Madurai_SL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expire_Within2Month_SL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expire_Within2Month = c.Decimal(nullable: false, precision: 18, scale: 3),
                        SpecLeaveEncash_Within2Month = c.Decimal(nullable: false, precision: 18, scale: 3),
                        SpecLeaveEncash_Within2Month_SL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ProposedLeaveEncash_Within2Month = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ProposedLeaveEncash_Within2Month_SL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ProposedLeaveELData_Within2Month = c.Decimal(nullable: false, precision: 18, scale: 3),
                        ProposedLeaveELData_Within2Month_SL = c.Decimal(nullable: false, precision: 18, scale: 3),
                        LeaveTransferred = c.Decimal(nullable: false, precision: 18, scale: 3),
                        LeaveTransferred_SL = c.Decimal(nullable: false, precision: 18, scale: 3),
                    })
                .PrimaryKey(t => new { t.e_id, t.leave_period });
            
        }
        
        /// <summary>
        /// Runs when the database is rolled back below this migration and reverses Up. Up creates
        /// only this one table with its key, so dropping the table is enough to restore the earlier
        /// schema. Any index or foreign key that a later migration adds to this table must be
        /// removed by that migration's own Down first, or the drop fails.
        /// </summary>
        public override void Down()
        {
            // Dropping the table deletes every row it holds along with the primary key, so leave
            // balances stored since Up ran are lost on rollback. Back them up before reverting if
            // they are needed. The generated statement is a plain DROP TABLE, so running Down
            // against a database where the table is already absent raises an error instead of
            // doing nothing. String columns declared with maxLength, such as LeaveType at 8
            // characters or System_Reason at 50, become bounded nvarchar columns. Those declared
            // with c.String() and no length, such as CreatedUser and ModifiedUser, become
            // nvarchar(max). Both kinds disappear with the table.
            DropTable("dbo.tblleave_balance");
        }
    }
}
