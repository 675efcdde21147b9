/*
 * An Entity Framework 6 code-first migration that adds two education-related tables and extends
 * dbo.AspNetUsers with personnel columns. It links the new Qualification and LevelInstitute
 * columns to other tables by foreign key and replaces the old Education column. Up applies these
 * changes, and Down undoes them in reverse dependency order.
 */
namespace WebAPI.Migrations {
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class _20aug : DbMigration {
        /// <summary>
        /// Steps are ordered by dependency: tblQualification and the new columns must exist before
        /// the indexes and foreign keys that use them. dbo.tblLevelInstitute is not created here,
        /// so it must already exist.
        /// </summary>
        public override void Up() {
            CreateTable(
                "dbo.tblEducationQual",
                c => new {
                        Id = c.Int(nullable: false, identity: true),
                        SystemUserID = c.String(maxLength: 128),
                        QualCode = c.String(),
                        Date_CREATE = c.DateTime(nullable: false),
                        isPrimary = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.tblQualification",
                c => new {
                        Id = c.Int(nullable: false, identity: true),
                        QualificationCode = c.String(),
                        QualificationName = c.String(),
                        Date_CREATE = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            AddColumn("dbo.AspNetUsers", "Address", c => c.String());
            AddColumn("dbo.AspNetUsers", "AddressRes", c => c.String());
            AddColumn("dbo.AspNetUsers", "NRC", c => c.String());
            // Order, DateOfFirstAppoint and Works are non-nullable, so any rows already in
            // AspNetUsers need a value for them when these columns are added.
            AddColumn("dbo.AspNetUsers", "Order", c => c.Int(nullable: false));
            AddColumn("dbo.AspNetUsers", "LevelInstitute", c => c.Int());
            AddColumn("dbo.AspNetUsers", "Qualification", c => c.Int());
            AddColumn("dbo.AspNetUsers", "DateOfFirstAppoint", c => c.DateTime(nullable: false));
            AddColumn("dbo.AspNetUsers", "NameofLastSchool", c => c.String(maxLength: 128));
            AddColumn("dbo.AspNetUsers", "Works", c => c.Boolean(nullable: false));
            CreateIndex("dbo.AspNetUsers", "Qualification");
            CreateIndex("dbo.AspNetUsers", "LevelInstitute");
            AddForeignKey("dbo.AspNetUsers", "Qualification", "dbo.tblQualification", "Id");
            AddForeignKey("dbo.AspNetUsers", "LevelInstitute", "dbo.tblLevelInstitute", "Id");
            // Education is dropped without copying its values into the new columns, so that data
            // is lost.
            DropColumn("dbo.AspNetUsers", "Education");
        }
        
        public override void Down() {
            // Education comes back as a non-nullable int, but its former values are not restored.
            AddColumn("dbo.AspNetUsers", "Education", c => c.Int(nullable: false));
            // Foreign keys are removed before their indexes and columns, because they depend on
            // them.
            DropForeignKey("dbo.AspNetUsers", "LevelInstitute", "dbo.tblLevelInstitute");
            DropForeignKey("dbo.AspNetUsers", "Qualification", "dbo.tblQualification");
            DropIndex("dbo.AspNetUsers", new[] { "LevelInstitute" });
            DropIndex("dbo.AspNetUsers", new[] { "Qualification" });
            DropColumn("dbo.AspNetUsers", "Works");
            DropColumn("dbo.AspNetUsers", "NameofLastSchool");
            DropColumn("dbo.AspNetUsers", "DateOfFirstAppoint");
            DropColumn("dbo.AspNetUsers", "Qualification");
            DropColumn("dbo.AspNetUsers", "LevelInstitute");
            DropColumn("dbo.AspNetUsers", "Order");
            DropColumn("dbo.AspNetUsers", "NRC");
            DropColumn("dbo.AspNetUsers", "AddressRes");
            DropColumn("dbo.AspNetUsers", "Address");
            // The tables are dropped last, after the foreign key pointing at tblQualification is
            // gone.
            DropTable("dbo.tblQualification");
            DropTable("dbo.tblEducationQual");
        }
    }
}
