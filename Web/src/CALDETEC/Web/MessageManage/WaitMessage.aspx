<%@ Page Language="C#" AutoEventWireup="false" ClassName="WaitMessage_aspx" Inherits="CALDETEC.Web.MessageManage.WaitMessage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
移动电话 <asp:TextBox ID="txtMobile" runat="server" />
类型 <asp:DropDownList ID="ddlType" runat="server"><asp:ListItem Value="1">短信</asp:ListItem></asp:DropDownList>
<asp:DataGrid ID="dgdNoteMessage" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nID" /><asp:BoundColumn DataField="sName" /><asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkData" runat="server" /></ItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="sMobile" /><asp:BoundColumn DataField="sNoteContent" /><asp:BoundColumn DataField="nTryNumber" /></Columns></asp:DataGrid>
<asp:ImageButton ID="ibtDelete" runat="server" AlternateText="删除" />
<asp:ImageButton ID="ibtQuery" runat="server" AlternateText="查询" />
<div id="Div2" runat="server"></div>
姓名 <asp:TextBox ID="txtName" runat="server" />
</form>
</body>
</html>
