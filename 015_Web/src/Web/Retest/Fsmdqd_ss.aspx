<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.Fsmdqd_ss" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<%@ Register Src="~/Web/WebControl/SearchNd.ascx" TagName="SearchNd" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true" PageSize="15">
<PagerStyle Visible="false" />
<Columns>
<asp:TemplateColumn><ItemTemplate><asp:CheckBox ID="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="ksbh" HeaderText="考生编号" SortExpression="ksbh" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="bkzy" HeaderText="报考专业" />
<asp:BoundColumn DataField="ksfs" HeaderText="考试方式" />
<asp:BoundColumn DataField="zf" HeaderText="总分" SortExpression="zf" />
<asp:BoundColumn DataField="fsbj" HeaderText="复试" />
<asp:BoundColumn DataField="zbyj" HeaderText="招办意见" />
</Columns>
</asp:DataGrid>
<asp:Label ID="lblNum" runat="server" />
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
<asp:DropDownList ID="drpyx11" runat="server" />
<asp:DropDownList ID="drpzy11" runat="server" />
<asp:DataGrid ID="dgData11" runat="server" />
<asp:DropDownList ID="drpyx1" runat="server" />
<asp:DropDownList ID="drpzy1" runat="server" />
<asp:HyperLink ID="lnkExit1" runat="server" />
<asp:DataGrid ID="dgData1" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:RadioButton ID="rdoSort" runat="server" />
<asp:RadioButton ID="rdoSort1" runat="server" />
<asp:Label ID="lblksbh" runat="server" />
<asp:TextBox ID="txtksbh" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<input type="checkbox" id="SelAll" runat="server" />
<asp:DropDownList ID="drpnd" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="btnqdfs" runat="server" AlternateText="确定复试" />
<asp:ImageButton ID="btnqxfs" runat="server" AlternateText="取消复试" />
<asp:DropDownList ID="drpksfs" runat="server" />
<asp:CheckBox ID="chkfs" runat="server" />
<asp:CheckBox ID="chkpg" runat="server" />
<input type="image" id="Image3" runat="server" alt="查询" />
<asp:ImageButton ID="btnqxpgbj" runat="server" AlternateText="取消破格" />
<asp:TextBox ID="txtzbyj" runat="server" />
<asp:Label ID="lblzbyj" runat="server" />
<asp:CheckBox ID="chksel" runat="server" />
<uc1:SearchNd ID="SearchNd2" runat="server" />
</form>
</body>
</html>
