<%@ Page Language="C#" AutoEventWireup="false" ClassName="AreaCompensate_aspx" Inherits="Web.Sales.AreaCompensate" %>
<%@ Register Src="~/CALDETEC/Web/Sales/HouseResource.ascx" TagName="HouseResource" TagPrefix="uc1" %>
<%@ Register Src="~/CALDETEC/Web/Sales/CustomerListInfomation.ascx" TagName="CustomerListInfomation" TagPrefix="uc2" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<uc1:HouseResource ID="myUCHouse" runat="server" />
<uc2:CustomerListInfomation ID="myH2C" runat="server" />
<asp:TextBox ID="txtHouseID" style="display:none" runat="server" />
<asp:TextBox ID="txtContractID" style="display:none" runat="server" />
<asp:TextBox ID="txtProcessID" style="display:none" runat="server" />
经办人 <asp:TextBox ID="txtDealer" runat="server" />
完成时间 <asp:TextBox ID="txtFinishTime" runat="server" />
补差金额 <asp:TextBox ID="txtMarginMoney" runat="server" />
补差单价 <asp:TextBox ID="txtMarginUnitPrice" runat="server" />
面积差比例 <asp:TextBox ID="txtMarginRatio" runat="server" />
面积差 <asp:TextBox ID="txtMarginArea" runat="server" />
实测面积 <asp:TextBox ID="txtActualArea" runat="server" />
<asp:Label ID="lblSaleArea" runat="server" />
<asp:Label ID="lblSalePrice" runat="server" />
<asp:Label ID="lblSaleUnitPrice" runat="server" />
<asp:Image ID="Image2" runat="server" />
总价 <asp:TextBox ID="txtSaleTotalPrice" runat="server" />
花园面积 <asp:TextBox ID="txtGardenArea" runat="server" />
地下室面积 <asp:TextBox ID="txtBasementArea" runat="server" />
竣工花园面积 <asp:TextBox ID="txtFinishGardenArea" runat="server" />
竣工地下室面积 <asp:TextBox ID="txtFinishBasementArea" runat="server" />
<asp:ImageButton ID="ImgBtnClose" runat="server" AlternateText="关闭" />
<asp:ImageButton ID="ImgBtnAdd" runat="server" AlternateText="完成" />
<asp:ImageButton ID="ibtnSave" runat="server" AlternateText="保存" />
面积类型 <asp:TextBox ID="txtSaleAreaType" runat="server" />
<asp:ImageButton ID="ibtPrint" runat="server" AlternateText="打印" />
</form>
</body>
</html>
