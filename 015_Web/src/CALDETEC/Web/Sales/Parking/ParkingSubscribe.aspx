<%@ Page Language="C#" AutoEventWireup="false" ClassName="ParkingSubscribe_aspx" Inherits="CALDETEC.Web.Sales.Parking.ParkingSubscribe" %>
<%@ Register Src="~/CALDETEC/Web/UCSaleTempProcessDetail.ascx" TagName="UCSaleTempProcessDetail" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form id="HouseChange" runat="server">
<asp:Label ID="lblHouseName" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:Image ID="imgProcess" runat="server" />
<asp:LinkButton ID="lbtProcess" runat="server" Text="进程" />
<asp:Image ID="imgParkingInfo" runat="server" />
<asp:LinkButton ID="lbtParkingInfo" runat="server" Text="车位信息" />
<asp:LinkButton ID="lbtParking2House" runat="server" Text="所属房屋" />
<asp:Image ID="imgParking2House" runat="server" />
<asp:Image ID="imgCustomer" runat="server" />
<asp:LinkButton ID="ibtCustomer" runat="server" Text="客户信息" />
<asp:Image ID="imgSubscribe" runat="server" />
<div id="Div2" runat="server"></div>
<asp:Image ID="Image1" runat="server" />
<asp:Label ID="Label6" runat="server" />
<asp:ImageButton ID="ibtParkingOpen" runat="server" AlternateText="车位信息" />
<asp:ImageButton ID="ibtNextParking" runat="server" AlternateText="下一步（所属房屋）" />
<asp:Label ID="lblParkingType" runat="server" />
<asp:Label ID="lblPackingTotalPrice" runat="server" />
<asp:Label ID="lblParkingUnitPrice" runat="server" />
<asp:Label ID="lblParkingArea" runat="server" />
<asp:Panel ID="pnlParkingInfo" runat="server" />
<asp:Image ID="Image2" runat="server" />
<asp:Label ID="Label7" runat="server" />
<asp:ImageButton ID="ibtParking2HouseOpen" runat="server" AlternateText="所属房屋" />
<asp:ImageButton ID="ibtNextParking2House" runat="server" AlternateText="下一步（客户信息）" />
<asp:ImageButton ID="ibtPreParking2House" runat="server" AlternateText="上一步（车位信息）" />
<asp:Label ID="txtTotalPrices" runat="server" />
<asp:Label ID="txtUnitPrice" runat="server" />
<asp:Label ID="txtGardenArea" runat="server" />
<asp:Label ID="txtBuildArea" runat="server" />
<asp:Label ID="txtUseArea" runat="server" />
<asp:Label ID="txtHouseType" runat="server" />
<asp:Label ID="txtPublicArea" runat="server" />
<asp:Label ID="txtHouseCode" runat="server" />
<asp:Panel ID="pnlParking2House" runat="server" />
<asp:Label ID="Label2" runat="server" />
<asp:Image ID="Image3" runat="server" />
<asp:ImageButton ID="ibtCustomerOpen" runat="server" AlternateText="客户信息" />
<asp:DataGrid ID="dgdH2C" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nCustomerID" /><asp:BoundColumn DataField="sName" /><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="sFirstTelephone" /><asp:BoundColumn DataField="sRegisteredAddress" /></Columns></asp:DataGrid>
<asp:ImageButton ID="ibtSaveCustomerData" runat="server" AlternateText="保存客户" />
<asp:ImageButton ID="ibtRemoveCustomer" runat="server" AlternateText="移除客户" />
<asp:ImageButton ID="ibtNewCustomer" runat="server" AlternateText="新增客户" />
<asp:ImageButton ID="ibtSelectCustomer" runat="server" AlternateText="查找客户" />
<asp:TextBox ID="txtMobile" runat="server" />
<asp:TextBox ID="txtCompanyName" runat="server" />
<asp:TextBox ID="txtIDCode" runat="server" />
<asp:TextBox ID="txtIDName" runat="server" />
<asp:TextBox ID="txtRegisterAddress" runat="server" />
<asp:TextBox ID="txtResidence" runat="server" />
<asp:TextBox ID="txtRegisterTime" runat="server" />
<asp:TextBox ID="txtCountry" runat="server" />
<asp:TextBox ID="txtNameSpell" runat="server" />
<asp:Panel ID="pnlPersonInfo" runat="server" />
<asp:TextBox ID="txtMobile_com" runat="server" />
<asp:TextBox ID="txtBusinessLicenseNo_com" runat="server" />
<asp:TextBox ID="txtRegisterAddress_com" runat="server" />
<asp:TextBox ID="txtRegisterTime_com" runat="server" />
<asp:TextBox ID="txtCountry_com" runat="server" />
<asp:TextBox ID="txtName_com" runat="server" />
<asp:TextBox ID="txtIncorporator_com" runat="server" />
<asp:TextBox ID="txtNameSpell_com" runat="server" />
<asp:Panel ID="pnlCompany" runat="server" />
<asp:ImageButton ID="ibtNextCustomer" runat="server" AlternateText="下一步（认购信息）" />
<asp:ImageButton ID="ibtPreCustomer" runat="server" AlternateText="上一步（所属房屋）" />
<asp:Image ID="Image4" runat="server" />
<asp:Label ID="Label3" runat="server" />
<asp:ImageButton ID="ibtNextSubscribe" runat="server" AlternateText="下一步（进程）" />
<asp:ImageButton ID="ibtPreSubscribe" runat="server" AlternateText="上一步（客户信息）" />
<asp:TextBox ID="txtEditType" runat="server" />
<asp:TextBox ID="Textbox1" runat="server" />
<asp:TextBox ID="Textbox2" runat="server" />
<asp:ImageButton ID="ibtCreateProcessAgain" runat="server" AlternateText="生成进程" />
<asp:CheckBox ID="chkIsContract" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="ibtSaleProcess" runat="server" AlternateText="进程生效" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="取消" />
<asp:TextBox ID="txtUserName" runat="server" />
<asp:TextBox ID="txtSaleTotalPrices" runat="server" />
<asp:TextBox ID="txtSaleArea" runat="server" />
<asp:TextBox ID="txtSaleUnitPrice" runat="server" />
<asp:TextBox ID="txtDiscount" runat="server" />
<asp:TextBox ID="txtSalesTime" runat="server" />
<asp:DropDownList ID="ddlCurrencySystem" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="ddlPaymentMethod" runat="server" AutoPostBack="true" />
<asp:Panel ID="pnlSubscribeInfo" runat="server" />
<asp:Image ID="Image5" runat="server" />
<asp:Label ID="Label4" runat="server" />
<asp:ImageButton ID="ibtDeleteProcess" runat="server" AlternateText="删除进程" />
<asp:ImageButton ID="ibtEditProcess" runat="server" AlternateText="修改进程" />
<asp:ImageButton ID="ibtAddProcess" runat="server" AlternateText="新增进程" />
<asp:DataGrid ID="dgdSaleTempProcess" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nProcessID" /><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="sItemName" /><asp:BoundColumn DataField="dlMoneyToPay" /><asp:BoundColumn DataField="sFinishTimeLimit" /><asp:BoundColumn DataField="sFinishTime" /></Columns></asp:DataGrid>
<asp:ImageButton ID="ibtProcessOpen" runat="server" AlternateText="进程" />
<asp:ImageButton ID="ibtSubscribeOpen" runat="server" AlternateText="认购信息" />
<asp:Panel ID="pnlProcessInfo" runat="server" />
<asp:Panel ID="pnlCoustomerInfo" runat="server" />
<asp:DropDownList ID="ddlCustomerType" runat="server" AutoPostBack="true"><asp:ListItem Value="1">个人</asp:ListItem><asp:ListItem Value="2">公司</asp:ListItem></asp:DropDownList>
<asp:TextBox ID="txtFirstPhone" runat="server" />
<asp:DropDownList ID="ddlCustomerSex" runat="server"><asp:ListItem Value="男">男</asp:ListItem><asp:ListItem Value="女">女</asp:ListItem></asp:DropDownList>
<asp:TextBox ID="txtCustomerName" runat="server" />
<asp:ImageButton ID="ibtPreProcess" runat="server" AlternateText="上一步（认购信息）" />
<asp:ImageButton ID="ibtCancelSearch" runat="server" AlternateText="取消选择" />
<asp:DataGrid ID="dgdCustomer" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nCustomerID" /><asp:ButtonColumn CommandName="Select" DataTextField="sName" /><asp:BoundColumn DataField="sMobile" /><asp:BoundColumn DataField="sIDCard" /></Columns></asp:DataGrid>
<asp:ImageButton ID="ibtSearch" runat="server" AlternateText="查询" />
<asp:TextBox ID="txtName" runat="server" />
<asp:RadioButtonList ID="rblCustomerName" runat="server"><asp:ListItem Value="0" Selected="True">拼音</asp:ListItem><asp:ListItem Value="1">姓名</asp:ListItem></asp:RadioButtonList>
<asp:Panel ID="pnlCustomer" runat="server" />
<asp:TextBox ID="txtParkingID" runat="server" />
<asp:TextBox ID="txtHouseID" runat="server" />
<asp:ImageButton ID="ibtOkSearch" runat="server" AlternateText="确定选择" />
<asp:Label ID="Label5" runat="server" />
<asp:TextBox ID="lblParkingCode" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:RangeValidator ID="rgvSalesTime" runat="server" ControlToValidate="txtSalesTime" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="销售日期不是有效的日期！" />
<asp:RangeValidator ID="rgvDiscount" runat="server" ControlToValidate="txtDiscount" Type="Double" MinimumValue="0" MaximumValue="100" ErrorMessage="折扣应在0到100之间！" />
<asp:RangeValidator ID="rgvSaleUnitPrice" runat="server" ControlToValidate="txtSaleUnitPrice" Type="Double" MinimumValue="0" MaximumValue="999999999999" EnableClientScript="false" ErrorMessage="单价必须是金额！" />
<asp:RangeValidator ID="rgvSaleTotalPrice" runat="server" ControlToValidate="txtSaleTotalPrices" Type="Double" MinimumValue="0" MaximumValue="999999999999" EnableClientScript="false" ErrorMessage="总价必须是金额！" />
<asp:RangeValidator ID="rgvSaleArea" runat="server" ControlToValidate="txtSaleArea" Type="Double" MinimumValue="0" MaximumValue="999999999999" EnableClientScript="false" ErrorMessage="面积必须是数字！" />
<asp:Panel ID="pnlUCSaleTempProcessDetail" runat="server" />
<asp:LinkButton ID="lbtSubscribe" runat="server" Text="认购信息" />
<asp:RangeValidator ID="rgvRegisterTime" runat="server" ControlToValidate="txtRegisterTime" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="登记日期不是有效的日期！" />
<asp:RangeValidator ID="rgvRegisterTime_Com" runat="server" ControlToValidate="txtRegisterTime_com" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="登记日期不是有效的日期！" />
<asp:TextBox ID="txtParkingContractID" runat="server" Text="0" />
<asp:TextBox ID="txtContractID" runat="server" Text="0" />
<asp:TextBox ID="txtNewContractID" runat="server" Text="0" />
<asp:TextBox ID="txtMortgagePercent" runat="server" />
<asp:Label ID="txtFirstPay" runat="server" />
<asp:Label ID="txtMortgage" runat="server" />
<asp:Label ID="txtUnDistruMoney" runat="server" />
<asp:ImageButton ID="ibtSelectHouse" runat="server" AlternateText="选择房屋" />
<asp:TextBox ID="txtProductType" runat="server" />
<asp:CheckBox ID="ckbCacl" runat="server" />
<asp:ImageButton ID="ImageButton1" runat="server" AlternateText="刷新" />
<asp:ImageButton ID="ibtSelectParking" runat="server" AlternateText="选择车位" />
<asp:Label ID="txtClosed" runat="server" />
<uc1:UCSaleTempProcessDetail ID="UCSaleTempProcessDetail1" runat="server" />
</form>
</body>
</html>
