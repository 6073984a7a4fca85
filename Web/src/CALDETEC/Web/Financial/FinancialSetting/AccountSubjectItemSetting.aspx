<%@ Page Language="C#" AutoEventWireup="false" ClassName="AccountSubjectItemSetting_aspx" Inherits="CALDETEC.Web.Financial.FinancialSetting.AccountSubjectItemSetting" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
币种 <asp:DropDownList ID="ddlCurrency" runat="server" />
<asp:TextBox ID="txtID" style="display:none" runat="server" />
<asp:Label ID="Label5" runat="server" />
<asp:Label ID="Label6" runat="server" />
<asp:TextBox ID="txtState" style="display:none" runat="server" />
<asp:DataGrid ID="dgdAccountantSubjectItem" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="sSubjectItemCode" /><asp:BoundColumn DataField="sSubjectItemName" /><asp:BoundColumn DataField="sSubjectItemNameEng" /><asp:BoundColumn DataField="sCurrencySystemCode" /><asp:BoundColumn DataField="nSubjectID" /><asp:BoundColumn DataField="nAccountantSubjectItemID" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
账套 <asp:DropDownList ID="ddlAccountSet" runat="server" AutoPostBack="true" />
<asp:Label ID="lblCompany" runat="server" />
<asp:Label ID="Label3" runat="server" />
会计科目 <asp:DropDownList ID="ddlSubjectID" runat="server" AutoPostBack="true" />
<asp:Label ID="lbl" runat="server" />
核算项目英文名 <asp:TextBox ID="txtSubjectItemEng" runat="server" />
核算项目编码 <asp:TextBox ID="txtSubjectItemCode" runat="server" />
核算项目名称 <asp:TextBox ID="txtSubjectItemName" runat="server" />
<div id="Div1" runat="server"></div>
<asp:RequiredFieldValidator ID="rfvSubjectItemCode" runat="server" ControlToValidate="txtSubjectItemCode" />
<asp:Label ID="Label10" runat="server" />
<asp:Label ID="Label11" runat="server" />
<asp:RequiredFieldValidator ID="rfvSubjectItemName" runat="server" ControlToValidate="txtSubjectItemName" />
<asp:RequiredFieldValidator ID="rfvCurrency" runat="server" ControlToValidate="ddlCurrency" />
<asp:RequiredFieldValidator ID="rfvAccountSet" runat="server" ControlToValidate="ddlAccountSet" />
<asp:RequiredFieldValidator ID="rfvSubjectID" runat="server" ControlToValidate="ddlSubjectID" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
楼层 <asp:DropDownList ID="ddlFloor" runat="server" AutoPostBack="true" />
期数 <asp:DropDownList ID="ddlPeriodID" runat="server" AutoPostBack="true" />
区域 <asp:DropDownList ID="ddlAreaID" runat="server" AutoPostBack="true" />
<asp:Label ID="Label1" runat="server" />
项目 <asp:DropDownList ID="ddlProjectID" runat="server" AutoPostBack="true" />
<asp:Label ID="Label9" runat="server" />
分配类型 <asp:DropDownList ID="ddlAllotTypeID" runat="server" AutoPostBack="true" />
<asp:Label ID="Label7" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
