<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.AdmissionRecordPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<input type="file" id="upFile" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
<asp:DropDownList ID="drpnd" runat="server" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="导入" />
<asp:DropDownList ID="drpyx" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="drpzy" runat="server" />
<asp:DropDownList ID="drpksfs" runat="server" />
<asp:TextBox ID="txtksbh" runat="server" />
<input type="image" id="Image3" runat="server" alt="查询" />
<asp:DropDownList ID="drpnd1" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
