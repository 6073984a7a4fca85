<%@ Page Language="C#" AutoEventWireup="false" ClassName="SendMessage_aspx" Inherits="CALDETEC.Web.MessageManage.SendMessage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
发送时间 <asp:TextBox ID="txtSendTime" runat="server" />
<asp:Panel ID="pnlSendTime" runat="server" />
发送方式 <asp:RadioButtonList ID="rbtSendTime" runat="server" AutoPostBack="true"><asp:ListItem Selected="True" Value="0">立即发送</asp:ListItem><asp:ListItem Value="1">定时发送</asp:ListItem></asp:RadioButtonList>
短信类型 <asp:DropDownList ID="ddlNoteType" runat="server"><asp:ListItem Value="1">短信</asp:ListItem></asp:DropDownList>
<asp:ImageButton ID="ibtDelCust" runat="server" AlternateText="删除客户" />
<asp:ImageButton ID="ibtAddCust" runat="server" AlternateText="添加客户" />
<asp:DataGrid ID="dgdCustomerInfo" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nCustomerID" /><asp:BoundColumn DataField="sName" /><asp:BoundColumn DataField="sMobile" /><asp:BoundColumn DataField="sFirstTelephone" /></Columns></asp:DataGrid>
<asp:ImageButton ID="ImgBtnAdd" runat="server" AlternateText="发送" />
<asp:TextBox ID="txtnCurProjectID" style="display:none" runat="server" />
<div id="Div1" runat="server"></div>
短信内容 <asp:TextBox ID="txtNoteContent" runat="server" />
</form>
</body>
</html>
