<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.MajorGroupPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DropDownList ID="YearList" runat="server" />
<asp:DropDownList ID="DepartmentList" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
<asp:DataGrid ID="dgData1" runat="server" />
<asp:Label ID="RecordCountLabel" runat="server" />
<asp:LinkButton ID="cmdsave" runat="server" />
<asp:LinkButton ID="Linkbutton1" runat="server" />
<asp:Label ID="CurrentGroupCodeLabel" runat="server" />
<asp:Label ID="CurrentGroupNameLabel" runat="server" />
<asp:Label ID="GroupRecordCountLabel" runat="server" />
</form>
</body>
</html>
