<%@ Page Language="C#" AutoEventWireup="false" ClassName="PreConcert_aspx" Inherits="CALDETEC.Web.PreConcert" %>
<%@ Register Src="~/CALDETEC/Web/PublicPage/County.ascx" TagName="County" TagPrefix="uc1" %>
<html>
<head><title></title><script src="../Include/Common.js"></script></head>
<body>
<form runat="server">
<asp:Label ID="lblHouse" runat="server" />
<asp:Panel ID="pnlCustomer" runat="server" />
<asp:Image ID="Image2" runat="server" />
<asp:Label ID="Label3" runat="server" />
<asp:ImageButton ID="ibtCustomerOpen" runat="server" AlternateText="客户信息" />
<asp:Label ID="lblHouseName" runat="server" />
<div id="Div2" runat="server"></div>
使用预定金 <asp:CheckBox ID="chkPre" runat="server" />
<asp:TextBox ID="txtPrecedencyID" style="display:none" runat="server" />
预定金 <asp:TextBox ID="txtPrecedencyMoney" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
查找方式 <asp:RadioButtonList ID="rblCustomerName" runat="server"><asp:ListItem Value="0" Selected="True">拼音</asp:ListItem><asp:ListItem Value="1">姓名</asp:ListItem></asp:RadioButtonList>
查找客户 <asp:TextBox ID="txtName" runat="server" />
<asp:ImageButton ID="ibtSearch" runat="server" AlternateText="查询" />
<asp:DataGrid ID="dgdCustomer" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nCustomerID" /><asp:ButtonColumn CommandName="Select" DataTextField="sName" /><asp:BoundColumn DataField="sFirstTelephone" /><asp:BoundColumn DataField="sCertificateNo" /></Columns></asp:DataGrid>
<asp:ImageButton ID="ImageButton1" runat="server" AlternateText="确定选择" />
<asp:ImageButton ID="ibtCancelSearch" runat="server" AlternateText="取消选择" />
<asp:Label ID="lblTotalArea" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:Label ID="Label9" runat="server" />
<asp:Label ID="Label10" runat="server" />
<asp:DataGrid ID="dgdHouseMes" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nHouseID" /><asp:BoundColumn DataField="sBuildingName" /><asp:BoundColumn DataField="sHouseNo" /><asp:BoundColumn DataField="dlBuildArea" /><asp:BoundColumn DataField="dlHouseRentPrice" /></Columns></asp:DataGrid>
<asp:Label ID="lblHouseRentPrice" runat="server" />
<asp:Label ID="lblHouseRentTotalPrice" runat="server" />
<asp:Panel ID="pnlCustomerData" runat="server" />
<asp:DataGrid ID="dgdH2C" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nCustomerID" /><asp:BoundColumn DataField="sName" /><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="sFirstTelephone" /><asp:BoundColumn DataField="sRegisteredAddress" /><asp:BoundColumn DataField="nOperatorID" /></Columns></asp:DataGrid>
<asp:ImageButton ID="ibtSelectCustomer" runat="server" AlternateText="查找客户" />
<asp:ImageButton ID="ibtNewCustomer" runat="server" AlternateText="新增客户" />
<asp:ImageButton ID="ibtRemoveCustomer" runat="server" AlternateText="移除客户" />
<asp:ImageButton ID="ibtSaveCustomerData" runat="server" AlternateText="保存客户" />
客户名称 <asp:TextBox ID="txtCustomerName" runat="server" />
<asp:Label ID="lblSex" runat="server" />
性别 <asp:DropDownList ID="ddlCustomerSex" runat="server"><asp:ListItem Value="男">男</asp:ListItem><asp:ListItem Value="女">女</asp:ListItem></asp:DropDownList>
经办人 <asp:DropDownList ID="ddlOperator" DataTextField="sUserName" DataValueField="nUserID" runat="server" />
联系电话 <asp:TextBox ID="txtFirstPhone" runat="server" />
客户类型 <asp:DropDownList ID="ddlCustomerType" runat="server" AutoPostBack="true"><asp:ListItem Value="1">个人</asp:ListItem><asp:ListItem Value="2">公司</asp:ListItem></asp:DropDownList>
<asp:Panel ID="pnlCompany" runat="server" />
名称拼音 <asp:TextBox ID="txtNameSpell_com" runat="server" />
法人代表 <asp:TextBox ID="txtIncorporator_com" runat="server" />
法人代表国籍 <asp:DropDownList ID="ddlIncorporatorNational" runat="server" />
<asp:Label ID="Label7" runat="server" />
单位邮编 <asp:TextBox ID="txtEPostNo" runat="server" />
通讯地址 <asp:TextBox ID="txtAddress" runat="server" />
营业执照号 <asp:TextBox ID="txtBusinessLicenseNo_com" runat="server" />
单位手机 <asp:TextBox ID="txtMobile_com" runat="server" />
<asp:TextBox ID="txtProcessIndex" style="display:none" runat="server" />
<asp:Panel ID="pnlPersonal" runat="server" />
姓名拼音 <asp:TextBox ID="txtNameSpell" runat="server" />
国籍 <asp:DropDownList ID="ddlNational" runat="server" />
<uc1:County ID="UCCounty" runat="server" />
个人地址 <asp:TextBox ID="txtPAddress" runat="server" />
证件类型 <asp:DropDownList ID="ddlCertificationName" runat="server" />
证件号码 <asp:TextBox ID="txtIDCode" runat="server" />
工作单位 <asp:TextBox ID="txtCompanyName" runat="server" />
手机 <asp:TextBox ID="txtMobile" runat="server" />
<asp:Label ID="Label6" runat="server" />
个人邮编 <asp:TextBox ID="txtPPostNo" runat="server" />
<asp:ImageButton ID="ibtCustomerNext" runat="server" AlternateText="下一步" />
<asp:Image ID="Image3" runat="server" />
<asp:Label ID="Label4" runat="server" />
<asp:ImageButton ID="ibtContractOpen" runat="server" AlternateText="合同信息" />
<asp:Panel ID="pnlContractData" runat="server" />
<div id="FONT1" runat="server"></div>
备注 <asp:TextBox ID="txtRemark" runat="server" />
<asp:TextBox ID="txtContractID" style="display:none" runat="server" Text="0" />
<asp:TextBox ID="txtHouseID" style="display:none" runat="server" Text="0" />
<asp:TextBox ID="txtEditType" style="display:none" runat="server" Text="0" />
<asp:Image ID="Image1" runat="server" />
<asp:Label ID="Label2" runat="server" />
<asp:Panel ID="pnlHouseData" runat="server" />
<asp:ImageButton ID="ibtCreateProcessAgain" runat="server" AlternateText="生成进程" />
<asp:ImageButton ID="ibtContractPrior" runat="server" AlternateText="上一步（客户信息）" />
<asp:ImageButton ID="ibtOK" runat="server" AlternateText="确定" />
<asp:Image ID="Image4" runat="server" />
<asp:Label ID="Label5" runat="server" />
<asp:ImageButton ID="Imagebutton9" runat="server" AlternateText="进程" />
<asp:Panel ID="pnlProcessData" runat="server" />
<asp:DataGrid ID="dgdSaleTempProcess" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nRentProcessID" ReadOnly="true" /><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="sItemName" ReadOnly="true" /><asp:TemplateColumn><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "dtFinishTimeLimit") %></ItemTemplate><EditItemTemplate>进程时限 <asp:TextBox ID="txtFinishTimeLimit" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "dtFinishTimeLimit") %>' /></EditItemTemplate></asp:TemplateColumn><asp:TemplateColumn><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "sDescription") %></ItemTemplate><EditItemTemplate>进程描述 <asp:TextBox ID="txtDescription" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "sDescription") %>' /></EditItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="nCompleteStatus" ReadOnly="true" /></Columns></asp:DataGrid>
<asp:ImageButton ID="ibtEditProcess" runat="server" AlternateText="修改进程" />
<asp:ImageButton ID="ibtPrior" runat="server" AlternateText="上一步（合同信息）" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="取消" />
租赁开始日期 <asp:Label ID="lblRentBeginDate" runat="server" />
临时协议日期 <asp:Label ID="lblTempContractDate" runat="server" />
正式合同日期 <asp:Label ID="lblFormalContractDate" runat="server" />
装修开始日期 <asp:Label ID="lblFitmentBeginDate" runat="server" />
租赁结束日期 <asp:Label ID="lblRentEndDate" runat="server" />
装修完成日期 <asp:Label ID="lblFitmentFinishDate" runat="server" />
<asp:DataGrid ID="dgdExpense" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nRentExpenseID" /><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="sExpenseProjectName" /><asp:BoundColumn DataField="sPaymentCycle" /><asp:BoundColumn DataField="dtPaymentDate" /><asp:BoundColumn DataField="dlPaymentValue" /><asp:BoundColumn DataField="sCurrencyType" /><asp:BoundColumn DataField="nExchangeRateType" /><asp:BoundColumn DataField="sRemark" /></Columns></asp:DataGrid>
<asp:Label ID="Label8" runat="server" />
<asp:Label ID="Label11" runat="server" />
<asp:Label ID="Label12" runat="server" />
<asp:Label ID="Label13" runat="server" />
<asp:Label ID="Label14" runat="server" />
<asp:Label ID="Label15" runat="server" />
<asp:Label ID="Label16" runat="server" />
<asp:Label ID="Label18" runat="server" />
付款日期 <asp:Label ID="lblPaymentDate" runat="server" />
<asp:ImageButton ID="ibtCreateExpense" runat="server" AlternateText="新增费用" />
<asp:ImageButton ID="ibtModifyExpense" runat="server" AlternateText="修改费用" />
<asp:ImageButton ID="ibtDelExpense" runat="server" AlternateText="删除费用" />
<asp:ImageButton ID="ibtExpenseCancle" runat="server" AlternateText="取消编辑" />
费用项目 <asp:DropDownList ID="ddlExpenseProjectName" runat="server" />
付款周期 <asp:DropDownList ID="ddlPaymentCycle" runat="server" />
币种 <asp:DropDownList ID="ddlsCurrencyType" runat="server" />
汇率类型 <asp:DropDownList ID="ddlExchangeRateType" runat="server"><asp:ListItem Value="0">实际汇率</asp:ListItem><asp:ListItem Value="1">合同汇率</asp:ListItem></asp:DropDownList>
上级项目 <asp:DropDownList ID="ddlParentProjectID" runat="server" />
费用金额 <asp:TextBox ID="txtPaymentValue" runat="server" />
<asp:RangeValidator ID="rvMomey" runat="server" ControlToValidate="txtPaymentValue" Type="Double" MinimumValue="0" MaximumValue="999999999999" ErrorMessage="费用金额必须是金额！" />
<div id="DIV_Expense" runat="server"></div>
<asp:ImageButton ID="ibtExpenseSave" runat="server" AlternateText="保存费用" />
<asp:ImageButton ID="ibtSaveContract" runat="server" AlternateText="保存合同" />
<asp:ImageButton ID="ibtPrint" runat="server" AlternateText="打印" />
<asp:ImageButton ID="ibtPayment" runat="server" AlternateText="收款" />
广告位说明 <asp:TextBox ID="txtAdvertisementplaceDec" runat="server" />
违约说明 <asp:TextBox ID="txtBreachContractDec" runat="server" />
车位说明 <asp:TextBox ID="txtMobilePlace" runat="server" />
电话说明 <asp:TextBox ID="txtTelephoneDec" runat="server" />
免租期 <asp:TextBox ID="txtNoRentCourse" runat="server" />
临时协议编号 <asp:TextBox ID="txtTempContractNo" runat="server" />
租期 <asp:TextBox ID="txtRentCourse" runat="server" />
正式合同编号 <asp:TextBox ID="txtFormalContractNo" runat="server" />
<asp:TextBox ID="txtExpenseOperate" style="display:none" runat="server" />
费用备注 <asp:TextBox ID="txtExpenseRemark" runat="server" />
汇率 <asp:TextBox ID="txtInExchangeRate" runat="server" />
其他说明 <asp:TextBox ID="txtOtherDec" runat="server" />
<asp:TextBox ID="txtSysOperate" style="display:none" runat="server" />
<asp:Label ID="Label17" runat="server" />
<asp:Label ID="Label19" runat="server" />
<asp:Label ID="lblContract" runat="server" />
<asp:Label ID="Label20" runat="server" />
<asp:Label ID="Label21" runat="server" />
<asp:Label ID="lblTempContract" runat="server" />
登记日期 <asp:Label ID="lblRegisterTime" runat="server" />
注册日期 <asp:Label ID="lblRegisterTime_com" runat="server" />
<asp:ImageButton ID="ibtProcessSave" runat="server" AlternateText="保存进程" />
<asp:TextBox ID="txtnRentProcessID" style="display:none" runat="server" />
户口所在地 <asp:DropDownList ID="ddlRegisteredAddress" runat="server" />
注册地 <asp:DropDownList ID="ddlRegisteredAddress_Com" runat="server" />
<asp:TextBox ID="txtOldContractID" style="display:none" runat="server" Text="0" />
<asp:TextBox ID="txtScript" style="display:none" runat="server" />
<asp:TextBox ID="txtRentBeginDate" style="display:none" runat="server" />
<asp:TextBox ID="txtRentEndDate" style="display:none" runat="server" />
<asp:TextBox ID="txtTempContractDate" style="display:none" runat="server" />
<asp:TextBox ID="txtFitmentBeginDate" style="display:none" runat="server" />
<asp:TextBox ID="txtFitmentFinishDate" style="display:none" runat="server" />
<asp:TextBox ID="txtFormalContractDate" style="display:none" runat="server" />
</form>
</body>
</html>
