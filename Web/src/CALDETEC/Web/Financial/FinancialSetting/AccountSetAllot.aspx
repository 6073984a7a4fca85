<%@ Page Language="C#" AutoEventWireup="false" ClassName="AccountSetAllot_aspx" Inherits="CALDETEC.Web.Financial.FinancialSetting.AccountSetAllot" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtID" style="display:none" runat="server" />
<asp:TextBox ID="txtState" style="display:none" runat="server" />
<asp:DataGrid ID="dgdAccountSetAllot" runat="server" AutoGenerateColumns="false"><Columns><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="nAccountSetID" /><asp:BoundColumn DataField="nAllotTypeID" /><asp:BoundColumn DataField="nAccountSetAllotID" /><asp:BoundColumn DataField="nAllotStatus" /></Columns></asp:DataGrid>
账套 <asp:DropDownList ID="ddlAccountID" runat="server" />
<asp:Label ID="lblBamkName" runat="server" />
<asp:Label ID="lblCompany" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
<asp:Button ID="btnActive" runat="server" />
<div id="Div1" runat="server"></div>
<asp:Label ID="Label5" runat="server" />
<asp:RequiredFieldValidator ID="rqv" runat="server" Visible="false" />
楼层 <asp:DropDownList ID="ddlFloor" runat="server" AutoPostBack="true" />
期数 <asp:DropDownList ID="ddlPeriodID" runat="server" AutoPostBack="true" />
区域 <asp:DropDownList ID="ddlAreaID" runat="server" AutoPostBack="true" />
<asp:Label ID="Label6" runat="server" />
项目 <asp:DropDownList ID="ddlProjectID" runat="server" AutoPostBack="true" />
<asp:Label ID="Label9" runat="server" />
分配类型 <asp:DropDownList ID="ddlAllotTypeID" runat="server" AutoPostBack="true" />
<asp:Label ID="Label7" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
</form>
</body>
</html>
