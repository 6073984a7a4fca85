<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions3.InvigilatorAssignmentPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:ImageButton ID="Imagebutton3" runat="server" />
<asp:TextBox ID="InvigilatorSearchBox" runat="server" />
<asp:LinkButton ID="Linkbutton4" runat="server" />
<asp:DataGrid ID="InvigilatorGrid" runat="server" />
<table id="InvigilatorTable" runat="server"></table>
<asp:Label ID="lblNum" runat="server" />
<asp:LinkButton ID="btnSave" runat="server" />
<asp:LinkButton ID="Linkbutton3" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
</form>
</body>
</html>
