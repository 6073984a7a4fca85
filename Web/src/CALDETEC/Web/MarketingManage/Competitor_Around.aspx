<%@ Page Language="C#" AutoEventWireup="false" ClassName="Competitor_Around_aspx" Inherits="CALDETEC.Web.MarketingManage.Competitor_Around" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtSaveStatus" style="display:none" runat="server" />
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<div id="Div1" runat="server"></div>
自然环境 <asp:TextBox ID="txtNatureCondition" runat="server" />
交通 <asp:TextBox ID="txtraffic" runat="server" />
教育 <asp:TextBox ID="txtEducation" runat="server" />
商业 <asp:TextBox ID="txtCommerce" runat="server" />
<asp:Panel ID="pnlAround" runat="server" />
<asp:TextBox ID="txtnObjectID" style="display:none" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
