<%@ Page Language="C#" AutoEventWireup="false" ClassName="FitmentManage_aspx" Inherits="CALDETEC.Web.ProjectSetting.FitmentTemplateManage.FitmentManage" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblProject" runat="server" />
<asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
<asp:TextBox ID="txtdlArea" runat="server" />
<asp:TextBox ID="txtsConfirmBy" runat="server" />
<asp:TextBox ID="txtsCreator" runat="server" />
<asp:TextBox ID="txtsFitmentCode" runat="server" />
<asp:TextBox ID="txtdlTotalPrices" runat="server" />
<asp:TextBox ID="txtsDescription" runat="server" />
<asp:TextBox ID="txtsRemark" runat="server" />
<asp:TextBox ID="txtnCompanyID" runat="server" />
<div id="Div2" runat="server"></div>
<asp:DataGrid ID="dgdFitmentManage" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nID" /><asp:ButtonColumn CommandName="Select" DataTextField="sFitmentName" /><asp:BoundColumn DataField="sFitmentCode" /><asp:BoundColumn DataField="dlArea" /><asp:BoundColumn DataField="dlTotalPrices" /><asp:BoundColumn DataField="dtCreatDate" /></Columns></asp:DataGrid>
<asp:TextBox ID="txtsStatus" runat="server" />
<asp:TextBox ID="txtsFitmentName" runat="server" />
<div id="Div1" runat="server"></div>
<asp:TextBox ID="txtsCurrencySystem" runat="server" />
<asp:TextBox ID="txtnID" runat="server" />
<asp:TextBox ID="txtnProjectID" runat="server" />
<asp:TextBox ID="txtdtCreatDate" runat="server" />
<asp:TextBox ID="txtdtConfirmDate" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:RequiredFieldValidator ID="rfvdlTotalPrices" runat="server" ControlToValidate="txtdlTotalPrices" />
<asp:RequiredFieldValidator ID="rfvdlArea" runat="server" ControlToValidate="txtdlArea" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
