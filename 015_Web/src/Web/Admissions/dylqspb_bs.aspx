<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.dylqspb_bs" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
<asp:DropDownList ID="drpyx" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="drpzy" runat="server" />
<asp:DropDownList ID="drplqlb" runat="server" />
<asp:TextBox ID="txtksbh" runat="server" />
<asp:TextBox ID="txtksdm" runat="server" />
<asp:TextBox ID="txtjsdm" runat="server" />
<asp:DropDownList ID="drprxjj" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
</form>
</body>
</html>
