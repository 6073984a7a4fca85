<%@ Page Language="C#" AutoEventWireup="false" ClassName="DocPrintOne_aspx" Inherits="CALDETEC.Web.PrintTemplate.DocPrintOne" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
文档类型 <asp:DropDownList ID="ddlDocType" runat="server" />
<asp:DropDownList ID="ddlDocType1" style="display:none" runat="server" />
<asp:ImageButton ID="ibtPrint" runat="server" AlternateText="打印" />
<asp:TextBox ID="txtLink" style="display:none" runat="server" />
</form>
</body>
</html>
