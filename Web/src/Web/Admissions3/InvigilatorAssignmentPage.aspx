<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions3.InvigilatorAssignmentPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<table id="InvigilatorTable" runat="server"><tr><td>
<asp:ImageButton ID="Imagebutton3" runat="server" AlternateText="关闭" />
监考人员姓名 <asp:TextBox ID="InvigilatorSearchBox" runat="server" />
<asp:LinkButton ID="Linkbutton4" runat="server" Text="查询" />
<asp:DataGrid ID="InvigilatorGrid" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<Columns>
<asp:BoundColumn DataField="id" HeaderText="编号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="zbh" HeaderText="职工号" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="sfzjk" HeaderText="主监考" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="cmdUpdate" runat="server" CommandName="Update" Text="选择" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</td></tr></table>
<asp:Label ID="lblNum" runat="server" />
<asp:LinkButton ID="btnSave" runat="server" Text="保存" />
<asp:LinkButton ID="Linkbutton3" runat="server" Text="导出" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" DataKeyField="jsbh">
<Columns>
<asp:BoundColumn DataField="jsbh" HeaderText="教室编号" />
<asp:BoundColumn DataField="kch" HeaderText="考场号" />
<asp:BoundColumn DataField="ksdd" HeaderText="考试地点" />
<asp:BoundColumn DataField="ksksbh" HeaderText="开始考生编号" />
<asp:BoundColumn DataField="jzksbh" HeaderText="结束考生编号" />
<asp:BoundColumn DataField="yprs" HeaderText="已排人数" />
<asp:TemplateColumn HeaderText="监考老师"><ItemTemplate><asp:TextBox ID="jkls1" runat="server" Text='<%# Eval("jkls1") %>' /><asp:Label ID="jkls2" runat="server" style="display:none" Text='<%# Eval("jkls2") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="cmdUpdate" runat="server" CommandName="Update" Text="安排" /> <asp:LinkButton ID="LinkButton1" runat="server" CommandName="Delete" Text="取消" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
