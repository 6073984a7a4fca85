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
<asp:ImageButton ID="btnPrior" runat="server" />
<asp:ImageButton ID="btNext" runat="server" />
<asp:TextBox ID="txtnProjectID" runat="server" />
<asp:ImageButton ID="ibtRemoveGroup" runat="server" />
<asp:ImageButton ID="ibtUpGroup" runat="server" />
<asp:ImageButton ID="ibtDownGroup" runat="server" />
<asp:ImageButton ID="ibtUpOrder" runat="server" />
<asp:ImageButton ID="ibtDownOrder" runat="server" />
<asp:ImageButton ID="ibtRemoveOrder" runat="server" />
<asp:ListBox ID="lstOrderField" runat="server" />
<asp:ListBox ID="lstGroupField" runat="server" />
<asp:ListBox ID="lstFmt" runat="server" />
<asp:ListBox ID="lstSrt" runat="server" />
</form>
</body>
</html>
