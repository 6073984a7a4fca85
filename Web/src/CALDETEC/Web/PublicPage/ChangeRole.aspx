<%@ Page Language="C#" AutoEventWireup="false" ClassName="ChangeRole_aspx" Inherits="CALDETEC.Web.PublicPage.ChangeRole" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgdRole" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nRoleID" /><asp:ButtonColumn CommandName="Select" DataTextField="sRoleName" /><asp:BoundColumn DataField="sRoleDescription" /></Columns></asp:DataGrid>
<asp:ImageButton ID="ibtBack" runat="server" AlternateText="返回" />
</form>
</body>
</html>
