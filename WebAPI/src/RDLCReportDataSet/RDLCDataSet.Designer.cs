namespace WebAPI.RDLCReportDataSet {
    [global::System.Serializable()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedDataSetSchema")]
    [global::System.Xml.Serialization.XmlRootAttribute("RDLCDataSet")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.DataSet")]
    public partial class RDLCDataSet : global::System.Data.DataSet {
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class BarcodeTableDataTable : global::System.Data.TypedTableBase<BarcodeTableRow> {
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public RDLCDataSet.BarcodeTableRow AddBarcodeTableRow(string BranchName1, string ItemName1, string BarCode1, string tag1, string Karat1, decimal NetWeight1, decimal Qty1, decimal Piece1, decimal WastePerGm1, decimal PureWeight1, decimal TotalWeight1, decimal GrossWeight1, string DesNo1, decimal TotalMaking1, decimal SilverSalePrice1, string MakingType1, decimal ItemRate1, decimal ItemPrice1, string ItemPriceD1, string ItemSize1, string TotalLaker1, string DescriptionStk1, decimal MakingRate1, decimal RateA1, decimal RateD1, decimal PriceA1, decimal PriceD1, decimal stone1W1, decimal stone2W1, decimal stone3W1, decimal stone4W1, decimal stone1R1, decimal stone2R1, decimal stone3R1, decimal stone4R1, decimal stone1P1, decimal stone2P1, decimal stone3P1, decimal stone4P1, decimal stone1Qty1, decimal stone2Qty1, decimal stone3Qty1, decimal stone4Qty1, decimal beed1W1, decimal beed2W1, decimal beed3W1, decimal beed4W1, decimal beed1R1, decimal beed2R1, decimal beed3R1, decimal beed4R1, decimal beed1P1, decimal beed2P1, decimal beed3P1, decimal beed4P1, decimal beed1Qty1, decimal beed2Qty1, decimal beed3Qty1, decimal beed4Qty1, decimal diamond1W1, decimal diamond2W1, decimal diamond3W1, decimal diamond4W1, decimal diamond1R1, decimal diamond2R1, decimal diamond3R1, decimal diamond4R1, decimal diamond1P1, decimal diamond2P1, decimal diamond3P1, decimal diamond4P1, decimal diamond1Qty1, decimal diamond2Qty1, decimal diamond3Qty1, decimal diamond4Qty1, string stone1Name1, string stone2Name1, string stone3Name1, string stone4Name1, string beed1Name1, string beed2Name1, string beed3Name1, string beed4Name1, string diamond1Name1, string diamond2Name1, string diamond3Name1, string diamond4Name1, string diamond1Color1, string diamond1Cut1, string diamond1Clarity1, string diamond2Color1, string diamond2Cut1, string diamond2Clarity1, string diamond3Color1, string diamond3Cut1, string diamond3Clarity1, string diamond4Color1, string diamond4Cut1, string diamond4Clarity1, decimal TotalStWeight1, decimal TotalDiamondWeight1, decimal TotalBeedWeight1, string BranchName2, string ItemName2, string BarCode2, string tag2, string Karat2, decimal NetWeight2, decimal Qty2, decimal Piece2, decimal WastePerGm2, decimal PureWeight2, decimal TotalWeight2, decimal GrossWeight2, string DesNo2, decimal TotalMaking2, decimal SilverSalePrice2, string MakingType2, decimal ItemRate2, decimal ItemPrice2, string ItemPriceD2, string ItemSize2, string TotalLaker2, string DescriptionStk2, decimal MakingRate2, decimal RateA2, decimal RateD2, decimal PriceA2, decimal PriceD2, decimal stone1W2, decimal stone2W2, decimal stone3W2, decimal stone4W2, decimal stone1R2, decimal stone2R2, decimal stone3R2, decimal stone4R2, decimal stone1P2, decimal stone2P2, decimal stone3P2, decimal stone4P2, decimal stone1Qty2, decimal stone2Qty2, decimal stone3Qty2, decimal stone4Qty2, decimal beed1W2, decimal beed2W2, decimal beed3W2, decimal beed4W2, decimal beed1R2, decimal beed2R2, decimal beed3R2, decimal beed4R2, decimal beed1P2, decimal beed2P2, decimal beed3P2, decimal beed4P2, decimal beed1Qty2, decimal beed2Qty2, decimal beed3Qty2, decimal beed4Qty2, decimal diamond1W2, decimal diamond2W2, decimal diamond3W2, decimal diamond4W2, decimal diamond1R2, decimal diamond2R2, decimal diamond3R2, decimal diamond4R2, decimal diamond1P2, decimal diamond2P2, decimal diamond3P2, decimal diamond4P2, decimal diamond1Qty2, decimal diamond2Qty2, decimal diamond3Qty2, decimal diamond4Qty2, string stone1Name2, string stone2Name2, string stone3Name2, string stone4Name2, string beed1Name2, string beed2Name2, string beed3Name2, string beed4Name2, string diamond1Name2, string diamond2Name2, string diamond3Name2, string diamond4Name2, string diamond1Color2, string diamond1Cut2, string diamond1Clarity2, string diamond2Color2, string diamond2Cut2, string diamond2Clarity2, string diamond3Color2, string diamond3Cut2, string diamond3Clarity2, string diamond4Color2, string diamond4Cut2, string diamond4Clarity2, decimal TotalStWeight2, decimal TotalDiamondWeight2, decimal TotalBeedWeight2, int Num) {
                RDLCDataSet.BarcodeTableRow rowBarcodeTableRow = ((RDLCDataSet.BarcodeTableRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        BranchName1,
                        ItemName1,
                        BarCode1,
                        tag1,
                        Karat1,
                        NetWeight1,
                        Qty1,
                        Piece1,
                        WastePerGm1,
                        PureWeight1,
                        TotalWeight1,
                        GrossWeight1,
                        DesNo1,
                        TotalMaking1,
                        SilverSalePrice1,
                        MakingType1,
                        ItemRate1,
                        ItemPrice1,
                        ItemPriceD1,
                        ItemSize1,
                        TotalLaker1,
                        DescriptionStk1,
                        MakingRate1,
                        RateA1,
                        RateD1,
                        PriceA1,
                        PriceD1,
                        stone1W1,
                        stone2W1,
                        stone3W1,
                        stone4W1,
                        stone1R1,
                        stone2R1,
                        stone3R1,
                        stone4R1,
                        stone1P1,
                        stone2P1,
                        stone3P1,
                        stone4P1,
                        stone1Qty1,
                        stone2Qty1,
                        stone3Qty1,
                        stone4Qty1,
                        beed1W1,
                        beed2W1,
                        beed3W1,
                        beed4W1,
                        beed1R1,
                        beed2R1,
                        beed3R1,
                        beed4R1,
                        beed1P1,
                        beed2P1,
                        beed3P1,
                        beed4P1,
                        beed1Qty1,
                        beed2Qty1,
                        beed3Qty1,
                        beed4Qty1,
                        diamond1W1,
                        diamond2W1,
                        diamond3W1,
                        diamond4W1,
                        diamond1R1,
                        diamond2R1,
                        diamond3R1,
                        diamond4R1,
                        diamond1P1,
                        diamond2P1,
                        diamond3P1,
                        diamond4P1,
                        diamond1Qty1,
                        diamond2Qty1,
                        diamond3Qty1,
                        diamond4Qty1,
                        stone1Name1,
                        stone2Name1,
                        stone3Name1,
                        stone4Name1,
                        beed1Name1,
                        beed2Name1,
                        beed3Name1,
                        beed4Name1,
                        diamond1Name1,
                        diamond2Name1,
                        diamond3Name1,
                        diamond4Name1,
                        diamond1Color1,
                        diamond1Cut1,
                        diamond1Clarity1,
                        diamond2Color1,
                        diamond2Cut1,
                        diamond2Clarity1,
                        diamond3Color1,
                        diamond3Cut1,
                        diamond3Clarity1,
                        diamond4Color1,
                        diamond4Cut1,
                        diamond4Clarity1,
                        TotalStWeight1,
                        TotalDiamondWeight1,
                        TotalBeedWeight1,
                        BranchName2,
                        ItemName2,
                        BarCode2,
                        tag2,
                        Karat2,
                        NetWeight2,
                        Qty2,
                        Piece2,
                        WastePerGm2,
                        PureWeight2,
                        TotalWeight2,
                        GrossWeight2,
                        DesNo2,
                        TotalMaking2,
                        SilverSalePrice2,
                        MakingType2,
                        ItemRate2,
                        ItemPrice2,
                        ItemPriceD2,
                        ItemSize2,
                        TotalLaker2,
                        DescriptionStk2,
                        MakingRate2,
                        RateA2,
                        RateD2,
                        PriceA2,
                        PriceD2,
                        stone1W2,
                        stone2W2,
                        stone3W2,
                        stone4W2,
                        stone1R2,
                        stone2R2,
                        stone3R2,
                        stone4R2,
                        stone1P2,
                        stone2P2,
                        stone3P2,
                        stone4P2,
                        stone1Qty2,
                        stone2Qty2,
                        stone3Qty2,
                        stone4Qty2,
                        beed1W2,
                        beed2W2,
                        beed3W2,
                        beed4W2,
                        beed1R2,
                        beed2R2,
                        beed3R2,
                        beed4R2,
                        beed1P2,
                        beed2P2,
                        beed3P2,
                        beed4P2,
                        beed1Qty2,
                        beed2Qty2,
                        beed3Qty2,
                        beed4Qty2,
                        diamond1W2,
                        diamond2W2,
                        diamond3W2,
                        diamond4W2,
                        diamond1R2,
                        diamond2R2,
                        diamond3R2,
                        diamond4R2,
                        diamond1P2,
                        diamond2P2,
                        diamond3P2,
                        diamond4P2,
                        diamond1Qty2,
                        diamond2Qty2,
                        diamond3Qty2,
                        diamond4Qty2,
                        stone1Name2,
                        stone2Name2,
                        stone3Name2,
                        stone4Name2,
                        beed1Name2,
                        beed2Name2,
                        beed3Name2,
                        beed4Name2,
                        diamond1Name2,
                        diamond2Name2,
                        diamond3Name2,
                        diamond4Name2,
                        diamond1Color2,
                        diamond1Cut2,
                        diamond1Clarity2,
                        diamond2Color2,
                        diamond2Cut2,
                        diamond2Clarity2,
                        diamond3Color2,
                        diamond3Cut2,
                        diamond3Clarity2,
                        diamond4Color2,
                        diamond4Cut2,
                        diamond4Clarity2,
                        TotalStWeight2,
                        TotalDiamondWeight2,
                        TotalBeedWeight2,
                        Num};
                rowBarcodeTableRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowBarcodeTableRow);
                return rowBarcodeTableRow;
            }

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public override global::System.Data.DataTable Clone() {
                RDLCDataSet.BarcodeTableDataTable cln = ((RDLCDataSet.BarcodeTableDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected override global::System.Data.DataTable CreateInstance() {
                return new BarcodeTableDataTable();
            }

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            internal void InitVars() {
                this.columnBranchName1 = base.Columns["BranchName1"];
                this.columnItemName1 = base.Columns["ItemName1"];
                this.columnBarCode1 = base.Columns["BarCode1"];
                this.columntag1 = base.Columns["tag1"];
                this.columnKarat1 = base.Columns["Karat1"];
                this.columnNetWeight1 = base.Columns["NetWeight1"];
                this.columnQty1 = base.Columns["Qty1"];
                this.columnPiece1 = base.Columns["Piece1"];
                this.columnWastePerGm1 = base.Columns["WastePerGm1"];
                this.columnPureWeight1 = base.Columns["PureWeight1"];
                this.columnTotalWeight1 = base.Columns["TotalWeight1"];
                this.columnGrossWeight1 = base.Columns["GrossWeight1"];
                this.columnDesNo1 = base.Columns["DesNo1"];
                this.columnTotalMaking1 = base.Columns["TotalMaking1"];
                this.columnSilverSalePrice1 = base.Columns["SilverSalePrice1"];
                this.columnMakingType1 = base.Columns["MakingType1"];
                this.columnItemRate1 = base.Columns["ItemRate1"];
                this.columnItemPrice1 = base.Columns["ItemPrice1"];
                this.columnItemPriceD1 = base.Columns["ItemPriceD1"];
                this.columnItemSize1 = base.Columns["ItemSize1"];
                this.columnTotalLaker1 = base.Columns["TotalLaker1"];
                this.columnDescriptionStk1 = base.Columns["DescriptionStk1"];
                this.columnMakingRate1 = base.Columns["MakingRate1"];
                this.columnRateA1 = base.Columns["RateA1"];
                this.columnRateD1 = base.Columns["RateD1"];
                this.columnPriceA1 = base.Columns["PriceA1"];
                this.columnPriceD1 = base.Columns["PriceD1"];
                this.columnstone1W1 = base.Columns["stone1W1"];
                this.columnstone2W1 = base.Columns["stone2W1"];
                this.columnstone3W1 = base.Columns["stone3W1"];
                this.columnstone4W1 = base.Columns["stone4W1"];
                this.columnstone1R1 = base.Columns["stone1R1"];
                this.columnstone2R1 = base.Columns["stone2R1"];
                this.columnstone3R1 = base.Columns["stone3R1"];
                this.columnstone4R1 = base.Columns["stone4R1"];
                this.columnstone1P1 = base.Columns["stone1P1"];
                this.columnstone2P1 = base.Columns["stone2P1"];
                this.columnstone3P1 = base.Columns["stone3P1"];
                this.columnstone4P1 = base.Columns["stone4P1"];
                this.columnstone1Qty1 = base.Columns["stone1Qty1"];
                this.columnstone2Qty1 = base.Columns["stone2Qty1"];
                this.columnstone3Qty1 = base.Columns["stone3Qty1"];
                this.columnstone4Qty1 = base.Columns["stone4Qty1"];
                this.columnbeed1W1 = base.Columns["beed1W1"];
                this.columnbeed2W1 = base.Columns["beed2W1"];
                this.columnbeed3W1 = base.Columns["beed3W1"];
                this.columnbeed4W1 = base.Columns["beed4W1"];
                this.columnbeed1R1 = base.Columns["beed1R1"];
                this.columnbeed2R1 = base.Columns["beed2R1"];
                this.columnbeed3R1 = base.Columns["beed3R1"];
                this.columnbeed4R1 = base.Columns["beed4R1"];
                this.columnbeed1P1 = base.Columns["beed1P1"];
                this.columnbeed2P1 = base.Columns["beed2P1"];
                this.columnbeed3P1 = base.Columns["beed3P1"];
                this.columnbeed4P1 = base.Columns["beed4P1"];
                this.columnbeed1Qty1 = base.Columns["beed1Qty1"];
                this.columnbeed2Qty1 = base.Columns["beed2Qty1"];
                this.columnbeed3Qty1 = base.Columns["beed3Qty1"];
                this.columnbeed4Qty1 = base.Columns["beed4Qty1"];
                this.columndiamond1W1 = base.Columns["diamond1W1"];
                this.columndiamond2W1 = base.Columns["diamond2W1"];
                this.columndiamond3W1 = base.Columns["diamond3W1"];
                this.columndiamond4W1 = base.Columns["diamond4W1"];
                this.columndiamond1R1 = base.Columns["diamond1R1"];
                this.columndiamond2R1 = base.Columns["diamond2R1"];
                this.columndiamond3R1 = base.Columns["diamond3R1"];
                this.columndiamond4R1 = base.Columns["diamond4R1"];
                this.columndiamond1P1 = base.Columns["diamond1P1"];
                this.columndiamond2P1 = base.Columns["diamond2P1"];
                this.columndiamond3P1 = base.Columns["diamond3P1"];
                this.columndiamond4P1 = base.Columns["diamond4P1"];
                this.columndiamond1Qty1 = base.Columns["diamond1Qty1"];
                this.columndiamond2Qty1 = base.Columns["diamond2Qty1"];
                this.columndiamond3Qty1 = base.Columns["diamond3Qty1"];
                this.columndiamond4Qty1 = base.Columns["diamond4Qty1"];
                this.columnstone1Name1 = base.Columns["stone1Name1"];
                this.columnstone2Name1 = base.Columns["stone2Name1"];
                this.columnstone3Name1 = base.Columns["stone3Name1"];
                this.columnstone4Name1 = base.Columns["stone4Name1"];
                this.columnbeed1Name1 = base.Columns["beed1Name1"];
                this.columnbeed2Name1 = base.Columns["beed2Name1"];
                this.columnbeed3Name1 = base.Columns["beed3Name1"];
                this.columnbeed4Name1 = base.Columns["beed4Name1"];
                this.columndiamond1Name1 = base.Columns["diamond1Name1"];
                this.columndiamond2Name1 = base.Columns["diamond2Name1"];
                this.columndiamond3Name1 = base.Columns["diamond3Name1"];
                this.columndiamond4Name1 = base.Columns["diamond4Name1"];
                this.columndiamond1Color1 = base.Columns["diamond1Color1"];
                this.columndiamond1Cut1 = base.Columns["diamond1Cut1"];
                this.columndiamond1Clarity1 = base.Columns["diamond1Clarity1"];
                this.columndiamond2Color1 = base.Columns["diamond2Color1"];
                this.columndiamond2Cut1 = base.Columns["diamond2Cut1"];
                this.columndiamond2Clarity1 = base.Columns["diamond2Clarity1"];
                this.columndiamond3Color1 = base.Columns["diamond3Color1"];
                this.columndiamond3Cut1 = base.Columns["diamond3Cut1"];
                this.columndiamond3Clarity1 = base.Columns["diamond3Clarity1"];
                this.columndiamond4Color1 = base.Columns["diamond4Color1"];
                this.columndiamond4Cut1 = base.Columns["diamond4Cut1"];
                this.columndiamond4Clarity1 = base.Columns["diamond4Clarity1"];
                this.columnTotalStWeight1 = base.Columns["TotalStWeight1"];
                this.columnTotalDiamondWeight1 = base.Columns["TotalDiamondWeight1"];
                this.columnTotalBeedWeight1 = base.Columns["TotalBeedWeight1"];
                this.columnBranchName2 = base.Columns["BranchName2"];
                this.columnItemName2 = base.Columns["ItemName2"];
                this.columnBarCode2 = base.Columns["BarCode2"];
                this.columntag2 = base.Columns["tag2"];
                this.columnKarat2 = base.Columns["Karat2"];
                this.columnNetWeight2 = base.Columns["NetWeight2"];
                this.columnQty2 = base.Columns["Qty2"];
                this.columnPiece2 = base.Columns["Piece2"];
                this.columnWastePerGm2 = base.Columns["WastePerGm2"];
                this.columnPureWeight2 = base.Columns["PureWeight2"];
                this.columnTotalWeight2 = base.Columns["TotalWeight2"];
                this.columnGrossWeight2 = base.Columns["GrossWeight2"];
                this.columnDesNo2 = base.Columns["DesNo2"];
                this.columnTotalMaking2 = base.Columns["TotalMaking2"];
                this.columnSilverSalePrice2 = base.Columns["SilverSalePrice2"];
                this.columnMakingType2 = base.Columns["MakingType2"];
                this.columnItemRate2 = base.Columns["ItemRate2"];
                this.columnItemPrice2 = base.Columns["ItemPrice2"];
                this.columnItemPriceD2 = base.Columns["ItemPriceD2"];
                this.columnItemSize2 = base.Columns["ItemSize2"];
                this.columnTotalLaker2 = base.Columns["TotalLaker2"];
                this.columnDescriptionStk2 = base.Columns["DescriptionStk2"];
                this.columnMakingRate2 = base.Columns["MakingRate2"];
                this.columnRateA2 = base.Columns["RateA2"];
                this.columnRateD2 = base.Columns["RateD2"];
                this.columnPriceA2 = base.Columns["PriceA2"];
                this.columnPriceD2 = base.Columns["PriceD2"];
                this.columnstone1W2 = base.Columns["stone1W2"];
                this.columnstone2W2 = base.Columns["stone2W2"];
                this.columnstone3W2 = base.Columns["stone3W2"];
                this.columnstone4W2 = base.Columns["stone4W2"];
                this.columnstone1R2 = base.Columns["stone1R2"];
                this.columnstone2R2 = base.Columns["stone2R2"];
                this.columnstone3R2 = base.Columns["stone3R2"];
                this.columnstone4R2 = base.Columns["stone4R2"];
                this.columnstone1P2 = base.Columns["stone1P2"];
                this.columnstone2P2 = base.Columns["stone2P2"];
                this.columnstone3P2 = base.Columns["stone3P2"];
                this.columnstone4P2 = base.Columns["stone4P2"];
                this.columnstone1Qty2 = base.Columns["stone1Qty2"];
                this.columnstone2Qty2 = base.Columns["stone2Qty2"];
                this.columnstone3Qty2 = base.Columns["stone3Qty2"];
                this.columnstone4Qty2 = base.Columns["stone4Qty2"];
                this.columnbeed1W2 = base.Columns["beed1W2"];
                this.columnbeed2W2 = base.Columns["beed2W2"];
                this.columnbeed3W2 = base.Columns["beed3W2"];
                this.columnbeed4W2 = base.Columns["beed4W2"];
                this.columnbeed1R2 = base.Columns["beed1R2"];
                this.columnbeed2R2 = base.Columns["beed2R2"];
                this.columnbeed3R2 = base.Columns["beed3R2"];
                this.columnbeed4R2 = base.Columns["beed4R2"];
                this.columnbeed1P2 = base.Columns["beed1P2"];
                this.columnbeed2P2 = base.Columns["beed2P2"];
                this.columnbeed3P2 = base.Columns["beed3P2"];
                this.columnbeed4P2 = base.Columns["beed4P2"];
                this.columnbeed1Qty2 = base.Columns["beed1Qty2"];
                this.columnbeed2Qty2 = base.Columns["beed2Qty2"];
                this.columnbeed3Qty2 = base.Columns["beed3Qty2"];
                this.columnbeed4Qty2 = base.Columns["beed4Qty2"];
                this.columndiamond1W2 = base.Columns["diamond1W2"];
                this.columndiamond2W2 = base.Columns["diamond2W2"];
                this.columndiamond3W2 = base.Columns["diamond3W2"];
                this.columndiamond4W2 = base.Columns["diamond4W2"];
                this.columndiamond1R2 = base.Columns["diamond1R2"];
                this.columndiamond2R2 = base.Columns["diamond2R2"];
                this.columndiamond3R2 = base.Columns["diamond3R2"];
                this.columndiamond4R2 = base.Columns["diamond4R2"];
                this.columndiamond1P2 = base.Columns["diamond1P2"];
                this.columndiamond2P2 = base.Columns["diamond2P2"];
                this.columndiamond3P2 = base.Columns["diamond3P2"];
                this.columndiamond4P2 = base.Columns["diamond4P2"];
                this.columndiamond1Qty2 = base.Columns["diamond1Qty2"];
                this.columndiamond2Qty2 = base.Columns["diamond2Qty2"];
                this.columndiamond3Qty2 = base.Columns["diamond3Qty2"];
                this.columndiamond4Qty2 = base.Columns["diamond4Qty2"];
                this.columnstone1Name2 = base.Columns["stone1Name2"];
                this.columnstone2Name2 = base.Columns["stone2Name2"];
                this.columnstone3Name2 = base.Columns["stone3Name2"];
                this.columnstone4Name2 = base.Columns["stone4Name2"];
                this.columnbeed1Name2 = base.Columns["beed1Name2"];
                this.columnbeed2Name2 = base.Columns["beed2Name2"];
                this.columnbeed3Name2 = base.Columns["beed3Name2"];
                this.columnbeed4Name2 = base.Columns["beed4Name2"];
                this.columndiamond1Name2 = base.Columns["diamond1Name2"];
                this.columndiamond2Name2 = base.Columns["diamond2Name2"];
                this.columndiamond3Name2 = base.Columns["diamond3Name2"];
                this.columndiamond4Name2 = base.Columns["diamond4Name2"];
                this.columndiamond1Color2 = base.Columns["diamond1Color2"];
                this.columndiamond1Cut2 = base.Columns["diamond1Cut2"];
                this.columndiamond1Clarity2 = base.Columns["diamond1Clarity2"];
                this.columndiamond2Color2 = base.Columns["diamond2Color2"];
                this.columndiamond2Cut2 = base.Columns["diamond2Cut2"];
                this.columndiamond2Clarity2 = base.Columns["diamond2Clarity2"];
                this.columndiamond3Color2 = base.Columns["diamond3Color2"];
                this.columndiamond3Cut2 = base.Columns["diamond3Cut2"];
                this.columndiamond3Clarity2 = base.Columns["diamond3Clarity2"];
                this.columndiamond4Color2 = base.Columns["diamond4Color2"];
                this.columndiamond4Cut2 = base.Columns["diamond4Cut2"];
                this.columndiamond4Clarity2 = base.Columns["diamond4Clarity2"];
                this.columnTotalStWeight2 = base.Columns["TotalStWeight2"];
                this.columnTotalDiamondWeight2 = base.Columns["TotalDiamondWeight2"];
                this.columnTotalBeedWeight2 = base.Columns["TotalBeedWeight2"];
                this.columnNum = base.Columns["Num"];
            }
        }
    }
}
#pragma warning restore 1591
