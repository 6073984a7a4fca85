<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.AdmissionListPage3" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
年度 <asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" />
考试方式 <asp:DropDownList ID="ExamTypeDropDown" runat="server" />
考生编号 <asp:TextBox ID="ExamNumberTextBox" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:LinkButton ID="cmdAdd" runat="server" Text="保存" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="15">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:TemplateColumn HeaderText="考生编号"><ItemTemplate><asp:Label ID="lblksbh" runat="server" Text='<%# Eval("ksbh") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="bkzy" HeaderText="报考专业" />
<asp:BoundColumn DataField="ksfs" HeaderText="考试方式" />
<asp:BoundColumn DataField="bklb" HeaderText="报考类别" />
<asp:TemplateColumn><ItemTemplate><asp:Label ID="lblzsb" runat="server" Visible="false" Text='<%# Eval("zsbbj") %>' />政审表 <asp:RadioButtonList ID="rdozsb" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:Label ID="lblda" runat="server" Visible="false" Text='<%# Eval("dabj") %>' />档案 <asp:RadioButtonList ID="rdoda" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager ID="pager" runat="server" />
<input type="image" id="Image3" runat="server" alt="查询" />
</form>
</body>
</html>
