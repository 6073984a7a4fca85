<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.PrintReportPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="PrintCategoryButton" runat="server" AlternateText="打印按门类分院系" />
学科门类 <asp:DropDownList ID="CategoryDropDown" runat="server" />
<asp:ImageButton ID="PrintYxfmlsButton" runat="server" AlternateText="打印按院系分门类" />
<asp:ImageButton ID="PrintHxlbButton" runat="server" AlternateText="打印按院系汇总" />
<asp:ImageButton ID="PeriodButton" runat="server" AlternateText="时段" />
<asp:ImageButton ID="BackToSettingsButton" runat="server" AlternateText="返回设置" />
划线类别 <asp:DropDownList ID="HxlbDropDown" runat="server" />
<asp:LinkButton ID="Linkbutton1" runat="server" Text="导出按门类分院系" />
<asp:LinkButton ID="Linkbutton2" runat="server" Text="导出按院系分门类" />
<asp:LinkButton ID="Linkbutton3" runat="server" Text="导出按院系汇总" />
<asp:DataGrid ID="dgData1" runat="server" />
<asp:DataGrid ID="dgData2" runat="server" />
<asp:DataGrid ID="dgData3" runat="server" />
<asp:LinkButton ID="Linkbutton4" runat="server" Text="导出按院系分导师" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="打印按院系分导师" />
第二划线类别 <asp:DropDownList ID="DssDropDown" runat="server" />
<asp:DataGrid ID="dgData5" runat="server" />
<asp:DataGrid ID="dgData4" runat="server" />
<asp:ValidationSummary ID="valSum" runat="server" />
</form>
</body>
</html>
