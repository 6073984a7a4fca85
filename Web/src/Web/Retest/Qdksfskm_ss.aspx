<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.QdksFskm_ss" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblNum" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<input type="image" id="Image2" runat="server" alt="查询" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true" PageSize="15">
<Columns>
<asp:BoundColumn DataField="ksbh" HeaderText="考生编号" SortExpression="ksbh" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" />
<asp:BoundColumn DataField="xlm" HeaderText="学历" SortExpression="xlm" />
<asp:TemplateColumn HeaderText="复试科目"><ItemTemplate><asp:DropDownList ID="drpfskm" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="fskmdm" HeaderText="科目代码" SortExpression="fskmdm" />
<asp:BoundColumn DataField="tjbj" HeaderText="提交" SortExpression="tjbj" />
<asp:BoundColumn DataField="bkzydm" HeaderText="报考专业" SortExpression="bkzydm" />
</Columns>
</asp:DataGrid>
院系 <asp:DropDownList ID="drpyx" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="drpzy" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="cmdAdd" runat="server" Text="保存" />
<asp:LinkButton ID="linkfskmtj" runat="server" Text="复试科目统计" />
<asp:LinkButton ID="btntj" runat="server" Text="提交" />
年度 <asp:DropDownList ID="drpnd" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
