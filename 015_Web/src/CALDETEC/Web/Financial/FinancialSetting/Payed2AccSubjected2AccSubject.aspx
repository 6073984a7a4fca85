<%@ Page Language="C#" AutoEventWireup="false" ClassName="Payed2AccSubjected2AccSubject_aspx" Inherits="CALDETEC.Web.Financial.FinancialSetting.Payed2AccSubjected2AccSubject" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtID" runat="server" />
<asp:TextBox ID="txtState" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:Label ID="lblBamkName" runat="server" />
<asp:DataGrid ID="dgdPayed2AccSubjectSet" runat="server" AutoGenerateColumns="false"><Columns><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="nPayedMannerID" /><asp:BoundColumn DataField="nSubjectID" /><asp:BoundColumn DataField="sVoucherWord" /><asp:BoundColumn DataField="sDeVoucherWord" /><asp:BoundColumn DataField="nPayedManner2AccSubjectID" /></Columns></asp:DataGrid>
<asp:Label ID="Label3" runat="server" />
<asp:DropDownList ID="ddlAccSubject" runat="server" />
<asp:DropDownList ID="ddlPay" runat="server" />
<asp:DropDownList ID="ddlWord" runat="server" />
<asp:DropDownList ID="ddldeWord" runat="server" />
<asp:Label ID="lblCompany" runat="server" />
<div id="Div1" runat="server"></div>
<asp:RequiredFieldValidator ID="rfvPay" runat="server" ControlToValidate="ddlPay" />
<asp:RequiredFieldValidator ID="rfvAccSubject" runat="server" ControlToValidate="ddlAccSubject" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:DropDownList ID="ddlFloor" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="ddlPeriodID" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="ddlAreaID" runat="server" AutoPostBack="true" />
<asp:Label ID="Label4" runat="server" />
<asp:DropDownList ID="ddlProjectID" runat="server" AutoPostBack="true" />
<asp:Label ID="Label9" runat="server" />
<asp:DropDownList ID="ddlAllotTypeID" runat="server" AutoPostBack="true" />
<asp:Label ID="Label7" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
