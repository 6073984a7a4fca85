<%@ Page Language="C#" AutoEventWireup="false" ClassName="CustomDesignReport_aspx" Inherits="CALDETEC.Web.CustomDesignReport" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="Label3" runat="server" />
<asp:Label ID="Label4" runat="server" />
<asp:Label ID="Label5" runat="server" />
<asp:Label ID="Label6" runat="server" />
字体 <asp:DropDownList ID="ddlFontName" runat="server" />
字体颜色 <asp:DropDownList ID="ddlFontColor" runat="server" />
字号 <asp:DropDownList ID="ddlFontSize" runat="server" />
标题 <asp:TextBox ID="tbCaption" runat="server" />
<asp:Label ID="Label1" runat="server" />
容器 <asp:DropDownList ID="ddlContainer" runat="server" />
组件属性 <asp:TextBox ID="tbComProperty" runat="server" />
<asp:Panel ID="Panel2" runat="server" />
<asp:Label ID="Label2" runat="server" />
<asp:Label ID="Label8" runat="server" />
<asp:Label ID="Label9" runat="server" />
模板编码 <asp:TextBox ID="tbModalCode" runat="server" />
模板名称 <asp:TextBox ID="tbModalName" runat="server" />
<asp:Label ID="Label10" runat="server" />
类型 <asp:RadioButtonList ID="rblRoType" runat="server" AutoPostBack="true" />
<asp:Label ID="lbWidth" runat="server" />
宽度 <asp:TextBox ID="tbWidth" runat="server" />
<asp:Label ID="Label11" runat="server" />
位置 <asp:RadioButtonList ID="rblPosition" runat="server" />
<asp:Label ID="Label12" runat="server" />
默认值 <asp:DropDownList ID="ddlDefaultValue" runat="server" />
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
<asp:TextBox ID="txtsAOM" style="display:none" runat="server" />
<asp:Label ID="Label7" runat="server" />
组件 <asp:ListBox ID="lstCompDel" runat="server" />
目标容器 <asp:DropDownList ID="ddlContainer2" runat="server" />
<asp:Panel ID="Panel3" runat="server" />
</form>
</body>
</html>
