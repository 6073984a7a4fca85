<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.AdmissionReplyPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<Columns>
<asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="ksbh" HeaderText="考生编号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="yxmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="lqlb" HeaderText="录取类别" />
<asp:BoundColumn DataField="dsxm" HeaderText="导师" />
<asp:BoundColumn DataField="shjg" HeaderText="审核结果" />
</Columns>
</asp:DataGrid>
<input type="image" id="Image1" runat="server" alt="回复" />
院系回复 <asp:TextBox ID="CollegeReplyTextBox" runat="server" />
已审核 <asp:RadioButton ID="YesRadio" runat="server" GroupName="shzt" AutoPostBack="true" />
未审核 <asp:RadioButton ID="NoRadio" runat="server" GroupName="shzt" AutoPostBack="true" />
<webdiyer:AspNetPager ID="pager" runat="server" />
</form>
</body>
</html>
