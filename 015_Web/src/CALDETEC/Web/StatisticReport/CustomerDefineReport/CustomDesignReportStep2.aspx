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
<asp:ImageButton ID="ImageButton4" runat="server" />
<asp:ImageButton ID="ImageButton5" runat="server" />
<asp:ImageButton ID="ImageButton6" runat="server" />
<asp:ImageButton ID="ImageButton7" runat="server" />
<asp:ImageButton ID="btnNext" runat="server" />
<asp:ImageButton ID="btUpItem" runat="server" />
<asp:ImageButton ID="btDownItem" runat="server" />
<asp:ImageButton ID="Button1" runat="server" />
<asp:ListBox ID="lbGroupField" runat="server" />
</form>
</body>
</html>
