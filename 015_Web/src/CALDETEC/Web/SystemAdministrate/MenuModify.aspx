<%@ Page Language="C#" AutoEventWireup="false" ClassName="MenuModify_aspx" Inherits="CALDETEC.Web.SystemAdministrate.MenuModify" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
<asp:TextBox ID="txtnModuleID" runat="server" />
<asp:TextBox ID="txtnMenuID" runat="server" />
<asp:Panel ID="pnlModule" runat="server" />
<asp:Label ID="lblnModuleID" runat="server" />
<asp:Label ID="lblsModuleName" runat="server" />
<asp:TextBox ID="txtsModuleName" runat="server" />
<asp:Label ID="lblsHeadImage1" runat="server" />
<asp:TextBox ID="txtsHeadImage2" runat="server" />
<asp:TextBox ID="txtsHeadImage3" runat="server" />
<asp:TextBox ID="txtsHeadImage4" runat="server" />
<asp:Label ID="lblsHeadImage2" runat="server" />
<asp:Label ID="lblsHeadImage4" runat="server" />
<asp:Label ID="lblsHeadImage3" runat="server" />
<asp:Label ID="lblsHeadBackColor" runat="server" />
<asp:Label ID="lblsFootImage" runat="server" />
<asp:TextBox ID="txtsHeadBackColor" runat="server" />
<asp:TextBox ID="txtsFootImage" runat="server" />
<asp:TextBox ID="txtsHeadImage1" runat="server" />
<asp:Label ID="lbslSelectForceColor" runat="server" />
<asp:TextBox ID="txtsSelectForceColor" runat="server" />
<asp:Label ID="lblnMenuID" runat="server" />
<asp:Label ID="lblsMenuName" runat="server" />
<asp:TextBox ID="txtsMenuName" runat="server" />
<asp:Label ID="lblMenusModuleID" runat="server" />
<asp:TextBox ID="txtMenusModuleID" runat="server" />
<asp:Label ID="lblMenusModuleName" runat="server" />
<asp:TextBox ID="txtMenusModuleName" runat="server" />
<asp:Label ID="lblsMenuPicture" runat="server" />
<asp:Label ID="lblsDisableMenuPicture" runat="server" />
<asp:Label ID="lblnMenuOrder" runat="server" />
<asp:Label ID="lblnMenuLevel" runat="server" />
<asp:Label ID="lblnParentMenuID" runat="server" />
<asp:Label ID="lblnRootID" runat="server" />
<asp:Label ID="lblnMenuStatus" runat="server" />
<asp:TextBox ID="txtsMenuPicture" runat="server" />
<asp:TextBox ID="txtsDisableMenuPicture" runat="server" />
<asp:TextBox ID="txtnMenuOrder" runat="server" />
<asp:TextBox ID="txtnMenuLevel" runat="server" />
<asp:TextBox ID="txtnParentMenuID" runat="server" />
<asp:TextBox ID="txtnRootID" runat="server" />
<asp:TextBox ID="txtnMenuStatus" runat="server" />
<asp:Label ID="lblnSystemOperateID" runat="server" />
<asp:TextBox ID="txtnSystemOperateID" runat="server" />
<asp:Panel ID="pnlMenu" runat="server" />
</form>
</body>
</html>
