<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.yxjkxx_bs" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AllowSorting="true" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
考生编号或姓名 <asp:TextBox ID="ExamNumberTextBox" runat="server" />
未缴款 <asp:RadioButton ID="rdow" runat="server" />
已缴款 <asp:RadioButton ID="rdoy" runat="server" />
</form>
</body>
</html>
