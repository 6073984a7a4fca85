<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.XxfsbzkSettingsPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="yxmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:TemplateColumn HeaderText="外国语"><ItemTemplate><asp:TextBox ID="txtwgycj1" runat="server" Text='<%# Eval("wgycj") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="业务课一"><ItemTemplate><asp:TextBox ID="txtywk1cj1" runat="server" Text='<%# Eval("ywk1cj") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="业务课二"><ItemTemplate><asp:TextBox ID="txtywk2cj1" runat="server" Text='<%# Eval("ywk2cj") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="总分"><ItemTemplate><asp:TextBox ID="txtzf1" runat="server" Text='<%# Eval("zf") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="yxsh" HeaderText="院系代码" />
<asp:BoundColumn DataField="zydm" HeaderText="专业代码" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="LinkButton1" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate></asp:TemplateColumn>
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
<asp:TextBox ID="TextBox1" style="display:none" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" Visible="false" />
<asp:ImageButton ID="btnSave" runat="server" AlternateText="保存" />
<input type="image" id="Image4" runat="server" alt="划线" />
<asp:Label ID="FourthLabel" runat="server" />
单科可低分数 <asp:TextBox ID="txtdkj" runat="server" />
<asp:Label ID="ThirdLabel" runat="server" />
<asp:Label ID="SecondLabel" runat="server" />
超出总分线分数 <asp:TextBox ID="txtzfc" runat="server" />
<asp:Label ID="FirstLabel" runat="server" />
划线类别 <asp:DropDownList ID="drphxlb" runat="server" AutoPostBack="true" />
学科门类 <asp:DropDownList ID="drpxkml" runat="server" AutoPostBack="true" />
外国语成绩 <asp:TextBox ID="txtwgycj" runat="server" />
业务课一成绩 <asp:TextBox ID="txtywk1cj" runat="server" />
总分 <asp:TextBox ID="txtzf" runat="server" />
专业名称 <asp:TextBox ID="txtzyms" runat="server" />
<input type="image" id="Image1" runat="server" alt="保存分数" />
业务课二成绩 <asp:TextBox ID="txtywk2cj" runat="server" />
<asp:LinkButton ID="cmdAdd" runat="server" Text="保存" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
扣分规则 <asp:CheckBox ID="chksel" runat="server" />
</form>
</body>
</html>
