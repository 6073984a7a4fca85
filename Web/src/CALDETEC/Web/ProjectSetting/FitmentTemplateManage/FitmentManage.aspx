<%@ Page Language="C#" AutoEventWireup="false" ClassName="FitmentManage_aspx" Inherits="CALDETEC.Web.ProjectSetting.FitmentTemplateManage.FitmentManage" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblProject" runat="server" />
项目 <asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
面积 <asp:TextBox ID="txtdlArea" runat="server" />
确认人 <asp:TextBox ID="txtsConfirmBy" runat="server" />
创建人 <asp:TextBox ID="txtsCreator" runat="server" />
装修编码 <asp:TextBox ID="txtsFitmentCode" runat="server" />
总价 <asp:TextBox ID="txtdlTotalPrices" runat="server" />
描述 <asp:TextBox ID="txtsDescription" runat="server" />
备注 <asp:TextBox ID="txtsRemark" runat="server" />
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<div id="Div2" runat="server"></div>
<asp:DataGrid ID="dgdFitmentManage" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nID" /><asp:ButtonColumn CommandName="Select" DataTextField="sFitmentName" /><asp:BoundColumn DataField="sFitmentCode" /><asp:BoundColumn DataField="dlArea" /><asp:BoundColumn DataField="dlTotalPrices" /><asp:BoundColumn DataField="dtCreatDate" /></Columns></asp:DataGrid>
<asp:TextBox ID="txtsStatus" style="display:none" runat="server" />
装修名称 <asp:TextBox ID="txtsFitmentName" runat="server" />
<div id="Div1" runat="server"></div>
币种 <asp:TextBox ID="txtsCurrencySystem" runat="server" />
<asp:TextBox ID="txtnID" style="display:none" runat="server" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
创建日期 <asp:TextBox ID="txtdtCreatDate" runat="server" />
确认日期 <asp:TextBox ID="txtdtConfirmDate" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:RequiredFieldValidator ID="rfvdlTotalPrices" runat="server" ControlToValidate="txtdlTotalPrices" />
<asp:RequiredFieldValidator ID="rfvdlArea" runat="server" ControlToValidate="txtdlArea" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
