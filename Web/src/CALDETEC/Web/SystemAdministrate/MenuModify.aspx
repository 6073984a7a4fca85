<%@ Page Language="C#" AutoEventWireup="false" ClassName="MenuModify_aspx" Inherits="CALDETEC.Web.SystemAdministrate.MenuModify" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
<asp:TextBox ID="txtnModuleID" style="display:none" runat="server" />
<asp:TextBox ID="txtnMenuID" style="display:none" runat="server" />
<asp:Panel ID="pnlModule" runat="server" />
<asp:Label ID="lblnModuleID" runat="server" />
<asp:Label ID="lblsModuleName" runat="server" />
模块名称 <asp:TextBox ID="txtsModuleName" runat="server" />
<asp:Label ID="lblsHeadImage1" runat="server" />
标题图片2 <asp:TextBox ID="txtsHeadImage2" runat="server" />
标题图片3 <asp:TextBox ID="txtsHeadImage3" runat="server" />
标题图片4 <asp:TextBox ID="txtsHeadImage4" runat="server" />
<asp:Label ID="lblsHeadImage2" runat="server" />
<asp:Label ID="lblsHeadImage4" runat="server" />
<asp:Label ID="lblsHeadImage3" runat="server" />
<asp:Label ID="lblsHeadBackColor" runat="server" />
<asp:Label ID="lblsFootImage" runat="server" />
标题背景色 <asp:TextBox ID="txtsHeadBackColor" runat="server" />
页脚图片 <asp:TextBox ID="txtsFootImage" runat="server" />
标题图片1 <asp:TextBox ID="txtsHeadImage1" runat="server" />
<asp:Label ID="lbslSelectForceColor" runat="server" />
选中前景色 <asp:TextBox ID="txtsSelectForceColor" runat="server" />
<asp:Label ID="lblnMenuID" runat="server" />
<asp:Label ID="lblsMenuName" runat="server" />
菜单名称 <asp:TextBox ID="txtsMenuName" runat="server" />
<asp:Label ID="lblMenusModuleID" runat="server" />
<asp:TextBox ID="txtMenusModuleID" style="display:none" runat="server" />
<asp:Label ID="lblMenusModuleName" runat="server" />
菜单所属模块 <asp:TextBox ID="txtMenusModuleName" runat="server" />
<asp:Label ID="lblsMenuPicture" runat="server" />
<asp:Label ID="lblsDisableMenuPicture" runat="server" />
<asp:Label ID="lblnMenuOrder" runat="server" />
<asp:Label ID="lblnMenuLevel" runat="server" />
<asp:Label ID="lblnParentMenuID" runat="server" />
<asp:Label ID="lblnRootID" runat="server" />
<asp:Label ID="lblnMenuStatus" runat="server" />
菜单图片 <asp:TextBox ID="txtsMenuPicture" runat="server" />
禁用菜单图片 <asp:TextBox ID="txtsDisableMenuPicture" runat="server" />
菜单顺序 <asp:TextBox ID="txtnMenuOrder" runat="server" />
菜单级别 <asp:TextBox ID="txtnMenuLevel" runat="server" />
<asp:TextBox ID="txtnParentMenuID" style="display:none" runat="server" />
<asp:TextBox ID="txtnRootID" style="display:none" runat="server" />
菜单状态 <asp:TextBox ID="txtnMenuStatus" runat="server" />
<asp:Label ID="lblnSystemOperateID" runat="server" />
<asp:TextBox ID="txtnSystemOperateID" style="display:none" runat="server" />
<asp:Panel ID="pnlMenu" runat="server" />
</form>
</body>
</html>
