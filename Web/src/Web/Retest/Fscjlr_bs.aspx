<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.Fscjlr_bs" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="15">
<Columns>
<asp:BoundColumn DataField="yxmc" HeaderText="院系" />
<asp:BoundColumn DataField="ksbh" HeaderText="考生编号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="ksfs" HeaderText="考试方式" />
<asp:BoundColumn DataField="cscj" HeaderText="初试成绩" />
<asp:TemplateColumn HeaderText="复试成绩"><ItemTemplate><asp:TextBox ID="txtfscj" runat="server" Text='<%# Eval("fscj") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="tjbj" Visible="false" />
</Columns>
</asp:DataGrid>
<input type="image" id="Image3" runat="server" alt="查询" />
<asp:Label ID="lblNum" runat="server" />
院系 <asp:DropDownList ID="drpyx" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="drpzy" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="cmdAdd" runat="server" Text="保存" />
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
<asp:DataGrid ID="dgData1" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:TextBox ID="TextBox1" style="display:none" runat="server" />
<asp:LinkButton ID="btntj" runat="server" Text="提交" />
考试方式 <asp:DropDownList ID="drpksfs" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="cmdPint" runat="server" Text="打印" />
<asp:TextBox ID="Textbox2" style="display:none" runat="server" />
</form>
</body>
</html>
