<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.RetestStandardPage2" %>
<%@ Register Src="~/Web/WebControl/SearchNd.ascx" TagName="SearchNd" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server"><Columns><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /></Columns></asp:DataGrid>
<input type="image" id="Image3" runat="server" alt="查询" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
<asp:TextBox ID="txtbszf" runat="server" />
<asp:TextBox ID="txtbsxs" runat="server" />
<asp:TextBox ID="txtmszf" runat="server" />
<asp:TextBox ID="txtmsxs" runat="server" />
<asp:TextBox ID="txtzsfs" runat="server" />
<asp:TextBox ID="txtkyzff" runat="server" />
<asp:TextBox ID="txtkyxss" runat="server" />
<asp:TextBox ID="txtkyzf" runat="server" />
<asp:TextBox ID="txtkyxs" runat="server" />
<asp:TextBox ID="txttlxss" runat="server" />
<asp:TextBox ID="txtbzz" runat="server" />
<asp:TextBox ID="txttlxs" runat="server" />
<asp:TextBox ID="txtbz" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
<asp:TextBox ID="txttlzf" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DropDownList ID="drphxlb" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="drpksfs" runat="server" AutoPostBack="true" />
<asp:TextBox ID="TextBox1" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" Visible="false" />
<asp:ImageButton ID="btnSave" runat="server" AlternateText="保存" />
<input type="image" id="Image4" runat="server" alt="保存标准" />
<asp:Label ID="lbl4" runat="server" />
<asp:TextBox ID="txtdkj" runat="server" />
<asp:Label ID="lbl3" runat="server" />
<asp:Label ID="lbl2" runat="server" />
<asp:TextBox ID="txtzfc" runat="server" />
<asp:Label ID="lbl1" runat="server" />
<asp:CheckBox ID="chksel" runat="server" AutoPostBack="true" />
<uc1:SearchNd ID="SearchNd1" runat="server" />
</form>
</body>
</html>
