<%@ Page Language="C#" AutoEventWireup="false" Inherits="WebForm.TWebForm" %>
<html>
<head><title></title></head>
<body>
<form id="Form1" runat="server">
<asp:Label ID="lbTitle" runat="server" />
<asp:Label ID="lbInfo" runat="server" />
<asp:Button ID="btInsertRecord" runat="server" Text="Insert Record" />
<asp:Button ID="btUpdate" runat="server" Text="Update Database" />
<asp:Label ID="Label2" runat="server" />
<asp:Button ID="btFill" runat="server" Text="Fill" />
SQL <asp:TextBox ID="tbSQL" runat="server" />
<asp:Label ID="lbResult" runat="server" />
<asp:Label ID="lbError" runat="server" />
Username <asp:TextBox ID="tbUsername" runat="server" />
Database <asp:TextBox ID="tbDatabase" runat="server" />
Password <asp:TextBox ID="tbPassword" runat="server" />
Server <asp:TextBox ID="tbServer" runat="server" />
<asp:Label ID="lbState" runat="server" />
<asp:Button ID="btTest" runat="server" Text="Test Connection" />
Provider <asp:DropDownList ID="dlProviderName" runat="server" />
<asp:DataGrid ID="dataGrid" runat="server">
<Columns>
<asp:EditCommandColumn EditText="Edit" UpdateText="Update" CancelText="Cancel" />
<asp:ButtonColumn Text="Delete" CommandName="Delete" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
