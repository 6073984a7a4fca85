<%@ Page Language="C#" AutoEventWireup="false" ClassName="CustomerProfession_aspx" Inherits="CALDETEC.Web.CustomerInfo.CustomerProfession" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<%@ Register Src="~/CALDETEC/Web/PublicPage/County.ascx" TagName="County" TagPrefix="uc2" %>
<html>
<head><title></title><script src="../Include/Common.js"></script></head>
<body>
<form runat="server">
职务 <asp:DropDownList ID="ddlProfession" runat="server" />
职业 <asp:DropDownList ID="ddlHeadShip" runat="server" />
毕业学校 <asp:TextBox ID="txtsGraduatedFrom" runat="server" />
工作单位 <asp:TextBox ID="txtWorkShopName" runat="server" />
<asp:Panel ID="pnlProfession" runat="server" />
<div id="Div1" runat="server"></div>
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<asp:TextBox ID="txtnCustomerID" style="display:none" runat="server" />
<asp:TextBox ID="txtSaveStatus" style="display:none" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
<uc2:County ID="UCCounty" runat="server" />
</form>
</body>
</html>
