<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.AdmissionRuleSettingsPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
年度 <asp:DropDownList ID="yearDropDown" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="btnOk" runat="server" AlternateText="复制上年规则" />
院系 <asp:DropDownList ID="collegeDropDown" runat="server" AutoPostBack="true" />
<asp:Label ID="recordCountLabel" runat="server" />
<asp:LinkButton ID="cmdsave" runat="server" Text="保存" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false"><Columns><asp:TemplateColumn><ItemTemplate>录取规则 <asp:DropDownList ID="lqgzmc" runat="server" AutoPostBack="true" OnSelectedIndexChanged="lqgzmc_SelectedIndexChanged" />录取规则代码 <asp:TextBox ID="TBlqgzdm" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "lqgzmc") %>' /></ItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="yxsh" HeaderText="院系代码" SortExpression="yxsh" /><asp:BoundColumn DataField="xsmc" HeaderText="院系名称" SortExpression="xsmc" /></Columns></asp:DataGrid>
<webdiyer:AspNetPager ID="pager" runat="server" />
其他录取规则 <asp:TextBox ID="otherRuleTextBox" runat="server" />
<asp:Label ID="lblTitle" runat="server" />
</form>
</body>
</html>
