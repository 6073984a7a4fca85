<%@ Page Language="C#" AutoEventWireup="false" ClassName="DocPrintOne_aspx" Inherits="CALDETEC.Web.PrintTemplate.DocPrintOne" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DropDownList ID="ddlDocType" runat="server" />
<asp:DropDownList ID="ddlDocType1" runat="server" />
<asp:ImageButton ID="ibtPrint" runat="server" AlternateText="打印" />
<asp:TextBox ID="txtLink" runat="server" />
</form>
</body>
</html>
