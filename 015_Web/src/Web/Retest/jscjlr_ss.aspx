<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.jscjlr_ss" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<%@ Register Src="~/Web/WebControl/SearchNd.ascx" TagName="SearchNd" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="ksbh" HeaderText="考生编号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:TemplateColumn HeaderText="加试科目一"><ItemTemplate><asp:TextBox ID="txtjskm1" runat="server" Width="50" Text='<%# DataBinder.Eval(Container.DataItem,"jskm1") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="加试成绩一"><ItemTemplate><asp:TextBox ID="txtjscj" runat="server" Width="50" Text='<%# DataBinder.Eval(Container.DataItem,"jscj1") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="加试科目二"><ItemTemplate><asp:TextBox ID="txtjskm2" runat="server" Width="50" Text='<%# DataBinder.Eval(Container.DataItem,"jskm2") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="加试成绩二"><ItemTemplate><asp:TextBox ID="txtjscj2" runat="server" Width="50" Text='<%# DataBinder.Eval(Container.DataItem,"jscj2") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="备注"><ItemTemplate><asp:TextBox ID="txtbz" runat="server" Width="50" Text='<%# DataBinder.Eval(Container.DataItem,"bz") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="tjbj" HeaderText="提交" />
</Columns>
</asp:DataGrid>
<input type="image" id="Image3" runat="server" alt="查询" />
<asp:Label ID="lblNum" runat="server" />
<asp:DropDownList ID="drpyx" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="drpzy" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="cmdAdd" runat="server" Text="保存" />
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
<asp:DropDownList ID="drpnd" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="btntj" runat="server" Text="提交" />
<uc1:SearchNd ID="SearchNd2" runat="server" />
</form>
</body>
</html>
