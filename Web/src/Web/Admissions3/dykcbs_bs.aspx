<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions3.RoomCourseListPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:Label ID="lblNum" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="jsdm" HeaderText="教室代码" />
<asp:BoundColumn DataField="kchm" HeaderText="考场号" />
<asp:BoundColumn DataField="dz" HeaderText="考场地址" />
<asp:BoundColumn DataField="kszh" HeaderText="开始考生编号" />
<asp:BoundColumn DataField="jszh" HeaderText="结束考生编号" />
<asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<table id="tbedit" runat="server" visible="false"></table>
<asp:LinkButton ID="Linkbutton2" runat="server" Text="打印" />
</form>
</body>
</html>
