<%@ Page Language="C#" AutoEventWireup="false" ClassName="CustomerPurchase_aspx" Inherits="CALDETEC.Web.CustomerPurchase" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<div id="Div1" runat="server"></div>
<asp:TextBox ID="txtnCompanyID" runat="server" />
<asp:TextBox ID="txtnProjectID" runat="server" />
<asp:TextBox ID="txtnCustomerID" runat="server" />
<asp:TextBox ID="TextBox3" runat="server" />
<asp:Label ID="lblProject" runat="server" />
<asp:Label ID="lblProjectName" runat="server" />
<asp:Label ID="lblHouseType" runat="server" />
<asp:CheckBoxList ID="chlHouseType" runat="server" />
<asp:Label ID="lblFace" runat="server" />
<asp:CheckBoxList ID="chlFaceTo" runat="server" />
<asp:Label ID="lblStructure" runat="server" />
<asp:CheckBoxList ID="chlStructure" runat="server" />
<asp:Label ID="lblBuildArea" runat="server" />
<asp:CheckBoxList ID="chlBuildArea" runat="server" />
<asp:Label ID="lblEquipment" runat="server" />
<asp:CheckBoxList ID="chlEquipment" runat="server" />
<asp:Label ID="lblLikeFloor" runat="server" />
<asp:Label ID="lblPurpose" runat="server" />
<asp:CheckBoxList ID="chlPurpose" runat="server" />
<asp:Label ID="LlblPaymentTemplete" runat="server" />
<asp:Label ID="lblPrice" runat="server" />
<asp:CheckBoxList ID="chlPrice" runat="server" />
<asp:Label ID="lblTotalPrice" runat="server" />
<asp:CheckBoxList ID="chlTotalPrice" runat="server" />
<asp:CheckBoxList ID="chlPaymentTemplete" runat="server" />
<asp:CheckBoxList ID="chlLikeFloor" runat="server" />
<asp:Label ID="lblTest" runat="server" />
<asp:TextBox ID="txtnLikeID" runat="server" />
<asp:Panel ID="pnlCustomerPurchase" runat="server" />
<asp:CheckBoxList ID="chlCustomerCare" runat="server" />
<asp:TextBox ID="txtSignDate" runat="server" />
<asp:CheckBoxList ID="chlHouseRange" runat="server" />
<asp:CheckBoxList ID="chlFirstPeriod" runat="server" />
<asp:CheckBoxList ID="chlMonthPay" runat="server" />
<asp:CheckBoxList ID="chlLike" runat="server" />
<asp:CheckBoxList ID="chlParkingCount" runat="server" />
<asp:CheckBoxList ID="chlLivingstatus" runat="server" />
<asp:CheckBoxList ID="chlHaveDog" runat="server" />
<asp:CheckBoxList ID="chlAdvantage" runat="server" />
<asp:CheckBoxList ID="chlPeriod" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
