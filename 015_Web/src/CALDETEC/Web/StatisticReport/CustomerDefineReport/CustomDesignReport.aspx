<%@ Page Language="C#" AutoEventWireup="false" ClassName="CustomDesignReport_aspx" Inherits="CALDETEC.Web.CustomDesignReport" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="Label3" runat="server" />
<asp:Label ID="Label4" runat="server" />
<asp:Label ID="Label5" runat="server" />
<asp:Label ID="Label6" runat="server" />
<asp:DropDownList ID="ddlFontName" runat="server" />
<asp:DropDownList ID="ddlFontColor" runat="server" />
<asp:DropDownList ID="ddlFontSize" runat="server" />
<asp:TextBox ID="tbCaption" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:DropDownList ID="ddlContainer" runat="server" />
<asp:TextBox ID="tbComProperty" runat="server" />
<asp:Panel ID="Panel2" runat="server" />
<asp:Label ID="Label2" runat="server" />
<asp:Label ID="Label8" runat="server" />
<asp:Label ID="Label9" runat="server" />
<asp:TextBox ID="tbModalCode" runat="server" />
<asp:TextBox ID="tbModalName" runat="server" />
<asp:Label ID="Label10" runat="server" />
<asp:RadioButtonList ID="rblRoType" runat="server" AutoPostBack="true" />
<asp:Label ID="lbWidth" runat="server" />
<asp:TextBox ID="tbWidth" runat="server" />
<asp:Label ID="Label11" runat="server" />
<asp:RadioButtonList ID="rblPosition" runat="server" />
<asp:Label ID="Label12" runat="server" />
<asp:DropDownList ID="ddlDefaultValue" runat="server" />
<asp:Label ID="lDefaultValue" runat="server" />
<asp:Panel ID="plTop" runat="server" />
<asp:Panel ID="plBottom" runat="server" />
<asp:Panel ID="plLeft" runat="server" />
<asp:Panel ID="plRight" runat="server" />
<asp:Panel ID="plHead" runat="server" />
<asp:Panel ID="plDetail" runat="server" />
<asp:Panel ID="plFooter" runat="server" />
<asp:ImageButton ID="ibtAddCom" runat="server" AlternateText="添加" />
<asp:ImageButton ID="ibtDelCom" runat="server" AlternateText="删除" />
<asp:ImageButton ID="ibtSave" runat="server" AlternateText="保存" />
<asp:Panel ID="Panel1" runat="server" />
<asp:TextBox ID="txtsAOM" runat="server" />
<asp:Label ID="Label7" runat="server" />
<asp:ListBox ID="lstCompDel" runat="server" />
<asp:DropDownList ID="ddlContainer2" runat="server" />
<asp:Panel ID="Panel3" runat="server" />
</form>
</body>
</html>
