<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.ExportReportPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="PrintXkmlButton" runat="server" />
<asp:ImageButton ID="PrintCategoryButton" runat="server" />
<asp:DropDownList ID="CategoryDropDown" runat="server" />
<asp:ImageButton ID="PrintYxfmlsButton" runat="server" />
<asp:ImageButton ID="PrintHxlbButton" runat="server" />
<asp:ImageButton ID="PeriodButton" runat="server" />
<asp:ImageButton ID="BackToSettingsButton" runat="server" />
<asp:DropDownList ID="XkmlHxlbDropDown" runat="server" />
<asp:DropDownList ID="HxlbDropDown" runat="server" />
<asp:LinkButton ID="lnkToExcel" runat="server" />
<asp:LinkButton ID="Linkbutton1" runat="server" />
<asp:LinkButton ID="Linkbutton2" runat="server" />
<asp:LinkButton ID="Linkbutton3" runat="server" />
<asp:DataGrid ID="dgData1" runat="server" />
<asp:DataGrid ID="dgData2" runat="server" />
<asp:DataGrid ID="dgData3" runat="server" />
<asp:DataGrid ID="dgData4" runat="server" />
<asp:ValidationSummary ID="valSum" runat="server" />
</form>
</body>
</html>
