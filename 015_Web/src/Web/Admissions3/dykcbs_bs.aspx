<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions3.RoomCourseListPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:Label ID="lblNum" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
<asp:LinkButton ID="Linkbutton2" runat="server" Text="打印" />
</form>
</body>
</html>
