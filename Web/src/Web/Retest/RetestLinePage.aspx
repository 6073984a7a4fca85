<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.RetestLinePage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="zydm" HeaderText="专业代码" />
<asp:BoundColumn DataField="zymc" HeaderText="专业名称" />
<asp:TemplateColumn HeaderText="政治"><ItemTemplate><asp:TextBox ID="txtzzcj" runat="server" Text='<%# Eval("zzcj") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="外国语"><ItemTemplate><asp:TextBox ID="txtwgycj" runat="server" Text='<%# Eval("wgycj") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="业务课一"><ItemTemplate><asp:TextBox ID="txtywk1cj" runat="server" Text='<%# Eval("ywk1cj") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="业务课二"><ItemTemplate><asp:TextBox ID="txtywk2cj" runat="server" Text='<%# Eval("ywk2cj") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="总分"><ItemTemplate><asp:TextBox ID="txtzf" runat="server" Text='<%# Eval("zf") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="超出总分线分数"><ItemTemplate><asp:TextBox ID="txtzfc" runat="server" Text='<%# Eval("fs1") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="单科可低分数"><ItemTemplate><asp:TextBox ID="txtdkj" runat="server" Text='<%# Eval("fs2") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="cmdUpdate" runat="server" CommandName="Update" Text="保存" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
笔试总分 <asp:TextBox ID="txtbszf" runat="server" />
笔试系数 <asp:TextBox ID="txtbsxs" runat="server" />
面试总分 <asp:TextBox ID="txtmszf" runat="server" />
面试系数 <asp:TextBox ID="txtmsxs" runat="server" />
折算分数 <asp:TextBox ID="txtzsfs" runat="server" />
修改口语总分 <asp:TextBox ID="txtkyzff" runat="server" />
修改口语系数 <asp:TextBox ID="txtkyxss" runat="server" />
口语总分 <asp:TextBox ID="txtkyzf" runat="server" />
口语系数 <asp:TextBox ID="txtkyxs" runat="server" />
修改听力系数 <asp:TextBox ID="txttlxss" runat="server" />
修改备注 <asp:TextBox ID="txtbzz" runat="server" />
听力系数 <asp:TextBox ID="txttlxs" runat="server" />
备注 <asp:TextBox ID="txtbz" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
听力总分 <asp:TextBox ID="txttlzf" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
院系 <asp:DropDownList ID="drpyx" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="cmdAdd" runat="server" Text="保存" />
<input type="image" id="Image3" runat="server" alt="查询" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
年度 <asp:DropDownList ID="drpnd" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
