-- Stands in for the other shop's database (catalog ExampleShop) that ItemsController.JsonItemsAbbreviation (GET getAbbJson) reads: its item abbreviations and its tags that are no longer available.
CREATE TABLE dbo.Item (
    ItemId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ItemName nvarchar(50) NULL,
    Abrivation nvarchar(50) NULL
)
GO
CREATE TABLE dbo.Stock (
    StockId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    TagNo nvarchar(15) NULL,
    ItemId int NULL,
    Status nvarchar(20) NULL
)
GO
INSERT INTO dbo.Item (ItemName, Abrivation) VALUES (N'Ring', N'RG')
INSERT INTO dbo.Item (ItemName, Abrivation) VALUES (N'Bangle', N'BG')
INSERT INTO dbo.Item (ItemName, Abrivation) VALUES (N'Necklace', N'NK')
INSERT INTO dbo.Stock (TagNo, ItemId, Status) VALUES (N'RG1001', 1, N'Not Available')
INSERT INTO dbo.Stock (TagNo, ItemId, Status) VALUES (N'BG2001', 2, N'Not Available')
INSERT INTO dbo.Stock (TagNo, ItemId, Status) VALUES (N'NK3001', 3, N'Available')
GO
