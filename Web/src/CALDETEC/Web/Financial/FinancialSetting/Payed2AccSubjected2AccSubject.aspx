<%@ Page Language="C#" AutoEventWireup="false" ClassName="Payed2AccSubjected2AccSubject_aspx" Inherits="CALDETEC.Web.Financial.FinancialSetting.Payed2AccSubjected2AccSubject" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtID" style="display:none" runat="server" />
<asp:TextBox ID="txtState" style="display:none" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:Label ID="lblBamkName" runat="server" />
<asp:DataGrid ID="dgdPayed2AccSubjectSet" runat="server" AutoGenerateColumns="false"><Columns><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="nPayedMannerID" /><asp:BoundColumn DataField="nSubjectID" /><asp:BoundColumn DataField="sVoucherWord" /><asp:BoundColumn DataField="sDeVoucherWord" /><asp:BoundColumn DataField="nPayedManner2AccSubjectID" /></Columns></asp:DataGrid>
<asp:Label ID="Label3" runat="server" />
会计科目 <asp:DropDownList ID="ddlAccSubject" runat="server" />
付款方式 <asp:DropDownList ID="ddlPay" runat="server" />
凭证字 <asp:DropDownList ID="ddlWord" runat="server" />
借方凭证字 <asp:DropDownList ID="ddldeWord" runat="server" />
<asp:Label ID="lblCompany" runat="server" />
<div id="Div1" runat="server"></div>
<asp:RequiredFieldValidator ID="rfvPay" runat="server" ControlToValidate="ddlPay" />
<asp:RequiredFieldValidator ID="rfvAccSubject" runat="server" ControlToValidate="ddlAccSubject" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
楼层 <asp:DropDownList ID="ddlFloor" runat="server" AutoPostBack="true" />
期数 <asp:DropDownList ID="ddlPeriodID" runat="server" AutoPostBack="true" />
区域 <asp:DropDownList ID="ddlAreaID" runat="server" AutoPostBack="true" />
<asp:Label ID="Label4" runat="server" />
项目 <asp:DropDownList ID="ddlProjectID" runat="server" AutoPostBack="true" />
<asp:Label ID="Label9" runat="server" />
分配类型 <asp:DropDownList ID="ddlAllotTypeID" runat="server" AutoPostBack="true" />
<asp:Label ID="Label7" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
