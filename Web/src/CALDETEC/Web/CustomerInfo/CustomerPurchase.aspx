<%@ Page Language="C#" AutoEventWireup="false" ClassName="CustomerPurchase_aspx" Inherits="CALDETEC.Web.CustomerPurchase" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<div id="Div1" runat="server"></div>
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtnCustomerID" style="display:none" runat="server" />
<asp:TextBox ID="TextBox3" style="display:none" runat="server" />
<asp:Label ID="lblProject" runat="server" />
<asp:Label ID="lblProjectName" runat="server" />
<asp:Label ID="lblHouseType" runat="server" />
房型 <asp:CheckBoxList ID="chlHouseType" runat="server" />
<asp:Label ID="lblFace" runat="server" />
朝向 <asp:CheckBoxList ID="chlFaceTo" runat="server" />
<asp:Label ID="lblStructure" runat="server" />
结构 <asp:CheckBoxList ID="chlStructure" runat="server" />
<asp:Label ID="lblBuildArea" runat="server" />
建筑面积 <asp:CheckBoxList ID="chlBuildArea" runat="server" />
<asp:Label ID="lblEquipment" runat="server" />
设备 <asp:CheckBoxList ID="chlEquipment" runat="server" />
<asp:Label ID="lblLikeFloor" runat="server" />
<asp:Label ID="lblPurpose" runat="server" />
购房目的 <asp:CheckBoxList ID="chlPurpose" runat="server" />
<asp:Label ID="LlblPaymentTemplete" runat="server" />
<asp:Label ID="lblPrice" runat="server" />
单价 <asp:CheckBoxList ID="chlPrice" runat="server" />
<asp:Label ID="lblTotalPrice" runat="server" />
总价 <asp:CheckBoxList ID="chlTotalPrice" runat="server" />
付款方式 <asp:CheckBoxList ID="chlPaymentTemplete" runat="server" />
喜好楼层 <asp:CheckBoxList ID="chlLikeFloor" runat="server" />
<asp:Label ID="lblTest" runat="server" />
<asp:TextBox ID="txtnLikeID" style="display:none" runat="server" />
<asp:Panel ID="pnlCustomerPurchase" runat="server" />
客户关注 <asp:CheckBoxList ID="chlCustomerCare" runat="server" />
签约日期 <asp:TextBox ID="txtSignDate" runat="server" />
购房范围 <asp:CheckBoxList ID="chlHouseRange" runat="server" />
首付期限 <asp:CheckBoxList ID="chlFirstPeriod" runat="server" />
月供 <asp:CheckBoxList ID="chlMonthPay" runat="server" />
偏好 <asp:CheckBoxList ID="chlLike" runat="server" />
车位需求数 <asp:CheckBoxList ID="chlParkingCount" runat="server" />
居住状态 <asp:CheckBoxList ID="chlLivingstatus" runat="server" />
是否养宠物 <asp:CheckBoxList ID="chlHaveDog" runat="server" />
区域认可优势 <asp:CheckBoxList ID="chlAdvantage" runat="server" />
付款期限 <asp:CheckBoxList ID="chlPeriod" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
