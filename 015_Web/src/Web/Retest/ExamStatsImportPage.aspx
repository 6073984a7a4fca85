<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.ExamStatsImportPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<webdiyer:AspNetPager ID="pager" runat="server" />
导入文件 <input type="file" id="upFile" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AllowSorting="true" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="导入" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
考生编号或姓名 <asp:TextBox ID="ExamNumberTextBox" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:ImageButton ID="BatchUpdateButton" runat="server" AlternateText="批量更新" />
<asp:ImageButton ID="Imagebutton2" runat="server" AlternateText="查看" />
<asp:ImageButton ID="Imagebutton3" runat="server" AlternateText="追加" />
<asp:DataGrid ID="dgData1" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
</form>
</body>
</html>
