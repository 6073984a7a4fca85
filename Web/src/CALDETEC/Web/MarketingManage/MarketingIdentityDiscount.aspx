<%@ Page Language="C#" AutoEventWireup="false" ClassName="MarketingIdentityDiscount_aspx" Inherits="CALDETEC.Web.MarketingManage.MarketingIdentityDiscount" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:LinkButton ID="lbtGeneralDis" runat="server" Text="常规折扣" />
<asp:LinkButton ID="lbtIdentityDis" runat="server" Text="身份折扣" />
<asp:LinkButton ID="lbtSalesActDis" runat="server" Text="促销折扣" />
<asp:Label ID="Label4" runat="server" />
<asp:DataGrid ID="dgdIdentityDis" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nDiscountID" /><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="sDiscountName" /><asp:BoundColumn DataField="dlDiscount" /></Columns></asp:DataGrid>
<asp:Label ID="lblIdentity" runat="server" />
<asp:Image ID="imgGeneral" runat="server" />
<asp:Image ID="imgIdentity" runat="server" />
<asp:Label ID="lblDiscount" runat="server" />
折扣 <asp:TextBox ID="txtDiscount" runat="server" />
<asp:Image ID="imgSalesAct" runat="server" />
<asp:TextBox ID="txtDiscountID" style="display:none" runat="server" />
<asp:TextBox ID="txtnCurRelationEntityID" style="display:none" runat="server" />
<asp:TextBox ID="txtType" style="display:none" runat="server" />
客户身份 <asp:DropDownList ID="ddlIdentity" DataValueField="nID" DataTextField="sParameterValue" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:RegularExpressionValidator ID="vnumDiscount" runat="server" ControlToValidate="txtDiscount" ValidationExpression="\d+(\.\d+)?" ErrorMessage="折扣必须是数字！" />
<uc1:UCButtonList ID="MyUCButtonList" runat="server" />
</form>
</body>
</html>
