<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReportStep1_aspx" Inherits="CALDETEC.Web.StatisticReport.CustomerDefineReport.ReportStep1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="Label15" runat="server" />
<asp:ImageButton ID="btInAll" runat="server" AlternateText="全部移除" />
<asp:ImageButton ID="btIn" runat="server" AlternateText="移除" />
<asp:ImageButton ID="btAllout" runat="server" AlternateText="全部添加" />
<asp:ImageButton ID="btOut" runat="server" AlternateText="添加" />
<asp:Label ID="Label4" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:Label ID="Label3" runat="server" />
可选字段 <asp:ListBox ID="ltSource" runat="server" />
已选字段 <asp:ListBox ID="ltTarget" runat="server" />
<asp:ImageButton ID="ImageButton1" runat="server" AlternateText="返回" />
<asp:ImageButton ID="btDownItem" runat="server" AlternateText="下移" />
<asp:ImageButton ID="btUpItem" runat="server" AlternateText="上移" />
<asp:ImageButton ID="btNext" runat="server" AlternateText="下一步" />
<asp:Label ID="Label6" runat="server" />
项目 <asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
<asp:Label ID="Label2" runat="server" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
数据视图 <asp:DropDownList ID="ddlDataView" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
