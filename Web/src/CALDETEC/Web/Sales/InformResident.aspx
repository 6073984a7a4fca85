<%@ Page Language="C#" AutoEventWireup="false" ClassName="InformResident_aspx" Inherits="Web.Sales.InformResident" %>
<%@ Register Src="~/CALDETEC/Web/Sales/HouseResource.ascx" TagName="HouseResource" TagPrefix="uc1" %>
<%@ Register Src="~/CALDETEC/Web/Sales/CustomerListInfomation.ascx" TagName="CustomerListInfomation" TagPrefix="uc2" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="Textbox6" style="display:none" runat="server" />
房号 <asp:TextBox ID="txtHouseCode" runat="server" />
客户名称 <asp:TextBox ID="txtCustomerName" runat="server" />
说明 <asp:TextBox ID="txtDescription" runat="server" />
备注 <asp:TextBox ID="txtRemark" runat="server" />
完成期限 <asp:TextBox ID="txtFinishTimeLimit" runat="server" />
完成时间 <asp:TextBox ID="txtFinishTime" runat="server" />
<uc1:HouseResource ID="myUCHouse" runat="server" />
<uc2:CustomerListInfomation ID="myH2C" runat="server" />
<asp:ImageButton ID="ImgBtnClose" runat="server" AlternateText="关闭" />
<asp:ImageButton ID="ImgBtnAdd" runat="server" AlternateText="完成" />
<asp:Label ID="lblTitle" runat="server" />
<asp:TextBox ID="txtHouseID" style="display:none" runat="server" />
<asp:TextBox ID="txtContractID" style="display:none" runat="server" />
<asp:TextBox ID="txtProcessID" style="display:none" runat="server" />
<asp:Image ID="Image2" runat="server" />
<asp:ImageButton ID="ibtnSave" runat="server" AlternateText="保存" />
</form>
</body>
</html>
