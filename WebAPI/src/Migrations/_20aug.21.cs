/*
 * Changes the Entity Framework 6 database schema in one step. Up creates thirteen tables for class
 * work, its comments and assessment types, resource materials, lesson plans and module and
 * designation link tables. It also adds columns to four existing tables and an approver foreign
 * key on SchoolFees. Down drops foreign keys first, then indexes, then columns, and finally
 * tables. The partial class's other half supplies the migration Id and the Target model resource
 * that EF uses to order and record this step.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class _20aug : DbMigration
    {
        /// <summary>
        /// EF records each builder call as an operation and turns the whole list into SQL after Up
        /// returns. In each CreateTable, every anonymous-type property becomes a column with that
        /// property's name. Chained PrimaryKey, ForeignKey and Index calls add constraints on those
        /// columns. ForeignKey targets such as dbo.SubjectAllocations and dbo.Users must already
        /// exist when this runs.
        /// </summary>
        public override void Up()
        {
            // ClassWorks comes before the two tables below that reference it, since their foreign
            // keys need it to exist. Its cascading key means deleting a subject allocation deletes
            // its class works, and through them their comments and assessment-type rows. File and
            // AttFile get a 350-character limit, while Link, Details and Subtopic have none.
            // TopicID is a plain int with no constraint.
            CreateTable(
                "dbo.ClassWorks",
                c => new
                    {
                        ClassWorkID = c.Int(nullable: false, identity: true),
                        File = c.String(maxLength: 350),
                        Link = c.String(),
                        AttFile = c.String(maxLength: 350),
                        Details = c.String(),
                        DateCreated = c.DateTime(nullable: false),
                        DateModified = c.String(maxLength: 255),
                        SubjectAllocationID = c.Int(nullable: false),
                        Subtopic = c.String(),
                        TopicID = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ClassWorkID)
                .ForeignKey("dbo.SubjectAllocations", t => t.SubjectAllocationID, cascadeDelete: true)
                .Index(t => t.SubjectAllocationID);
            
            // Links one class work to an int AssessmentType. No foreign key ties that int to
            // dbo.AssessmentTypes, so the database does not check it.
            CreateTable(
                "dbo.ClassWorkAssessmentTypes",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        ClasswWorkID = c.Int(nullable: false),
                        AssessmentType = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.ClassWorks", t => t.ClasswWorkID, cascadeDelete: true)
                .Index(t => t.ClasswWorkID);
            
            // Comment is the only required string here. The comment table has two cascading
            // parents: deleting either its user or its class work deletes the comment.
            CreateTable(
                "dbo.ClassWorkComments",
                c => new
                    {
                        ClassWorkCommentID = c.Int(nullable: false, identity: true),
                        Comment = c.String(nullable: false),
                        UserID = c.Int(nullable: false),
                        DateCommented = c.DateTime(nullable: false),
                        DateModified = c.String(),
                        ClasswWorkID = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ClassWorkCommentID)
                .ForeignKey("dbo.Users", t => t.UserID, cascadeDelete: true)
                .ForeignKey("dbo.ClassWorks", t => t.ClasswWorkID, cascadeDelete: true)
                .Index(t => t.UserID)
                .Index(t => t.ClasswWorkID);
            
            // Only subjectAllocationID is enforced and indexed. rscMatlTypeID, subAssignID and
            // classWorkID are plain ints, so a row can point at a resource type or class work that
            // does not exist. dateModified is nullable while dateCreated is required.
            CreateTable(
                "dbo.ClassWorkResourceMaterials",
                c => new
                    {
                        ClassWorkResMatlID = c.Int(nullable: false, identity: true),
                        rscMatlTypeID = c.Int(nullable: false),
                        file = c.String(),
                        link = c.String(),
                        attFile = c.String(),
                        details = c.String(),
                        dateCreated = c.DateTime(nullable: false),
                        dateModified = c.DateTime(),
                        subjectAllocationID = c.Int(nullable: false),
                        subAssignID = c.Int(nullable: false),
                        classWorkID = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ClassWorkResMatlID)
                .ForeignKey("dbo.SubjectAllocations", t => t.subjectAllocationID, cascadeDelete: true)
                .Index(t => t.subjectAllocationID);
            
            // Lookup table with a database-generated key. rscMatlTypeID columns in the
            // resource-material tables hold these values but no constraint links them.
            CreateTable(
                "dbo.ResourceMaterialTypes",
                c => new
                    {
                        rscMatlTypeID = c.Int(nullable: false, identity: true),
                        rscMatlTypeDesc = c.String(),
                    })
                .PrimaryKey(t => t.rscMatlTypeID);
            
            // Both name and type are required. A row without a name is rejected by the database.
            CreateTable(
                "dbo.AssessmentTypes",
                c => new
                    {
                        assessmentTypeID = c.Int(nullable: false, identity: true),
                        name = c.String(nullable: false),
                        type = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.assessmentTypeID);
            
            // Same column layout and constraints as ClassWorkResourceMaterials, but it is a
            // separate table with its own identity key, ClassWorkRscMtOptID.
            CreateTable(
                "dbo.ClassWorkRscMtOptions",
                c => new
                    {
                        ClassWorkRscMtOptID = c.Int(nullable: false, identity: true),
                        rscMatlTypeID = c.Int(nullable: false),
                        file = c.String(),
                        link = c.String(),
                        attFile = c.String(),
                        details = c.String(),
                        dateCreated = c.DateTime(nullable: false),
                        dateModified = c.DateTime(),
                        subjectAllocationID = c.Int(nullable: false),
                        subAssignID = c.Int(nullable: false),
                        classWorkID = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ClassWorkRscMtOptID)
                .ForeignKey("dbo.SubjectAllocations", t => t.subjectAllocationID, cascadeDelete: true)
                .Index(t => t.subjectAllocationID);
            
            // Holds pairs of ids in dgnID1 and dgnID2 with no foreign keys or uniqueness rule. The
            // same pair can therefore be stored more than once or in both orders.
            CreateTable(
                "dbo.DesignationRelationships",
                c => new
                    {
                        DgnRelshipID = c.Int(nullable: false, identity: true),
                        dgnID1 = c.Int(nullable: false),
                        dgnID2 = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.DgnRelshipID);
            
            // rsc1 to rsc3 and sbjAssignID are required ints with no constraints. A lesson plan
            // therefore needs a value in each, even where no resource is meant.
            CreateTable(
                "dbo.LessonPlans",
                c => new
                    {
                        LsnPlnID = c.Int(nullable: false, identity: true),
                        week = c.Int(nullable: false),
                        lessonTopic = c.String(),
                        lessonSubTopic = c.String(),
                        lessonObjective = c.String(),
                        rsc1 = c.Int(nullable: false),
                        rsc2 = c.Int(nullable: false),
                        rsc3 = c.Int(nullable: false),
                        presentLesson = c.String(),
                        presentWeek = c.Int(nullable: false),
                        list = c.String(),
                        date = c.DateTime(nullable: false),
                        dateModified = c.DateTime(),
                        sbjAssignID = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.LsnPlnID);
            
            // Repeats the LessonPlans layout column for column. LsnPlnID is a separate identity
            // here, so ids in the two tables do not line up.
            CreateTable(
                "dbo.LessonPlanOptions",
                c => new
                    {
                        LsnPlnID = c.Int(nullable: false, identity: true),
                        week = c.Int(nullable: false),
                        lessonTopic = c.String(),
                        lessonSubTopic = c.String(),
                        lessonObjective = c.String(),
                        rsc1 = c.Int(nullable: false),
                        rsc2 = c.Int(nullable: false),
                        rsc3 = c.Int(nullable: false),
                        presentLesson = c.String(),
                        presentWeek = c.Int(nullable: false),
                        list = c.String(),
                        date = c.DateTime(nullable: false),
                        dateModified = c.DateTime(),
                        sbjAssignID = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.LsnPlnID);
            
            // ModuleAssignmentTypes and ModulesRespTypes below have the same shape: an identity
            // key, a module id, one int attribute and Syslevel. None of these columns has a
            // foreign key.
            CreateTable(
                "dbo.ModuleAssignmentTypes",
                c => new
                    {
                        ModuleAttrId = c.Int(nullable: false, identity: true),
                        modId = c.Int(nullable: false),
                        AttTypeId = c.Int(nullable: false),
                        Syslevel = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ModuleAttrId);
            
            CreateTable(
                "dbo.ModulesRespTypes",
                c => new
                    {
                        ModRespID = c.Int(nullable: false, identity: true),
                        modId = c.Int(nullable: false),
                        responsibility = c.Int(nullable: false),
                        Syslevel = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ModRespID);
            
            // Connects a lesson plan, week, topic, subject assignment and class work by plain
            // ints. Since none is enforced, deleting a class work leaves these rows in place.
            CreateTable(
                "dbo.ClassWorkLessonTopics",
                c => new
                    {
                        ClassWorkLsnTpcID = c.Int(nullable: false, identity: true),
                        lsnPlnID = c.Int(nullable: false),
                        week = c.Int(nullable: false),
                        topicID = c.Int(nullable: false),
                        sbjAssignID = c.Int(nullable: false),
                        classWorkID = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ClassWorkLsnTpcID);
            
            // The four SchoolFees columns are all nullable. Existing fee rows can therefore take
            // them without a value, and a fee stays unapproved until they are set.
            AddColumn("dbo.SchoolFees", "DateOfPayment", c => c.DateTime());
            AddColumn("dbo.SchoolFees", "Approved", c => c.Int());
            AddColumn("dbo.SchoolFees", "ApprovedByUserId", c => c.Int());
            AddColumn("dbo.SchoolFees", "DateApproved", c => c.DateTime());
            // These three invoice amounts are non-nullable doubles, so every invoice row,
            // including existing ones, must hold a number for each.
            AddColumn("dbo.SchoolFeeInvoices", "ExpectedAmount", c => c.Double(nullable: false));
            AddColumn("dbo.SchoolFeeInvoices", "CreditBalance", c => c.Double(nullable: false));
            AddColumn("dbo.SchoolFeeInvoices", "AmountOwed", c => c.Double(nullable: false));
            // A non-nullable flag on Modules. Each module row must carry true or false once this
            // runs.
            AddColumn("dbo.Modules", "IsUserAssignable", c => c.Boolean(nullable: false));
            // Attendance is a required int, and the thirteen T-prefixed values after it are
            // required doubles. They are grouped as weight and portion pairs with a/Ra/Ha/Sa
            // companions.
            AddColumn("dbo.DesignationRespBreakdowns", "Attendance", c => c.Int(nullable: false));
            AddColumn("dbo.DesignationRespBreakdowns", "TWeight", c => c.Double(nullable: false));
            AddColumn("dbo.DesignationRespBreakdowns", "TPortion", c => c.Double(nullable: false));
            AddColumn("dbo.DesignationRespBreakdowns", "TAWeight", c => c.Double(nullable: false));
            AddColumn("dbo.DesignationRespBreakdowns", "TAPortion", c => c.Double(nullable: false));
            AddColumn("dbo.DesignationRespBreakdowns", "TRa", c => c.Double(nullable: false));
            AddColumn("dbo.DesignationRespBreakdowns", "TRWeight", c => c.Double(nullable: false));
            AddColumn("dbo.DesignationRespBreakdowns", "TRPortion", c => c.Double(nullable: false));
            AddColumn("dbo.DesignationRespBreakdowns", "THa", c => c.Double(nullable: false));
            AddColumn("dbo.DesignationRespBreakdowns", "THWeight", c => c.Double(nullable: false));
            AddColumn("dbo.DesignationRespBreakdowns", "THPortion", c => c.Double(nullable: false));
            AddColumn("dbo.DesignationRespBreakdowns", "TSa", c => c.Double(nullable: false));
            AddColumn("dbo.DesignationRespBreakdowns", "TSWeight", c => c.Double(nullable: false));
            AddColumn("dbo.DesignationRespBreakdowns", "TSPortion", c => c.Double(nullable: false));
            // The index is created before the constraint so that lookups on ApprovedByUserId,
            // including those a user delete runs, do not scan SchoolFees.
            CreateIndex("dbo.SchoolFees", "ApprovedByUserId");
            // Without cascadeDelete, deleting a user does not delete the fee rows that user approved.
            AddForeignKey("dbo.SchoolFees", "ApprovedByUserId", "dbo.Users", "UserID", cascadeDelete: false);
        }
        
        /// <summary>
        /// Runs when the database is rolled back past this migration. The steps go in dependency
        /// order, because SQL Server refuses to drop an index or column that a constraint still
        /// uses, or a table that a foreign key still references.
        /// </summary>
        public override void Down()
        {
            // All seven foreign keys that Up added are dropped first. After that, ClassWorks,
            // SubjectAllocations and Users no longer have dependent constraints from this
            // migration.
            DropForeignKey("dbo.ClassWorks", "SubjectAllocationID", "dbo.SubjectAllocations");
            DropForeignKey("dbo.ClassWorkComments", "ClasswWorkID", "dbo.ClassWorks");
            DropForeignKey("dbo.SchoolFees", "ApprovedByUserId", "dbo.Users");
            DropForeignKey("dbo.ClassWorkComments", "UserID", "dbo.Users");
            DropForeignKey("dbo.ClassWorkAssessmentTypes", "ClasswWorkID", "dbo.ClassWorks");
            DropForeignKey("dbo.ClassWorkResourceMaterials", "subjectAllocationID", "dbo.SubjectAllocations");
            DropForeignKey("dbo.ClassWorkRscMtOptions", "subjectAllocationID", "dbo.SubjectAllocations");
            // The indexes are dropped only after their foreign keys are gone. One of them, on
            // SchoolFees.ApprovedByUserId, must also go before that column can be dropped.
            DropIndex("dbo.ClassWorkRscMtOptions", new[] { "subjectAllocationID" });
            DropIndex("dbo.ClassWorkResourceMaterials", new[] { "subjectAllocationID" });
            DropIndex("dbo.SchoolFees", new[] { "ApprovedByUserId" });
            DropIndex("dbo.ClassWorkComments", new[] { "ClasswWorkID" });
            DropIndex("dbo.ClassWorkComments", new[] { "UserID" });
            DropIndex("dbo.ClassWorkAssessmentTypes", new[] { "ClasswWorkID" });
            DropIndex("dbo.ClassWorks", new[] { "SubjectAllocationID" });
            // Columns on existing tables are dropped after their constraints and indexes. Their
            // data is lost, and re-running Up recreates them empty.
            DropColumn("dbo.DesignationRespBreakdowns", "TSPortion");
            DropColumn("dbo.DesignationRespBreakdowns", "TSWeight");
            DropColumn("dbo.DesignationRespBreakdowns", "TSa");
            DropColumn("dbo.DesignationRespBreakdowns", "THPortion");
            DropColumn("dbo.DesignationRespBreakdowns", "THWeight");
            DropColumn("dbo.DesignationRespBreakdowns", "THa");
            DropColumn("dbo.DesignationRespBreakdowns", "TRPortion");
            DropColumn("dbo.DesignationRespBreakdowns", "TRWeight");
            DropColumn("dbo.DesignationRespBreakdowns", "TRa");
            DropColumn("dbo.DesignationRespBreakdowns", "TAPortion");
            DropColumn("dbo.DesignationRespBreakdowns", "TAWeight");
            DropColumn("dbo.DesignationRespBreakdowns", "TWeight");
            DropColumn("dbo.DesignationRespBreakdowns", "Attendance");
            DropColumn("dbo.Modules", "IsUserAssignable");
            DropColumn("dbo.SchoolFeeInvoices", "AmountOwed");
            DropColumn("dbo.SchoolFeeInvoices", "CreditBalance");
            DropColumn("dbo.SchoolFeeInvoices", "ExpectedAmount");
            DropColumn("dbo.SchoolFees", "DateApproved");
            DropColumn("dbo.SchoolFees", "ApprovedByUserId");
            DropColumn("dbo.SchoolFees", "Approved");
            DropColumn("dbo.SchoolFees", "DateOfPayment");
            // The tables go last, with ClassWorks at the end. By this point the tables that
            // referenced it, and their constraints, are gone, so the drop cannot be blocked.
            DropTable("dbo.ClassWorkLessonTopics");
            DropTable("dbo.ModulesRespTypes");
            DropTable("dbo.ModuleAssignmentTypes");
            DropTable("dbo.LessonPlanOptions");
            DropTable("dbo.LessonPlans");
            DropTable("dbo.DesignationRelationships");
            DropTable("dbo.ClassWorkRscMtOptions");
            DropTable("dbo.AssessmentTypes");
            DropTable("dbo.ResourceMaterialTypes");
            DropTable("dbo.ClassWorkResourceMaterials");
            DropTable("dbo.ClassWorkComments");
            DropTable("dbo.ClassWorkAssessmentTypes");
            DropTable("dbo.ClassWorks");
        }
    }
}
