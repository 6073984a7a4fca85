<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.ClassBase.SearchData" %>
<%@ Register TagPrefix="yyc" Namespace="YYControls" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Label ID="TestRuslt" runat="server" />
<yyc:SmartGridView ID="ItemGridView" runat="server" DataSourceID="objSrcGridView" AutoGenerateColumns="false" AllowSorting="true" AllowPaging="true" OnPageIndexChanging="ItemGridView_PageIndexChanging" OnSorted="ItemGridView_Sorted" OnSorting="ItemGridView_Sorting" OnRowDataBound="ItemGridView_RowDataBound" />
<asp:ObjectDataSource ID="objSrcGridView" runat="server" TypeName="BLL.DBSelect" />
</form>
</body>
</html>
