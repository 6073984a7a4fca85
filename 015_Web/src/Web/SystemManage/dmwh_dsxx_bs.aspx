<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.SystemManage.dmwh_dsxx_bs" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<asp:LinkButton ID="cmdRefresh" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" />
<asp:TextBox ID="txtdsbhxm" runat="server" />
<asp:Button ID="btnhqds" runat="server" />
<asp:ImageButton ID="Imagebutton1" runat="server" />
<input type="file" id="upFile" runat="server" />
<asp:DropDownList ID="drpcszy" runat="server" />
<asp:DropDownList ID="drpzy" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="drpyx" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="lnkToExcel" runat="server" />
</form>
</body>
</html>
