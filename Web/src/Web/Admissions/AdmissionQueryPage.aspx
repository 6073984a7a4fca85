<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.AdmissionQueryPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" />
证件号码 <asp:TextBox ID="IdNumberBox" runat="server" />
<input type="image" id="Image3" runat="server" alt="查询" />
</form>
</body>
</html>
