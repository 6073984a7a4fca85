<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions2.dsxxcx_bs" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
院系 <asp:DropDownList ID="drpyx" runat="server" AutoPostBack="true" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true">
<PagerStyle Visible="false" />
<Columns>
<asp:BoundColumn DataField="zydm" HeaderText="专业代码" SortExpression="zydm" />
<asp:BoundColumn DataField="zymc" HeaderText="专业名称" SortExpression="zymc" />
<asp:BoundColumn DataField="dsxm" HeaderText="导师姓名" SortExpression="dsxm" />
<asp:TemplateColumn HeaderText="拟招人数" SortExpression="zsrs"><ItemTemplate><asp:TextBox ID="txtnzsrs" runat="server" Text='<%# Eval("zsrs") %>' /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager ID="pager" runat="server" />
<input type="image" id="Image3" runat="server" alt="查询" />
</form>
</body>
</html>
