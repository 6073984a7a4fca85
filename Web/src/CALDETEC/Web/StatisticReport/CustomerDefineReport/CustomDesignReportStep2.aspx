<%@ Page Language="C#" AutoEventWireup="false" ClassName="CustomDesignReportStep2_aspx" Inherits="CALDETEC.Web.CustomDesignReportStep2" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="Label2" runat="server" />
<asp:Label ID="Label1" runat="server" />
数据格式 <asp:DropDownList ID="ddlDataFormat" runat="server" AutoPostBack="true" />
字段 <asp:ListBox ID="lbField" runat="server" AutoPostBack="true" />
格式 <asp:ListBox ID="lbFormat" runat="server" />
排序字段 <asp:DropDownList ID="ddlDataSort" runat="server" AutoPostBack="true" />
<asp:TextBox ID="tbDataView" style="display:none" runat="server" />
统计方式 <asp:DropDownList ID="ddlStatistic" runat="server" AutoPostBack="true" />
统计字段 <asp:ListBox ID="lbStatistic" runat="server" />
排序方式 <asp:RadioButtonList ID="rblSortType" runat="server" />
排序列表 <asp:ListBox ID="lbSortList" runat="server" />
分组字段 <asp:DropDownList ID="ddlGroupField" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="ImageButton4" runat="server" AlternateText="分组上移" />
<asp:ImageButton ID="ImageButton5" runat="server" AlternateText="分组下移" />
<asp:ImageButton ID="ImageButton6" runat="server" AlternateText="分组移除" />
<asp:ImageButton ID="ImageButton7" runat="server" AlternateText="上一步" />
<asp:ImageButton ID="btnNext" runat="server" AlternateText="下一步" />
<asp:ImageButton ID="btUpItem" runat="server" AlternateText="排序上移" />
<asp:ImageButton ID="btDownItem" runat="server" AlternateText="排序下移" />
<asp:ImageButton ID="Button1" runat="server" AlternateText="排序移除" />
分组列表 <asp:ListBox ID="lbGroupField" runat="server" />
</form>
</body>
</html>
