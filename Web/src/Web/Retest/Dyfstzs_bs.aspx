<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.RetestAdmissionPage2" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
注意事项 <asp:TextBox ID="Instructions" runat="server" />
复试地点 <asp:TextBox ID="Venue" runat="server" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="btnSave" runat="server" AlternateText="保存" />
<asp:ImageButton ID="btnprint" runat="server" AlternateText="打印通知" />
<asp:ImageButton ID="btnclose" runat="server" AlternateText="关闭" />
备注 <asp:TextBox ID="Remarks" runat="server" />
考生编号或姓名 <asp:TextBox ID="ExamineeNumberBox" runat="server" />
<asp:LinkButton ID="ExportAddressLink" runat="server" Text="导出地址" />
考试方式 <asp:DropDownList ID="ExamTypeDropDown" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="15">
<PagerStyle Visible="false" />
<Columns>
<asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="ksbh" HeaderText="考生编号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="bkzy" HeaderText="报考专业" />
<asp:BoundColumn DataField="ksfs" HeaderText="考试方式" />
<asp:BoundColumn DataField="wgy" HeaderText="外国语" />
<asp:BoundColumn DataField="ywk1" HeaderText="业务课一" />
<asp:BoundColumn DataField="ywk2" HeaderText="业务课二" />
<asp:BoundColumn DataField="zf" HeaderText="总分" />
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager ID="pager" runat="server" />
全选 <asp:CheckBox ID="SelectAllCheckBox" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
<asp:LinkButton ID="btnprint1" runat="server" Text="打印标签" />
复试时间 <asp:TextBox ID="RetestTime" runat="server" />
</form>
</body>
</html>
