<%@ Page Language="C#" AutoEventWireup="false" ClassName="InformResident_aspx" Inherits="Web.Sales.InformResident" %>
<%@ Register Src="~/CALDETEC/Web/Sales/HouseResource.ascx" TagName="HouseResource" TagPrefix="uc1" %>
<%@ Register Src="~/CALDETEC/Web/Sales/CustomerListInfomation.ascx" TagName="CustomerListInfomation" TagPrefix="uc2" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="Textbox6" runat="server" />
<asp:TextBox ID="txtHouseCode" runat="server" />
<asp:TextBox ID="txtCustomerName" runat="server" />
<asp:TextBox ID="txtDescription" runat="server" />
<asp:TextBox ID="txtRemark" runat="server" />
<asp:TextBox ID="txtFinishTimeLimit" runat="server" />
<asp:TextBox ID="txtFinishTime" runat="server" />
<uc1:HouseResource ID="myUCHouse" runat="server" />
<uc2:CustomerListInfomation ID="myH2C" runat="server" />
<asp:ImageButton ID="ImgBtnClose" runat="server" AlternateText="关闭" />
<asp:ImageButton ID="ImgBtnAdd" runat="server" AlternateText="完成" />
<asp:Label ID="lblTitle" runat="server" />
<asp:TextBox ID="txtHouseID" runat="server" />
<asp:TextBox ID="txtContractID" runat="server" />
<asp:TextBox ID="txtProcessID" runat="server" />
<asp:Image ID="Image2" runat="server" />
<asp:ImageButton ID="ibtnSave" runat="server" AlternateText="保存" />
</form>
</body>
</html>
