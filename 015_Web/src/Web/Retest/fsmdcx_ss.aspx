<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.Fsmdcx_ss" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<asp:DataGrid ID="dgData" runat="server" />
<asp:DropDownList ID="drpyx" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="drpzy" runat="server" AutoPostBack="true" />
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
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DropDownList ID="drpnd" runat="server" AutoPostBack="true" />
<asp:RadioButton ID="rdo1" runat="server" />
<asp:RadioButton ID="rdo2" runat="server" />
<asp:RadioButton ID="rdo3" runat="server" AutoPostBack="true" />
<asp:RadioButton ID="rdo4" runat="server" AutoPostBack="true" />
<asp:CheckBox ID="chksftms" runat="server" />
<asp:LinkButton ID="cmdPint" runat="server" Text="打印" />
<asp:DropDownList ID="drpksfs" runat="server" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
<asp:LinkButton ID="Linkbutton1" runat="server" Text="打印照片清单" />
<asp:DropDownList ID="drpyjfx" runat="server" AutoPostBack="true" />
<asp:CheckBox ID="chkjfxx" runat="server" AutoPostBack="true" />
<input type="image" id="Image3" runat="server" alt="查询" />
<table><tr id="jfh" runat="server"></tr></table>
<asp:TextBox ID="txtksbh" runat="server" />
<asp:ImageButton ID="Imagebutton2" runat="server" AlternateText="导入" />
<input type="file" id="upFile" runat="server" />
</form>
</body>
</html>
