<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="BarCode.aspx.cs" Inherits="WebAPI.Rpt.BarCode" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <title>Barcode</title>
</head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
