<%@ Page Language="C#" AutoEventWireup="false" ClassName="DocBatchPrint_aspx" Inherits="CALDETEC.Web.PrintTemplate.DocBatchPrint" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtLink" style="display:none" runat="server" />
<asp:Label ID="lblSHow" runat="server" />
<asp:HyperLink ID="lnkDownload" runat="server" Text="下载" />
</form>
</body>
</html>
