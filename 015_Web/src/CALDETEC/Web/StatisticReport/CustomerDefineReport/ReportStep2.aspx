<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReportStep2_aspx" Inherits="CALDETEC.Web.StatisticReport.CustomerDefineReport.ReportStep2" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="Label1" runat="server" />
<asp:DropDownList ID="ddlDataFormat" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="ddlStatistic" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="ddlDataSort" runat="server" AutoPostBack="true" />
<asp:ListBox ID="lbField" runat="server" AutoPostBack="true" />
<asp:ListBox ID="lbFormat" runat="server" />
<asp:ListBox ID="lbStatistic" runat="server" />
<asp:RadioButtonList ID="rblSortType" runat="server" />
<asp:ListBox ID="lbSortList" runat="server" />
<asp:DropDownList ID="ddlGroupField" runat="server" AutoPostBack="true" />
<asp:ListBox ID="lbGroupField" runat="server" />
<asp:Label ID="Label2" runat="server" />
<asp:TextBox ID="tbDataView" runat="server" />
<asp:ImageButton ID="btnPrior" runat="server" AlternateText="上一步" />
<asp:ImageButton ID="btNext" runat="server" AlternateText="下一步" />
<asp:TextBox ID="txtnProjectID" runat="server" />
<asp:ImageButton ID="ibtRemoveGroup" runat="server" AlternateText="分组移除" />
<asp:ImageButton ID="ibtUpGroup" runat="server" AlternateText="分组上移" />
<asp:ImageButton ID="ibtDownGroup" runat="server" AlternateText="分组下移" />
<asp:ImageButton ID="ibtUpOrder" runat="server" AlternateText="排序上移" />
<asp:ImageButton ID="ibtDownOrder" runat="server" AlternateText="排序下移" />
<asp:ImageButton ID="ibtRemoveOrder" runat="server" AlternateText="排序移除" />
<asp:ListBox ID="lstOrderField" runat="server" />
<asp:ListBox ID="lstGroupField" runat="server" />
<asp:ListBox ID="lstFmt" runat="server" />
<asp:ListBox ID="lstSrt" runat="server" />
</form>
</body>
</html>
