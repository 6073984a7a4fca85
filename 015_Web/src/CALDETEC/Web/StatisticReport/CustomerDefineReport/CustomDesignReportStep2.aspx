<%@ Page Language="C#" AutoEventWireup="false" ClassName="CustomDesignReportStep2_aspx" Inherits="CALDETEC.Web.CustomDesignReportStep2" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="Label2" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:DropDownList ID="ddlDataFormat" runat="server" AutoPostBack="true" />
<asp:ListBox ID="lbField" runat="server" AutoPostBack="true" />
<asp:ListBox ID="lbFormat" runat="server" />
<asp:DropDownList ID="ddlDataSort" runat="server" AutoPostBack="true" />
<asp:TextBox ID="tbDataView" runat="server" />
<asp:DropDownList ID="ddlStatistic" runat="server" AutoPostBack="true" />
<asp:ListBox ID="lbStatistic" runat="server" />
<asp:RadioButtonList ID="rblSortType" runat="server" />
<asp:ListBox ID="lbSortList" runat="server" />
<asp:DropDownList ID="ddlGroupField" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="ImageButton4" runat="server" AlternateText="分组上移" />
<asp:ImageButton ID="ImageButton5" runat="server" AlternateText="分组下移" />
<asp:ImageButton ID="ImageButton6" runat="server" AlternateText="分组移除" />
<asp:ImageButton ID="ImageButton7" runat="server" AlternateText="上一步" />
<asp:ImageButton ID="btnNext" runat="server" AlternateText="下一步" />
<asp:ImageButton ID="btUpItem" runat="server" AlternateText="排序上移" />
<asp:ImageButton ID="btDownItem" runat="server" AlternateText="排序下移" />
<asp:ImageButton ID="Button1" runat="server" AlternateText="排序移除" />
<asp:ListBox ID="lbGroupField" runat="server" />
</form>
</body>
</html>
