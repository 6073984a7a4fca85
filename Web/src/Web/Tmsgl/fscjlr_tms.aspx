<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Tmsgl.fscjlr_tms" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20">
<Columns>
<asp:BoundColumn DataField="sqbh" ReadOnly="true" />
<asp:BoundColumn DataField="bkxh" ReadOnly="true" />
<asp:BoundColumn DataField="xm" ReadOnly="true" />
<asp:BoundColumn DataField="byyx" ReadOnly="true" />
<asp:BoundColumn DataField="sqyx" ReadOnly="true" />
<asp:BoundColumn DataField="mszy" ReadOnly="true" />
<asp:TemplateColumn><ItemTemplate>基础测试成绩 <asp:TextBox ID="txtjccscj" runat="server" AutoPostBack="true" OnTextChanged="txtjccscj_TextChanged" Text='<%# DataBinder.Eval(Container.DataItem,"jccscj") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate>本科综合成绩 <asp:TextBox ID="txtbkzhcj" runat="server" AutoPostBack="true" OnTextChanged="txtbkzhcj_TextChanged" Text='<%# DataBinder.Eval(Container.DataItem,"bkzhcj") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate>复试成绩 <asp:TextBox ID="txtfscj" runat="server" AutoPostBack="true" OnTextChanged="txtfscj_TextChanged" Text='<%# DataBinder.Eval(Container.DataItem,"fscj") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:Label ID="lblzcj" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"zcj") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="tjbj" ReadOnly="true" />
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
<asp:TextBox ID="Textbox2" style="display:none" runat="server" />
<asp:TextBox ID="Textbox3" style="display:none" runat="server" />
外校 <asp:RadioButton ID="rdowx" runat="server" AutoPostBack="true" />
本校 <asp:RadioButton ID="rdobx" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="cmdPint" runat="server" Text="打印" />
<table><tr id="jccs" runat="server"></tr></table>
导入年度 <asp:DropDownList ID="drpnd1" runat="server" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="导入" />
数据文件 <input type="file" id="upFile" runat="server" />
年度 <asp:DropDownList ID="drpnd" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
