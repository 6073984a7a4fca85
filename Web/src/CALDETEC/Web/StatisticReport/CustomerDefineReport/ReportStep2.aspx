<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReportStep2_aspx" Inherits="CALDETEC.Web.StatisticReport.CustomerDefineReport.ReportStep2" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="Label1" runat="server" />
数据格式 <asp:DropDownList ID="ddlDataFormat" runat="server" AutoPostBack="true" />
统计方式 <asp:DropDownList ID="ddlStatistic" runat="server" AutoPostBack="true" />
排序字段 <asp:DropDownList ID="ddlDataSort" runat="server" AutoPostBack="true" />
字段 <asp:ListBox ID="lbField" runat="server" AutoPostBack="true" />
格式列表 <asp:ListBox ID="lbFormat" runat="server" />
统计字段 <asp:ListBox ID="lbStatistic" runat="server" />
排序方式 <asp:RadioButtonList ID="rblSortType" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="2" Selected="True">升序</asp:ListItem><asp:ListItem Value="1">降序</asp:ListItem></asp:RadioButtonList>
排序列表 <asp:ListBox ID="lbSortList" runat="server" />
分组字段 <asp:DropDownList ID="ddlGroupField" runat="server" AutoPostBack="true" />
分组列表 <asp:ListBox ID="lbGroupField" runat="server" />
<asp:Label ID="Label2" runat="server" />
<asp:TextBox ID="tbDataView" style="display:none" runat="server" />
<asp:ImageButton ID="btnPrior" runat="server" AlternateText="上一步" />
<asp:ImageButton ID="btNext" runat="server" AlternateText="下一步" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<asp:ImageButton ID="ibtRemoveGroup" runat="server" AlternateText="分组移除" />
<asp:ImageButton ID="ibtUpGroup" runat="server" AlternateText="分组上移" />
<asp:ImageButton ID="ibtDownGroup" runat="server" AlternateText="分组下移" />
<asp:ImageButton ID="ibtUpOrder" runat="server" AlternateText="排序上移" />
<asp:ImageButton ID="ibtDownOrder" runat="server" AlternateText="排序下移" />
<asp:ImageButton ID="ibtRemoveOrder" runat="server" AlternateText="排序移除" />
已选排序字段 <asp:ListBox ID="lstOrderField" runat="server" />
已选分组字段 <asp:ListBox ID="lstGroupField" runat="server" />
已选格式 <asp:ListBox ID="lstFmt" runat="server" />
排序 <asp:ListBox ID="lstSrt" runat="server" />
</form>
</body>
</html>
