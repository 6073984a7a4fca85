<%@ Page Language="C#" AutoEventWireup="false" ClassName="MarketingGeneralDiscount_aspx" Inherits="CALDETEC.Web.MarketingManage.MarketingGeneralDiscount" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:LinkButton ID="lbtGeneralDis" runat="server" Text="常规折扣" />
<asp:LinkButton ID="lbtIdentityDis" runat="server" Text="身份折扣" />
<asp:LinkButton ID="lbtSalesActDis" runat="server" Text="促销折扣" />
<asp:Label ID="lblProject" runat="server" />
项目 <asp:DropDownList ID="ddlProject" DataValueField="nProjectID" DataTextField="sProjectName" runat="server" AutoPostBack="true" />
<asp:Label ID="Label4" runat="server" />
<asp:Image ID="imgGeneral" runat="server" />
<asp:Image ID="imgIdentity" runat="server" />
<asp:Image ID="imgSalesAct" runat="server" />
<asp:Label ID="lblPayment" runat="server" />
<asp:Label ID="lblDiscount" runat="server" />
付款方式 <asp:TextBox ID="txtPayment" runat="server" />
折扣 <asp:TextBox ID="txtDiscount" runat="server" />
<asp:TextBox ID="txtnCurProjectID" style="display:none" runat="server" />
<asp:DataGrid ID="dgdGeneralDis" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nTemplateID" /><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="sTemplateName" /><asp:BoundColumn DataField="dlDiscount" /></Columns></asp:DataGrid>
<asp:TextBox ID="txtCurTemplateID" style="display:none" runat="server" />
<asp:ImageButton ID="ibtConfirm" runat="server" AlternateText="确定" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="取消" />
<asp:RegularExpressionValidator ID="vnumDiscount" runat="server" ControlToValidate="txtDiscount" ValidationExpression="\d+(\.\d+)?" ErrorMessage="折扣必须是数字！" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
</form>
</body>
</html>
