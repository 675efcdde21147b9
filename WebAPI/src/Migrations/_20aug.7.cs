/*
 * Defines an Entity Framework 6 code-first migration whose Up step creates the dbo.Records table.
 * This partial class joins a generated half that implements IMigrationMetadata and holds a
 * ResourceManager keyed on this type. The migrations runner calls Up when it applies the
 * migration.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class _20aug : DbMigration
    {
        /// <summary>
        /// CreateTable takes a lambda returning an anonymous object: each property name becomes a
        /// column name, and the ColumnBuilder call on the right sets that column's type and
        /// options.
        /// </summary>
        public override void Up()
        {
            // Id is an identity int and becomes the key through PrimaryKey(t => t.Id). Columns
            // built without nullable: false, such as IntColumn3, DateColumn1 and the strings,
            // allow NULL. Only StringColumn8 has a length cap, of 20 characters. Precision 18 with
            // scale 3 allows 15 digits before the point and 3 after, for example
            // 123456789012345.678.
            CreateTable(
                "dbo.Records",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        IntColumn1 = c.Int(nullable: false),
                        IntColumn2 = c.Int(nullable: false),
                        IntColumn3 = c.Int(),
                        StringColumn1 = c.String(),
                        StringColumn2 = c.String(),
                        IntColumn4 = c.Int(nullable: false),
                        StringColumn3 = c.String(),
                        StringColumn4 = c.String(),
                        DecimalColumn1 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        DecimalColumn2 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        DecimalColumn3 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        DecimalColumn4 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        DecimalColumn5 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        DecimalColumn6 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        DecimalColumn7 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        StringColumn5 = c.String(),
                        DecimalColumn8 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        DecimalColumn9 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        DecimalColumn10 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        DecimalColumn11 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        DecimalColumn12 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        StringColumn6 = c.String(),
                        StringColumn7 = c.String(),
                        StringColumn8 = c.String(maxLength: 20),
                        DecimalColumn13 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        DecimalColumn14 = c.Decimal(nullable: false, precision: 18, scale: 3),
                        DateColumn1 = c.DateTime(),
                        StringColumn9 = c.String(),
                    })
                .PrimaryKey(t => t.Id);
        }
        
        public override void Down()
        {
       }
    }
}
