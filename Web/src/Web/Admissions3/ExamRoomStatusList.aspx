<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions3.ExamRoomStatusList" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="kch" HeaderText="考场号" />
<asp:BoundColumn DataField="jsdm" HeaderText="教室代码" />
<asp:BoundColumn DataField="dz" HeaderText="考场地址" />
<asp:BoundColumn DataField="ksrl" HeaderText="考试容量" />
<asp:BoundColumn DataField="yprs" HeaderText="已排人数" />
</Columns>
</asp:DataGrid>
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
院系 <asp:DropDownList ID="drpyx" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
考场 <asp:DropDownList ID="drpkc" runat="server" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
</form>
</body>
</html>
