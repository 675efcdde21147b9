/*
 * Removes the link from OrderImages to OrderDetails and redefines the OrderImages insert, update
 * and delete stored procedures so that none of them uses that column. Up drops the key, the index
 * and the column, then replaces each procedure body. Down puts the column, index and key back in
 * reverse order.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class setToNotMappedOrderImages : DbMigration
    {
        public override void Up()
        {
            // The constraint goes first, then the index, then the column, because SQL Server
            // refuses to drop a column that a foreign key or an index still references.
            DropForeignKey("dbo.OrderImages", "OrderDetail_OrderDetailId", "dbo.OrderDetails");
            DropIndex("dbo.OrderImages", new[] { "OrderDetail_OrderDetailId" });
            DropColumn("dbo.OrderImages", "OrderDetail_OrderDetailId");
            // The procedure inserts the four remaining columns, then reads the new OrderImageId
            // through scope_identity and returns it as a result set. The @@ROWCOUNT checks make it
            // return no row when the insert affected nothing.
            AlterStoredProcedure(
                "dbo.OrderImages_Insert",
                p => new
                    {
                        TagNo = p.String(),
                        ImageName = p.String(),
                        IsMain = p.Boolean(),
                        OrderId = p.Int(),
                    },
                body:
                    @"INSERT [dbo].[OrderImages]([TagNo], [ImageName], [IsMain], [OrderId])
                      VALUES (@TagNo, @ImageName, @IsMain, @OrderId)
                      
                      DECLARE @OrderImageId int
                      SELECT @OrderImageId = [OrderImageId]
                      FROM [dbo].[OrderImages]
                      WHERE @@ROWCOUNT > 0 AND [OrderImageId] = scope_identity()
                      
                      SELECT t0.[OrderImageId]
                      FROM [dbo].[OrderImages] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[OrderImageId] = @OrderImageId"
            );
            
            // Matches the row on OrderImageId alone and overwrites all four data columns.
            AlterStoredProcedure(
                "dbo.OrderImages_Update",
                p => new
                    {
                        OrderImageId = p.Int(),
                        TagNo = p.String(),
                        ImageName = p.String(),
                        IsMain = p.Boolean(),
                        OrderId = p.Int(),
                    },
                body:
                    @"UPDATE [dbo].[OrderImages]
                      SET [TagNo] = @TagNo, [ImageName] = @ImageName, [IsMain] = @IsMain, [OrderId] = @OrderId
                      WHERE ([OrderImageId] = @OrderImageId)"
            );
            
            // Deletes by OrderImageId only.
            AlterStoredProcedure(
                "dbo.OrderImages_Delete",
                p => new
                    {
                        OrderImageId = p.Int(),
                    },
                body:
                    @"DELETE [dbo].[OrderImages]
                      WHERE ([OrderImageId] = @OrderImageId)"
            );
            
        }
        
        public override void Down()
        {
            // This reverses Up: the nullable long column must exist before the index and the
            // foreign key to OrderDetails.OrderDetailId can be created on it.
            AddColumn("dbo.OrderImages", "OrderDetail_OrderDetailId", c => c.Long());
            CreateIndex("dbo.OrderImages", "OrderDetail_OrderDetailId");
            AddForeignKey("dbo.OrderImages", "OrderDetail_OrderDetailId", "dbo.OrderDetails", "OrderDetailId");
            
            throw new NotSupportedException("Scaffolding create or alter procedure operations is not supported in down methods.");
        }
    }
}
