<%@ Page Language="C#" AutoEventWireup="false" ClassName="AreaCompensate_aspx" Inherits="Web.Sales.AreaCompensate" %>
<%@ Register Src="~/CALDETEC/Web/Sales/HouseResource.ascx" TagName="HouseResource" TagPrefix="uc1" %>
<%@ Register Src="~/CALDETEC/Web/Sales/CustomerListInfomation.ascx" TagName="CustomerListInfomation" TagPrefix="uc2" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<uc1:HouseResource ID="myUCHouse" runat="server" />
<uc2:CustomerListInfomation ID="myH2C" runat="server" />
<asp:TextBox ID="txtHouseID" runat="server" />
<asp:TextBox ID="txtContractID" runat="server" />
<asp:TextBox ID="txtProcessID" runat="server" />
<asp:TextBox ID="txtDealer" runat="server" />
<asp:TextBox ID="txtFinishTime" runat="server" />
<asp:TextBox ID="txtMarginMoney" runat="server" />
<asp:TextBox ID="txtMarginUnitPrice" runat="server" />
<asp:TextBox ID="txtMarginRatio" runat="server" />
<asp:TextBox ID="txtMarginArea" runat="server" />
<asp:TextBox ID="txtActualArea" runat="server" />
<asp:Label ID="lblSaleArea" runat="server" />
<asp:Label ID="lblSalePrice" runat="server" />
<asp:Label ID="lblSaleUnitPrice" runat="server" />
<asp:Image ID="Image2" runat="server" />
<asp:TextBox ID="txtSaleTotalPrice" runat="server" />
<asp:TextBox ID="txtGardenArea" runat="server" />
<asp:TextBox ID="txtBasementArea" runat="server" />
<asp:TextBox ID="txtFinishGardenArea" runat="server" />
<asp:TextBox ID="txtFinishBasementArea" runat="server" />
<asp:ImageButton ID="ImgBtnClose" runat="server" AlternateText="关闭" />
<asp:ImageButton ID="ImgBtnAdd" runat="server" AlternateText="完成" />
<asp:ImageButton ID="ibtnSave" runat="server" AlternateText="保存" />
<asp:TextBox ID="txtSaleAreaType" runat="server" />
<asp:ImageButton ID="ibtPrint" runat="server" AlternateText="打印" />
</form>
</body>
</html>
