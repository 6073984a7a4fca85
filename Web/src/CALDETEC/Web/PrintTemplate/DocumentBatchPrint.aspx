<%@ Page Language="C#" AutoEventWireup="false" ClassName="DocumentBatchPrint_aspx" Inherits="CALDETEC.Web.PrintTemplate.DocumentBatchPrint" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtLink" style="display:none" runat="server" />
<asp:Label ID="lblSHow" runat="server" />
<asp:LinkButton ID="btnDownload" runat="server" Text="下载" />
</form>
</body>
</html>
