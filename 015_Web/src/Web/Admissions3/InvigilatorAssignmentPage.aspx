<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions3.InvigilatorAssignmentPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:ImageButton ID="Imagebutton3" runat="server" AlternateText="关闭" />
监考人员姓名 <asp:TextBox ID="InvigilatorSearchBox" runat="server" />
<asp:LinkButton ID="Linkbutton4" runat="server" Text="查询" />
<asp:DataGrid ID="InvigilatorGrid" runat="server" />
<table id="InvigilatorTable" runat="server"></table>
<asp:Label ID="lblNum" runat="server" />
<asp:LinkButton ID="btnSave" runat="server" Text="保存" />
<asp:LinkButton ID="Linkbutton3" runat="server" Text="导出" />
<asp:DataGrid ID="dgData" runat="server" />
</form>
</body>
</html>
