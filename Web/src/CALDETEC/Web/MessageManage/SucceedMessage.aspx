<%@ Page Language="C#" AutoEventWireup="false" ClassName="SucceedMessage_aspx" Inherits="CALDETEC.Web.MessageManage.SucceedMessage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
移动电话 <asp:TextBox ID="txtMobile" runat="server" />
类型 <asp:DropDownList ID="ddlType" runat="server"><asp:ListItem Value="1">短信</asp:ListItem></asp:DropDownList>
发送开始日期 <asp:TextBox ID="txtSendBegin" runat="server" />
发送结束日期 <asp:TextBox ID="txtSendEnd" runat="server" />
<asp:ImageButton ID="ibtQuery" runat="server" AlternateText="查询" />
<asp:ImageButton ID="ibtDelete" runat="server" AlternateText="删除" />
<asp:DataGrid ID="dgdSucceedMessage" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nID" /><asp:BoundColumn DataField="sName" /><asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkData" runat="server" /></ItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="sMobile" /><asp:BoundColumn DataField="sNoteContent" /><asp:BoundColumn DataField="dtSendTime" /></Columns></asp:DataGrid>
<div id="Div2" runat="server"></div>
姓名 <asp:TextBox ID="txtName" runat="server" />
</form>
</body>
</html>
