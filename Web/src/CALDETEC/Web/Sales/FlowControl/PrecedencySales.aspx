<%@ Page Language="C#" AutoEventWireup="false" ClassName="PrecedencySales_aspx" Inherits="CALDETEC.Web.Sales.FlowControl.PrecedencySales" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
客户名称 <asp:TextBox ID="txtCustomerName" runat="server" />
性别 <asp:DropDownList ID="ddlCustomerSex" runat="server"><asp:ListItem Value="男">男</asp:ListItem><asp:ListItem Value="女">女</asp:ListItem></asp:DropDownList>
联系电话 <asp:TextBox ID="txtFirstPhone" runat="server" />
客户类型 <asp:DropDownList ID="ddlCustomerType" runat="server" AutoPostBack="true"><asp:ListItem Value="1">个人</asp:ListItem><asp:ListItem Value="2">公司</asp:ListItem></asp:DropDownList>
优先号 <asp:TextBox ID="txtPriorityNo" runat="server" />
按揭成数 <asp:TextBox ID="txtMortgagePercent" runat="server" />
诚意金 <asp:TextBox ID="txtSincerity" runat="server" />
单价 <asp:TextBox ID="txtSaleUnitPrice" runat="server" />
总价 <asp:TextBox ID="txtSaleTotalPrices" runat="server" />
销售日期 <asp:TextBox ID="txtSalesTime" runat="server" />
到期日期 <asp:TextBox ID="txtExpireDate" runat="server" />
<asp:TextBox ID="txtCustomerID" style="display:none" runat="server" />
<asp:TextBox ID="txtHouseID" style="display:none" runat="server" />
<asp:TextBox ID="txtProjectID" style="display:none" runat="server" />
<asp:ImageButton ID="ibtPayment" runat="server" AlternateText="收款" />
<asp:ImageButton ID="ibtOK" runat="server" AlternateText="确定" />
<asp:Panel ID="pnlPersonal" runat="server" />
法人证件号码 <asp:TextBox ID="txtIDCode_Com" runat="server" />
法人证件名称 <asp:TextBox ID="txtIDName_Com" runat="server" />
单位手机 <asp:TextBox ID="txtMobile_com" runat="server" />
营业执照号 <asp:TextBox ID="txtBusinessLicenseNo_com" runat="server" />
注册地址 <asp:TextBox ID="txtRegisterAddress_com" runat="server" />
单位性质 <asp:TextBox ID="txtType_Com" runat="server" />
注册日期 <asp:TextBox ID="txtRegisterTime_com" runat="server" />
法人国籍 <asp:TextBox ID="txtCountry_com" runat="server" />
单位名称 <asp:TextBox ID="txtName_com" runat="server" />
法人代表 <asp:TextBox ID="txtIncorporator_com" runat="server" />
名称拼音 <asp:TextBox ID="txtNameSpell_com" runat="server" />
<asp:Panel ID="pnlCompany" runat="server" />
姓名拼音 <asp:TextBox ID="txtNameSpell" runat="server" />
国籍 <asp:TextBox ID="txtCountry" runat="server" />
居住地址 <asp:TextBox ID="txtResidence" runat="server" />
出生日期 <asp:TextBox ID="txtBirth" runat="server" />
登记日期 <asp:TextBox ID="txtRegisterTime" runat="server" />
证件名称 <asp:TextBox ID="txtIDName" runat="server" />
证件号码 <asp:TextBox ID="txtIDCode" runat="server" />
第二证件名称 <asp:TextBox ID="txtIDName2" runat="server" />
第二证件号码 <asp:TextBox ID="txtIDCode2" runat="server" />
家庭电话 <asp:TextBox ID="txtTel" runat="server" />
工作单位 <asp:TextBox ID="txtCompanyName" runat="server" />
手机 <asp:TextBox ID="txtMobile" runat="server" />
币种 <asp:DropDownList ID="ddlCurrencySystem" runat="server" />
<asp:Image ID="Image1" runat="server" />
<asp:Label ID="lblHouse" runat="server" />
<asp:ImageButton ID="ibtHouseOpen" runat="server" AlternateText="房屋信息" />
<asp:Panel ID="pnlHouseInfo" runat="server" />
<asp:Image ID="Image4" runat="server" />
<asp:Label ID="lblCustomer" runat="server" />
<asp:Image ID="Image2" runat="server" />
<asp:Label ID="lblPrecedencyContract" runat="server" />
<asp:ImageButton ID="ibtPrecedencyContractOpen" runat="server" AlternateText="优先权合同" />
<asp:Panel ID="pnlPrecedencyContract" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:RangeValidator ID="rgvDiscount" runat="server" ControlToValidate="txtDiscount" Type="Double" MinimumValue="0" MaximumValue="100" ErrorMessage="折扣应在0到100之间！" />
<asp:RequiredFieldValidator ID="rfvCustomerName" runat="server" ControlToValidate="txtCustomerName" ErrorMessage="客户名称不能为空！" />
<asp:RangeValidator ID="rgvExpireDate" runat="server" ControlToValidate="txtExpireDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="到期日期不是有效的日期！" />
<asp:RangeValidator ID="rgvTime" runat="server" ControlToValidate="txtSalesTime" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="销售日期不是有效的日期！" />
<asp:RangeValidator ID="rgvTotal" runat="server" ControlToValidate="txtSaleTotalPrices" Type="Double" MinimumValue="0" MaximumValue="999999999999" EnableClientScript="false" ErrorMessage="总价必须是金额！" />
<asp:RangeValidator ID="rgvPrice" runat="server" ControlToValidate="txtSaleUnitPrice" Type="Double" MinimumValue="0" MaximumValue="999999999999" EnableClientScript="false" ErrorMessage="单价必须是金额！" />
<asp:RangeValidator ID="rgvSincerity" runat="server" ControlToValidate="txtSincerity" Type="Double" MinimumValue="0" MaximumValue="999999999999" EnableClientScript="false" ErrorMessage="诚意金必须是金额！" />
<asp:RangeValidator ID="rgvMortgagePercent" runat="server" ControlToValidate="txtMortgagePercent" Type="Double" MinimumValue="0" MaximumValue="100" ErrorMessage="按揭成数应在0到100之间！" />
<div id="Div2" runat="server"></div>
<asp:Label ID="lblHouseName" runat="server" />
<asp:ImageButton ID="Imagebutton2" runat="server" AlternateText="优先权查询" />
<asp:Label ID="lblPrecedency" runat="server" />
<asp:Image ID="imgHouse" runat="server" />
<asp:LinkButton ID="lbtHouse" runat="server" Text="房屋信息" />
<asp:LinkButton ID="lbtCustomer" runat="server" Text="客户信息" />
<asp:LinkButton ID="lbtPrecedencyContract" runat="server" Text="优先权合同" />
<asp:Panel ID="pnlCustomerInfo" runat="server" />
查询方式 <asp:RadioButtonList ID="rblCustomerName" runat="server"><asp:ListItem Value="0" Selected="True">拼音</asp:ListItem><asp:ListItem Value="1">姓名</asp:ListItem></asp:RadioButtonList>
查找客户 <asp:TextBox ID="txtName" runat="server" />
<asp:ImageButton ID="ibtSearch" runat="server" AlternateText="查询" />
<asp:DataGrid ID="dgdCustomer" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nCustomerID" /><asp:BoundColumn DataField="sName" /><asp:BoundColumn DataField="sFirstTelephone" /><asp:BoundColumn DataField="sIDCard" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
<asp:Panel ID="pnlCustomer" runat="server" />
<asp:Image ID="imgCustomer" runat="server" />
<asp:Image ID="imgPrecedency" runat="server" />
<asp:ImageButton ID="ibtCustomerOpen" runat="server" AlternateText="客户信息" />
<asp:ImageButton ID="ibtCancelSearch" runat="server" AlternateText="取消选择" />
<asp:ImageButton ID="ibtQuerySubmit" runat="server" AlternateText="确定选择" />
<asp:ImageButton ID="ibtNext" runat="server" AlternateText="下一步" />
<asp:TextBox ID="txtIsNew" style="display:none" runat="server" />
<asp:DataGrid ID="dgdH2C" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nCustomerID" /><asp:BoundColumn DataField="sName" /><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="sFirstTelephone" /><asp:BoundColumn DataField="sRegisteredAddress" /><asp:BoundColumn DataField="nOperatorID" /></Columns></asp:DataGrid>
<asp:ImageButton ID="igbQuery" runat="server" AlternateText="查找客户" />
<asp:ImageButton ID="ibtRemoveCustomer" runat="server" AlternateText="移除客户" />
<asp:ImageButton ID="ibtNewCustomer" runat="server" AlternateText="新增客户" />
<asp:ImageButton ID="ibtSaveCustomerData" runat="server" AlternateText="保存客户" />
<asp:TextBox ID="txtEditType" style="display:none" runat="server" />
<asp:Panel ID="pnlPublic" runat="server" />
业务员 <asp:TextBox ID="txtUserName" runat="server" />
<asp:Label ID="lblHouseType" runat="server" />
意向户型 <asp:CheckBoxList ID="chlHouseType" runat="server" />
<asp:Label ID="lblBuildArea" runat="server" />
意向面积 <asp:CheckBoxList ID="chlBuildArea" runat="server" />
<asp:Label ID="lblTotalPrice" runat="server" />
意向总价 <asp:CheckBoxList ID="chlTotalPrice" runat="server" />
<asp:Label ID="lblFirstPeriodID" runat="server" />
<asp:Label ID="lblMonthPayID" runat="server" />
意向月供 <asp:CheckBoxList ID="chlMonthPayID" runat="server" />
意向首期 <asp:CheckBoxList ID="chlFirstPeriodID" runat="server" />
备注 <asp:TextBox ID="txtRemark" runat="server" />
<asp:Label ID="txtUseArea" runat="server" />
<asp:Label ID="txtFUseArea" runat="server" />
<asp:Label ID="txtPublicArea" runat="server" />
<asp:Label ID="txtFPublicArea" runat="server" />
<asp:Label ID="txtBuildArea" runat="server" />
<asp:Label ID="txtFBuildArea" runat="server" />
<asp:Label ID="txtGardenArea" runat="server" />
<asp:Label ID="txtTotalPrices" runat="server" />
<asp:Label ID="txtHouseType" runat="server" />
<asp:Label ID="txtUnitPrice" runat="server" />
<asp:Label ID="txtHouseCode" runat="server" />
付款方式 <asp:DropDownList ID="ddlPaymentMethod" runat="server" AutoPostBack="true" />
折扣 <asp:TextBox ID="txtDiscount" runat="server" />
<asp:Label ID="Label1" runat="server" />
单位地址 <asp:TextBox ID="txtEAddress" runat="server" />
单位邮编 <asp:TextBox ID="txtPostNo" runat="server" />
通信地址 <asp:TextBox ID="txtPAddress" runat="server" />
邮编 <asp:TextBox ID="txtPPostNo" runat="server" />
<asp:RequiredFieldValidator ID="rfvPrityNo" runat="server" ControlToValidate="txtPriorityNo" ErrorMessage="优先号不能为空！" />
<asp:ValidationSummary ID="ValidationSummary2" runat="server" />
归属业务员 <asp:DropDownList ID="ddlUsers" runat="server" />
客户业务员 <asp:DropDownList ID="ddlOperator" DataTextField="sUserName" DataValueField="nUserID" runat="server" />
学历 <asp:DropDownList ID="ddlGraduate" runat="server" />
户口地址 <asp:TextBox ID="txtRegisterAddress" runat="server" />
<asp:RequiredFieldValidator ID="rfvFirstTelephone" runat="server" ControlToValidate="txtFirstPhone" ErrorMessage="联系电话不能为空！" />
<asp:ImageButton ID="ibtExpire" runat="server" AlternateText="过期" />
</form>
</body>
</html>
