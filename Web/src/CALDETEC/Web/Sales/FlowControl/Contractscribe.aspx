<%@ Page Language="C#" AutoEventWireup="false" ClassName="Contractscribe_aspx" Inherits="CALDETEC.Web.Contractscribe" %>
<%@ Register Src="~/CALDETEC/Web/PublicPage/County.ascx" TagName="County" TagPrefix="uc1" %>
<%@ Register Src="~/CALDETEC/Web/Sales/FlowControl/UCProcessDetail.ascx" TagName="UCProcessDetail" TagPrefix="uc2" %>
<html>
<head><title></title><script src="../../Include/Common.js"></script></head>
<body>
<form runat="server">
<asp:Label ID="txtTotalPrices" runat="server" />
<asp:Label ID="lblHouse" runat="server" />
<asp:CheckBox ID="chkPre" style="display:none" runat="server" />
居住地址 <asp:TextBox ID="txtResidence" runat="server" />
户口地址 <asp:TextBox ID="txtRegisterAddress" runat="server" />
<asp:TextBox ID="txtIDName" style="display:none" runat="server" />
<asp:Label ID="Label7" runat="server" />
<asp:Image ID="Image2" runat="server" />
<asp:Label ID="Label3" runat="server" />
<asp:ImageButton ID="ibtCustomerOpen" runat="server" AlternateText="客户信息" />
<asp:DataGrid ID="dgdH2C" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nCustomerID" /><asp:BoundColumn DataField="sName" /><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="sFirstTelephone" /><asp:BoundColumn DataField="sRegisteredAddress" /><asp:BoundColumn DataField="nOperatorID" /></Columns></asp:DataGrid>
<asp:ImageButton ID="ibtSelectCustomer" runat="server" AlternateText="查找客户" />
<asp:ImageButton ID="ibtNewCustomer" runat="server" AlternateText="新增客户" />
<asp:ImageButton ID="ibtRemoveCustomer" runat="server" AlternateText="移除客户" />
<asp:ImageButton ID="ibtSaveCustomerData" runat="server" AlternateText="保存客户" />
客户名称 <asp:TextBox ID="txtCustomerName" runat="server" />
<asp:Label ID="lblSex" runat="server" />
<asp:DropDownList ID="ddlCustomerSex" runat="server"><asp:ListItem Value="男">男</asp:ListItem><asp:ListItem Value="女">女</asp:ListItem></asp:DropDownList>
客户业务员 <asp:DropDownList ID="ddlOperator" DataTextField="sUserName" DataValueField="nUserID" runat="server" />
联系电话 <asp:TextBox ID="txtFirstPhone" runat="server" />
客户类型 <asp:DropDownList ID="ddlCustomerType" runat="server"><asp:ListItem Value="1">个人</asp:ListItem><asp:ListItem Value="2">公司</asp:ListItem></asp:DropDownList>
注册日期 <asp:Label ID="lblRegisterTime_com" runat="server" />
注册地 <asp:DropDownList ID="ddlRegisteredAddress_Com" runat="server" />
名称拼音 <asp:TextBox ID="txtNameSpell_com" runat="server" />
法人代表 <asp:TextBox ID="txtIncorporator_com" runat="server" />
单位邮编 <asp:TextBox ID="txtEPostNo" runat="server" />
法人国籍 <asp:DropDownList ID="ddlIncorporatorNational" runat="server" />
营业执照号 <asp:TextBox ID="txtBusinessLicenseNo_com" runat="server" />
单位地址 <asp:TextBox ID="txtAddress" runat="server" />
单位手机 <asp:TextBox ID="txtMobile_com" runat="server" />
<asp:Panel ID="pnlCompany" runat="server" />
登记日期 <asp:Label ID="lblRegisterTime" runat="server" />
户口所在地 <asp:DropDownList ID="ddlRegisteredAddress" runat="server" />
姓名拼音 <asp:TextBox ID="txtNameSpell" runat="server" />
国籍 <asp:DropDownList ID="ddlNational" runat="server" />
<asp:Label ID="Label6" runat="server" />
邮编 <asp:TextBox ID="txtPPostNo" runat="server" />
证件名称 <asp:DropDownList ID="ddlCertificationName" runat="server" />
手机 <asp:TextBox ID="txtMobile" runat="server" />
证件号码 <asp:TextBox ID="txtIDCode" runat="server" />
工作单位 <asp:TextBox ID="txtCompanyName" runat="server" />
通信地址 <asp:TextBox ID="txtPAddress" runat="server" />
<asp:Panel ID="pnlPersonal" runat="server" />
<asp:ImageButton ID="ibtCustomerNext" runat="server" AlternateText="下一步" />
<asp:Panel ID="pnlCustomerData" runat="server" />
查询方式 <asp:RadioButtonList ID="rblCustomerName" runat="server"><asp:ListItem Value="0" Selected="True">拼音</asp:ListItem><asp:ListItem Value="1">姓名</asp:ListItem></asp:RadioButtonList>
查找客户 <asp:TextBox ID="txtName" runat="server" />
<asp:ImageButton ID="ibtSearch" runat="server" AlternateText="查询" />
<asp:DataGrid ID="dgdCustomer" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nCustomerID" /><asp:BoundColumn DataField="sName" /><asp:BoundColumn DataField="sFirstTelephone" /><asp:BoundColumn DataField="sCertificateNo" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
<asp:ImageButton ID="ibtCustomerSelectConfirm" runat="server" AlternateText="确定选择" />
<asp:ImageButton ID="ibtCancelSearch" runat="server" AlternateText="取消选择" />
<asp:Panel ID="pnlCustomer" runat="server" />
<asp:TextBox ID="txtScript" style="display:none" runat="server" />
<div id="Div1" runat="server"></div>
<asp:LinkButton ID="lbtSelectCustomer" runat="server" Text="选择客户" />
<asp:LinkButton ID="lbtStart" runat="server" Text="开始" />
<asp:LinkButton ID="lbtAdjuestProcess" runat="server" Text="调整进程" />
<asp:RangeValidator ID="RangeValidator1" runat="server" Visible="false" />
<asp:RangeValidator ID="rvSaleTime" runat="server" ControlToValidate="txtSalesTime" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="销售日期不是有效的日期！" />
<asp:TextBox ID="txtPrecedencyID" style="display:none" runat="server" Text="0" />
诚意金 <asp:TextBox ID="txtPrecedencyMoney" runat="server" />
<asp:TextBox ID="txtSaleTotalPriceCopy" style="display:none" runat="server" />
<asp:TextBox ID="txtTemplateTypeID" style="display:none" runat="server" Text="0" />
<asp:Image ID="Image6" runat="server" />
<asp:Label ID="txtHouseName" runat="server" />
<asp:Label ID="txtUnitPrice" runat="server" />
<asp:Label ID="txtHouseType" runat="server" />
<asp:Label ID="txtBuildArea" runat="server" />
<asp:Label ID="txtUseArea" runat="server" />
<asp:Label ID="txtFBuildArea" runat="server" />
<asp:Label ID="txtPublicArea" runat="server" />
<asp:Label ID="txtFPublicArea" runat="server" />
<asp:Label ID="txtClosed" runat="server" />
<asp:Label ID="txtFUseArea" runat="server" />
<asp:Label ID="txtGardenArea" runat="server" />
<asp:Panel ID="pnlHouseData" runat="server" />
<asp:Image ID="Image1" runat="server" />
<asp:Label ID="Label2" runat="server" />
<asp:ImageButton ID="ibtContractOpen" runat="server" AlternateText="合同信息" />
付款方式 <asp:DropDownList ID="ddlPaymentMethod" runat="server" />
币种 <asp:DropDownList ID="ddlCurrencySystem" runat="server" />
<asp:Label ID="lblMortgagePercent" runat="server" />
按揭成数 <asp:TextBox ID="txtMortgagePercent" runat="server" Text="0" />
折扣 <asp:TextBox ID="txtDiscount" runat="server" />
优惠金额 <asp:TextBox ID="txtPreferentialPrice" runat="server" Text="0" />
<asp:Label ID="lblSaleArea" runat="server" />
<asp:TextBox ID="txtSaleArea" runat="server" />
<asp:Label ID="Label8" runat="server" />
计价面积 <asp:DropDownList ID="ddlSaleAreaType" runat="server"><asp:ListItem Value="1">销售面积</asp:ListItem><asp:ListItem Value="2">套内面积</asp:ListItem><asp:ListItem Value="3">协议面积</asp:ListItem></asp:DropDownList>
单价 <asp:TextBox ID="txtSaleUnitPrice" runat="server" />
总价 <asp:TextBox ID="txtSaleTotalPrices" runat="server" />
业务员 <asp:DropDownList ID="ddlUsers" runat="server" />
销售日期 <asp:TextBox ID="txtSalesTime" runat="server" />
<asp:Label ID="txtFirstPay" runat="server" />
<asp:Label ID="lblMortgage" runat="server" />
<asp:TextBox ID="txtMortgage" runat="server" />
备注 <asp:TextBox ID="txtRemark" runat="server" />
<asp:TextBox ID="txtContractID" style="display:none" runat="server" />
<asp:TextBox ID="txtHouseID" style="display:none" runat="server" />
<asp:TextBox ID="txtEditType" style="display:none" runat="server" Text="0" />
自动计算 <asp:CheckBox ID="ckbCacl" runat="server" />
<asp:ImageButton ID="ibtCreateProcessAgain" runat="server" AlternateText="生成进程" />
<asp:ImageButton ID="ibtContractPrior" runat="server" AlternateText="上一步（客户信息）" />
<asp:ImageButton ID="ibtOK" runat="server" AlternateText="确定" />
<asp:Panel ID="pnlContractData" runat="server" />
<asp:Image ID="Image3" runat="server" />
<asp:Label ID="Label4" runat="server" />
<asp:ImageButton ID="Imagebutton9" runat="server" AlternateText="进程" />
<asp:DataGrid ID="dgdSaleTempProcess" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="ProcessID" /><asp:BoundColumn DataField="ItemName" /><asp:BoundColumn DataField="MoneyToPay" /><asp:BoundColumn DataField="CurrencySystemCode" /><asp:BoundColumn DataField="FinishTimeLimit" /><asp:BoundColumn DataField="FinishTime" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
<asp:Label ID="txtDistruMoney" runat="server" />
<asp:Label ID="txtUnDistruMoney" runat="server" />
<asp:ImageButton ID="ibtAddProcess" runat="server" AlternateText="新增进程" />
<asp:ImageButton ID="ibtEditProcess" runat="server" AlternateText="修改进程" />
<asp:ImageButton ID="ibtDeleteProcess" runat="server" AlternateText="删除进程" />
<asp:ImageButton ID="ibtPrior" runat="server" AlternateText="上一步（合同信息）" />
<asp:TextBox ID="txtProcessID" style="display:none" runat="server" />
<asp:Panel ID="pnlProcessData" runat="server" />
<asp:Image ID="Image4" runat="server" />
<asp:Label ID="Label5" runat="server" />
<asp:ImageButton ID="ibtParking" runat="server" AlternateText="车位信息" />
<asp:Label ID="lblParkingFrame" runat="server" />
<asp:Panel ID="pnlParking" runat="server" />
<asp:Image ID="Image5" runat="server" />
<asp:Label ID="Label9" runat="server" />
<asp:ImageButton ID="ibtFitment" runat="server" AlternateText="装修" />
装修标准 <asp:DropDownList ID="dgdFitment" runat="server" />
装修总价 <asp:TextBox ID="txtFitmentTotalPrice" runat="server" />
装修单价 <asp:TextBox ID="txtFitmentSalePrice" runat="server" />
装修合并 <asp:CheckBox ID="cboFitmentJoin" runat="server" />
<asp:Panel ID="pnlFitment" runat="server" />
<asp:ImageButton ID="ibtHouseOpen" runat="server" AlternateText="房屋信息" />
<uc1:County ID="UCCounty" runat="server" />
<asp:Panel ID="pnlUCSaleTempProcessDetail" runat="server"><uc2:UCProcessDetail ID="UCProcessDetail1" runat="server" /></asp:Panel>
<asp:LinkButton ID="lbtHouse" runat="server" Text="房屋信息" />
<asp:LinkButton ID="lbtFitment" runat="server" Text="装修" />
<asp:LinkButton ID="lbtParking" runat="server" Text="车位信息" />
<asp:ImageButton ID="ibtSaveContract" runat="server" AlternateText="保存合同" />
<asp:ImageButton ID="imgBtnComplete" runat="server" AlternateText="完成" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="取消" />
<asp:ImageButton ID="ibtPrint" runat="server" AlternateText="打印" />
<asp:TextBox ID="txtXMLPath" style="display:none" runat="server" />
地址 <asp:TextBox ID="txtLocation" runat="server" />
<asp:ImageButton ID="ibtMortagageDetail" runat="server" AlternateText="按揭明细" />
<asp:Label ID="lblshow" runat="server" />
</form>
</body>
</html>
