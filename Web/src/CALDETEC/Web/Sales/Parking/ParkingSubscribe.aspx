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
手机 <asp:TextBox ID="txtMobile" runat="server" />
工作单位 <asp:TextBox ID="txtCompanyName" runat="server" />
证件号码 <asp:TextBox ID="txtIDCode" runat="server" />
证件名称 <asp:TextBox ID="txtIDName" runat="server" />
户口地址 <asp:TextBox ID="txtRegisterAddress" runat="server" />
居住地址 <asp:TextBox ID="txtResidence" runat="server" />
登记日期 <asp:TextBox ID="txtRegisterTime" runat="server" />
国籍 <asp:TextBox ID="txtCountry" runat="server" />
姓名拼音 <asp:TextBox ID="txtNameSpell" runat="server" />
<asp:Panel ID="pnlPersonInfo" runat="server" />
单位手机 <asp:TextBox ID="txtMobile_com" runat="server" />
营业执照号 <asp:TextBox ID="txtBusinessLicenseNo_com" runat="server" />
注册地址 <asp:TextBox ID="txtRegisterAddress_com" runat="server" />
注册日期 <asp:TextBox ID="txtRegisterTime_com" runat="server" />
法人国籍 <asp:TextBox ID="txtCountry_com" runat="server" />
单位名称 <asp:TextBox ID="txtName_com" runat="server" />
法人代表 <asp:TextBox ID="txtIncorporator_com" runat="server" />
名称拼音 <asp:TextBox ID="txtNameSpell_com" runat="server" />
<asp:Panel ID="pnlCompany" runat="server" />
<asp:ImageButton ID="ibtNextCustomer" runat="server" AlternateText="下一步（认购信息）" />
<asp:ImageButton ID="ibtPreCustomer" runat="server" AlternateText="上一步（所属房屋）" />
<asp:Image ID="Image4" runat="server" />
<asp:Label ID="Label3" runat="server" />
<asp:ImageButton ID="ibtNextSubscribe" runat="server" AlternateText="下一步（进程）" />
<asp:ImageButton ID="ibtPreSubscribe" runat="server" AlternateText="上一步（客户信息）" />
<asp:TextBox ID="txtEditType" style="display:none" runat="server" />
<asp:TextBox ID="Textbox1" style="display:none" runat="server" />
<asp:TextBox ID="Textbox2" style="display:none" runat="server" />
<asp:ImageButton ID="ibtCreateProcessAgain" runat="server" AlternateText="生成进程" />
与房屋合同 <asp:CheckBox ID="chkIsContract" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="ibtSaleProcess" runat="server" AlternateText="进程生效" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="取消" />
业务员 <asp:TextBox ID="txtUserName" runat="server" />
总价 <asp:TextBox ID="txtSaleTotalPrices" runat="server" />
面积 <asp:TextBox ID="txtSaleArea" runat="server" />
单价 <asp:TextBox ID="txtSaleUnitPrice" runat="server" />
折扣 <asp:TextBox ID="txtDiscount" runat="server" />
销售日期 <asp:TextBox ID="txtSalesTime" runat="server" />
币种 <asp:DropDownList ID="ddlCurrencySystem" runat="server" AutoPostBack="true" />
付款方式 <asp:DropDownList ID="ddlPaymentMethod" runat="server" AutoPostBack="true" />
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
客户类型 <asp:DropDownList ID="ddlCustomerType" runat="server" AutoPostBack="true"><asp:ListItem Value="1">个人</asp:ListItem><asp:ListItem Value="2">公司</asp:ListItem></asp:DropDownList>
联系电话 <asp:TextBox ID="txtFirstPhone" runat="server" />
性别 <asp:DropDownList ID="ddlCustomerSex" runat="server"><asp:ListItem Value="男">男</asp:ListItem><asp:ListItem Value="女">女</asp:ListItem></asp:DropDownList>
客户名称 <asp:TextBox ID="txtCustomerName" runat="server" />
<asp:ImageButton ID="ibtPreProcess" runat="server" AlternateText="上一步（认购信息）" />
<asp:ImageButton ID="ibtCancelSearch" runat="server" AlternateText="取消选择" />
<asp:DataGrid ID="dgdCustomer" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nCustomerID" /><asp:ButtonColumn CommandName="Select" DataTextField="sName" /><asp:BoundColumn DataField="sMobile" /><asp:BoundColumn DataField="sIDCard" /></Columns></asp:DataGrid>
<asp:ImageButton ID="ibtSearch" runat="server" AlternateText="查询" />
查找客户 <asp:TextBox ID="txtName" runat="server" />
查询方式 <asp:RadioButtonList ID="rblCustomerName" runat="server"><asp:ListItem Value="0" Selected="True">拼音</asp:ListItem><asp:ListItem Value="1">姓名</asp:ListItem></asp:RadioButtonList>
<asp:Panel ID="pnlCustomer" runat="server" />
<asp:TextBox ID="txtParkingID" style="display:none" runat="server" />
<asp:TextBox ID="txtHouseID" style="display:none" runat="server" />
<asp:ImageButton ID="ibtOkSearch" runat="server" AlternateText="确定选择" />
<asp:Label ID="Label5" runat="server" />
车位编号 <asp:TextBox ID="lblParkingCode" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:RangeValidator ID="rgvSalesTime" runat="server" ControlToValidate="txtSalesTime" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="销售日期不是有效的日期！" />
<asp:RangeValidator ID="rgvDiscount" runat="server" ControlToValidate="txtDiscount" Type="Double" MinimumValue="0" MaximumValue="100" ErrorMessage="折扣应在0到100之间！" />
<asp:RangeValidator ID="rgvSaleUnitPrice" runat="server" ControlToValidate="txtSaleUnitPrice" Type="Double" MinimumValue="0" MaximumValue="999999999999" EnableClientScript="false" ErrorMessage="单价必须是金额！" />
<asp:RangeValidator ID="rgvSaleTotalPrice" runat="server" ControlToValidate="txtSaleTotalPrices" Type="Double" MinimumValue="0" MaximumValue="999999999999" EnableClientScript="false" ErrorMessage="总价必须是金额！" />
<asp:RangeValidator ID="rgvSaleArea" runat="server" ControlToValidate="txtSaleArea" Type="Double" MinimumValue="0" MaximumValue="999999999999" EnableClientScript="false" ErrorMessage="面积必须是数字！" />
<asp:Panel ID="pnlUCSaleTempProcessDetail" runat="server"><uc1:UCSaleTempProcessDetail ID="UCSaleTempProcessDetail1" runat="server" /></asp:Panel>
<asp:LinkButton ID="lbtSubscribe" runat="server" Text="认购信息" />
<asp:RangeValidator ID="rgvRegisterTime" runat="server" ControlToValidate="txtRegisterTime" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="登记日期不是有效的日期！" />
<asp:RangeValidator ID="rgvRegisterTime_Com" runat="server" ControlToValidate="txtRegisterTime_com" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="登记日期不是有效的日期！" />
<asp:TextBox ID="txtParkingContractID" style="display:none" runat="server" Text="0" />
<asp:TextBox ID="txtContractID" style="display:none" runat="server" Text="0" />
<asp:TextBox ID="txtNewContractID" style="display:none" runat="server" Text="0" />
按揭成数 <asp:TextBox ID="txtMortgagePercent" runat="server" />
<asp:Label ID="txtFirstPay" runat="server" />
<asp:Label ID="txtMortgage" runat="server" />
<asp:Label ID="txtUnDistruMoney" runat="server" />
<asp:ImageButton ID="ibtSelectHouse" runat="server" AlternateText="选择房屋" />
<asp:TextBox ID="txtProductType" style="display:none" runat="server" />
自动计算 <asp:CheckBox ID="ckbCacl" runat="server" />
<asp:ImageButton ID="ImageButton1" runat="server" AlternateText="刷新" />
<asp:ImageButton ID="ibtSelectParking" runat="server" AlternateText="选择车位" />
<asp:Label ID="txtClosed" runat="server" />
</form>
</body>
</html>
