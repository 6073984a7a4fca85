<%@ Page Language="C#" AutoEventWireup="false" ClassName="RentBackHouse_aspx" Inherits="CALDETEC.Web.RentBackHouse" %>
<%@ Register Src="~/CALDETEC/Web/TempProcessDetail.ascx" TagName="UCTempProcessDetail" TagPrefix="uc1" %>
<html>
<head><title></title><script src="../Include/Common.js"></script></head>
<body>
<form runat="server">
<asp:Label ID="lblHouseName" runat="server" />
<asp:DataGrid ID="dgdHouseMes" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nHouseID" /><asp:BoundColumn DataField="sBuildingName" /><asp:BoundColumn DataField="sHouseNo" /><asp:BoundColumn DataField="dlBuildArea" /><asp:BoundColumn DataField="dlHouseRentPrice" /></Columns></asp:DataGrid>
<asp:Label ID="Label9" runat="server" />
<asp:Label ID="lblTotalArea" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:Label ID="lblHouseRentPrice" runat="server" />
<asp:Label ID="Label10" runat="server" />
<asp:Image ID="Image2" runat="server" />
<asp:Label ID="Label3" runat="server" />
<asp:ImageButton ID="ibtCustomerOpen" runat="server" AlternateText="客户信息" />
<div id="Div1" runat="server"></div>
<asp:DataGrid ID="dgdH2C" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nCustomerID" /><asp:BoundColumn DataField="sName" /><asp:ButtonColumn CommandName="Select" Text="Select" /><asp:BoundColumn DataField="sFirstTelephone" /><asp:BoundColumn DataField="sRegisteredAddress" /><asp:BoundColumn DataField="nOperatorID" /></Columns></asp:DataGrid>
客户名称 <asp:TextBox ID="txtCustomerName" runat="server" />
<asp:Label ID="lblSex" runat="server" />
性别 <asp:DropDownList ID="ddlCustomerSex" runat="server"><asp:ListItem Value="男">男</asp:ListItem><asp:ListItem Value="女">女</asp:ListItem></asp:DropDownList>
经办人 <asp:DropDownList ID="ddlOperator" DataTextField="sUserName" DataValueField="nUserID" runat="server" />
联系电话 <asp:TextBox ID="txtFirstPhone" runat="server" />
客户类型 <asp:DropDownList ID="ddlCustomerType" runat="server" AutoPostBack="true"><asp:ListItem Value="1">个人</asp:ListItem><asp:ListItem Value="2">公司</asp:ListItem></asp:DropDownList>
注册日期 <asp:Label ID="lblRegisterTime_com" runat="server" />
注册地 <asp:DropDownList ID="ddlRegisteredAddress_Com" runat="server" />
名称拼音 <asp:TextBox ID="txtNameSpell_com" runat="server" />
法人代表 <asp:TextBox ID="txtIncorporator_com" runat="server" />
单位邮编 <asp:TextBox ID="txtEPostNo" runat="server" />
法人代表国籍 <asp:DropDownList ID="ddlIncorporatorNational" runat="server" />
营业执照号 <asp:TextBox ID="txtBusinessLicenseNo_com" runat="server" />
通讯地址 <asp:TextBox ID="txtAddress" runat="server" />
单位手机 <asp:TextBox ID="txtMobile_com" runat="server" />
<asp:Panel ID="pnlCompany" runat="server" />
户口所在地 <asp:DropDownList ID="ddlRegisteredAddress" runat="server" />
姓名拼音 <asp:TextBox ID="txtNameSpell" runat="server" />
国籍 <asp:DropDownList ID="ddlNational" runat="server" />
<asp:Label ID="Label6" runat="server" />
个人邮编 <asp:TextBox ID="txtPPostNo" runat="server" />
证件类型 <asp:DropDownList ID="ddlCertificationName" runat="server" />
手机 <asp:TextBox ID="txtMobile" runat="server" />
证件号码 <asp:TextBox ID="txtIDCode" runat="server" />
工作单位 <asp:TextBox ID="txtCompanyName" runat="server" />
个人地址 <asp:TextBox ID="txtPAddress" runat="server" />
<asp:Panel ID="pnlPersonal" runat="server" />
<asp:ImageButton ID="ibtCustomerNext" runat="server" AlternateText="下一步" />
<asp:Panel ID="pnlCustomerData" runat="server" />
<asp:Image ID="Image3" runat="server" />
<asp:Label ID="Label4" runat="server" />
<asp:ImageButton ID="ibtContractOpen" runat="server" AlternateText="合同信息" />
临时协议编号 <asp:TextBox ID="txtTempContractNo" runat="server" />
汇率 <asp:TextBox ID="txtInExchangeRate" runat="server" />
租期 <asp:TextBox ID="txtRentCourse" runat="server" />
免租期 <asp:TextBox ID="txtNoRentCourse" runat="server" />
车位说明 <asp:TextBox ID="txtMobilePlace" runat="server" />
电话说明 <asp:TextBox ID="txtTelephoneDec" runat="server" />
广告位说明 <asp:TextBox ID="txtAdvertisementplaceDec" runat="server" />
其他说明 <asp:TextBox ID="txtOtherDec" runat="server" />
违约说明 <asp:TextBox ID="txtBreachContractDec" runat="server" />
备注 <asp:TextBox ID="txtRemark" runat="server" />
<asp:TextBox ID="txtContractID" style="display:none" runat="server" />
<asp:TextBox ID="txtOldContractID" style="display:none" runat="server" />
<asp:TextBox ID="txtHouseID" style="display:none" runat="server" />
<asp:TextBox ID="txtEditType" style="display:none" runat="server" />
<asp:Image ID="Image1" runat="server" />
<asp:Label ID="Label2" runat="server" />
<asp:DataGrid ID="dgdExpense" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="RentExpenseID" /><asp:BoundColumn DataField="ExpenseProjectName" /><asp:BoundColumn DataField="PaymentCycle" /><asp:BoundColumn DataField="PaymentDate" /><asp:BoundColumn DataField="PaymentModeName" /><asp:BoundColumn DataField="PaymentValue" /><asp:ButtonColumn CommandName="Select" Text="Select" /></Columns></asp:DataGrid>
<asp:ImageButton ID="ibtModifyExpense" runat="server" AlternateText="修改费用" />
<asp:Panel ID="pnlContractData" runat="server" />
<asp:ImageButton ID="ibtContractPrior" runat="server" AlternateText="上一步（客户信息）" />
<asp:ImageButton ID="ibtOK" runat="server" AlternateText="确定" />
<asp:Label ID="txtDistruMoney" runat="server" />
<asp:Label ID="txtUnDistruMoney" runat="server" />
协议签订日期 <asp:TextBox ID="txtSignProtocolDate" runat="server" />
租赁开始日期 <asp:TextBox ID="txtRentStartDate" runat="server" />
租赁结束日期 <asp:TextBox ID="txtRentEndDate" runat="server" />
装修开始日期 <asp:TextBox ID="txtFitmentStartDate" runat="server" />
装修结束日期 <asp:TextBox ID="txtFitmentEndDate" runat="server" />
登记日期 <asp:Label ID="lblRegisterTime" runat="server" />
<asp:TextBox ID="txtScript" style="display:none" runat="server" />
费用项目 <asp:DropDownList ID="ddlExpenseProjectName" runat="server" />
付款周期 <asp:DropDownList ID="ddlPaymentCycle" runat="server" />
费用金额 <asp:TextBox ID="txtPaymentValue" runat="server" />
上级项目 <asp:DropDownList ID="ddlParentProjectID" runat="server" />
费用备注 <asp:TextBox ID="txtExpenseRemark" runat="server" />
<asp:ImageButton ID="ibtExpenseCancle" runat="server" AlternateText="取消编辑" />
<asp:RangeValidator ID="rvMomey" runat="server" ControlToValidate="txtPaymentValue" Type="Double" MinimumValue="0" MaximumValue="999999999999" ErrorMessage="费用金额必须是金额！" />
汇率类型 <asp:DropDownList ID="ddlExchangeRateType" runat="server" />
<div id="DIV_Expense" runat="server"></div>
付款日期 <asp:TextBox ID="txtPaymentDate" runat="server" />
付款方式 <asp:DropDownList ID="ddlPaymentMode" runat="server" />
款项类型 <asp:DropDownList ID="ddlPaymentType" runat="server" AutoPostBack="true" />
款项子类型 <asp:DropDownList ID="ddlPaymentTypeItem" runat="server" />
<asp:TextBox ID="txtExpenseOperate" style="display:none" runat="server" />
位置 <asp:TextBox ID="txtLocation" runat="server" />
币种 <asp:DropDownList ID="ddlCurrencyType" runat="server" />
<asp:TextBox ID="txtRentExpenseID" style="display:none" runat="server" />
<asp:TextBox ID="txtXMLPath" style="display:none" runat="server" />
<asp:TextBox ID="txtCreateProcessFlag" style="display:none" runat="server" />
<asp:Label ID="lblHouseRentTotalPrice" runat="server" />
合同编号 <asp:TextBox ID="txtContractCode" runat="server" />
签约人 <asp:DropDownList ID="ddlSignContractOperator" runat="server" />
签约日期 <asp:TextBox ID="txtSignContractDate" runat="server" />
<asp:TextBox ID="txtReadOnly" style="display:none" runat="server" />
<asp:ImageButton ID="imgBtnComplete" runat="server" AlternateText="完成" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="取消" />
<asp:TextBox ID="txtHouseRentEventID" style="display:none" runat="server" />
<asp:Image ID="Image4" runat="server" />
<asp:Label ID="Label5" runat="server" />
<asp:ImageButton ID="Imagebutton9" runat="server" AlternateText="进程" />
<asp:ImageButton ID="ibtPrior" runat="server" AlternateText="上一步（合同信息）" />
<asp:Panel ID="pnlProcessData" runat="server"><uc1:UCTempProcessDetail ID="UCTempProcessDetail1" runat="server" /></asp:Panel>
进程状态 <asp:RadioButtonList ID="rblProcess" runat="server" AutoPostBack="true"><asp:ListItem Value="0" Selected="True">未完成</asp:ListItem><asp:ListItem Value="1">已完成</asp:ListItem><asp:ListItem Value="2">全部</asp:ListItem></asp:RadioButtonList>
<asp:DataGrid ID="dgdList" runat="server" />
<asp:ImageButton ID="imgBtnFinanceProcess" runat="server" AlternateText="财务操作" />
</form>
</body>
</html>
