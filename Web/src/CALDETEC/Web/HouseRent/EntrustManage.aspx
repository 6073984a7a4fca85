<%@ Page Language="C#" AutoEventWireup="false" ClassName="EntrustManage_aspx" Inherits="CALDETEC.Web.EntrustManage" %>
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
查找方式 <asp:RadioButtonList ID="rblCustomerName" runat="server"><asp:ListItem Value="0" Selected="True">拼音</asp:ListItem><asp:ListItem Value="1">姓名</asp:ListItem></asp:RadioButtonList>
查找客户 <asp:TextBox ID="txtName" runat="server" />
<asp:ImageButton ID="ibtSearch" runat="server" AlternateText="查询" />
<asp:DataGrid ID="dgdCustomer" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nCustomerID" /><asp:ButtonColumn CommandName="Select" DataTextField="sName" /><asp:BoundColumn DataField="sFirstTelephone" /><asp:BoundColumn DataField="sCertificateNo" /></Columns></asp:DataGrid>
<asp:ImageButton ID="ImageButton1" runat="server" AlternateText="确定选择" />
<asp:ImageButton ID="ibtCancelSearch" runat="server" AlternateText="取消选择" />
<asp:Label ID="lblTotalArea" runat="server" />
<asp:Label ID="Label9" runat="server" />
<asp:DataGrid ID="dgdHouseMes" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nHouseID" /><asp:BoundColumn DataField="sBuildingName" /><asp:BoundColumn DataField="sHouseNo" /><asp:BoundColumn DataField="dlBuildArea" /><asp:BoundColumn DataField="dlHouseRentPrice" /></Columns></asp:DataGrid>
<asp:Panel ID="pnlCustomerData" runat="server" />
<asp:DataGrid ID="dgdH2C" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nCustomerID" /><asp:BoundColumn DataField="sName" /><asp:ButtonColumn CommandName="Select" Text="Select" /><asp:BoundColumn DataField="sFirstTelephone" /><asp:BoundColumn DataField="sRegisteredAddress" /><asp:BoundColumn DataField="nOperatorID" /></Columns></asp:DataGrid>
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
单位名称 <asp:TextBox ID="txtName_com" runat="server" />
国别 <asp:TextBox ID="txtCountry_com" runat="server" />
注册日期 <asp:TextBox ID="txtRegisterTime_com" runat="server" />
<asp:Label ID="Label7" runat="server" />
单位邮编 <asp:TextBox ID="txtEPostNo" runat="server" />
注册地址 <asp:TextBox ID="txtRegisterAddress_com" runat="server" />
通讯地址 <asp:TextBox ID="txtAddress" runat="server" />
营业执照号 <asp:TextBox ID="txtBusinessLicenseNo_com" runat="server" />
单位手机 <asp:TextBox ID="txtMobile_com" runat="server" />
<asp:Panel ID="pnlPersonal" runat="server" />
姓名拼音 <asp:TextBox ID="txtNameSpell" runat="server" />
国籍 <asp:TextBox ID="txtCountry" runat="server" />
登记日期 <asp:TextBox ID="txtRegisterTime" runat="server" />
户籍 <asp:TextBox ID="txtResidence" runat="server" />
户口所在地 <asp:TextBox ID="txtRegisterAddress" runat="server" />
个人地址 <asp:TextBox ID="txtPAddress" runat="server" />
证件名称 <asp:TextBox ID="txtIDName" runat="server" />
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
<asp:TextBox ID="txtHouseID" style="display:none" runat="server" />
<asp:TextBox ID="txtEditType" style="display:none" runat="server" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="取消" />
租赁开始日期 <asp:Label ID="lblRentBeginDate" runat="server" />
正式合同日期 <asp:Label ID="lblFormalContractDate" runat="server" />
租赁结束日期 <asp:Label ID="lblRentEndDate" runat="server" />
<asp:ImageButton ID="ibtSaveContract" runat="server" AlternateText="保存合同" />
<asp:ImageButton ID="ibtPrint" runat="server" AlternateText="打印" />
广告位说明 <asp:TextBox ID="txtAdvertisementplaceDec" runat="server" />
违约说明 <asp:TextBox ID="txtBreachContractDec" runat="server" />
车位说明 <asp:TextBox ID="txtMobilePlace" runat="server" />
电话说明 <asp:TextBox ID="txtTelephoneDec" runat="server" />
租期 <asp:TextBox ID="txtRentCourse" runat="server" />
正式合同编号 <asp:TextBox ID="txtFormalContractNo" runat="server" />
其他说明 <asp:TextBox ID="txtOtherDec" runat="server" />
<asp:TextBox ID="txtSysOperate" style="display:none" runat="server" />
<asp:Label ID="lblContract" runat="server" />
<asp:Label ID="Label20" runat="server" />
<asp:Label ID="Label17" runat="server" />
<div id="Font3" runat="server"></div>
租金币种 <asp:DropDownList ID="ddlsCurrencyRent" runat="server" />
期望租金 <asp:TextBox ID="txtHopeRent" runat="server" Text="0" />
<asp:RangeValidator ID="rvRentMomey" runat="server" ControlToValidate="txtHopeRent" Type="Double" MinimumValue="0" MaximumValue="999999999999" ErrorMessage="期望租金必须是金额！" />
佣金 <asp:TextBox ID="txtCommission" runat="server" Text="0" />
佣金币种 <asp:DropDownList ID="ddlsCurrencyCommission" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:RangeValidator ID="rvCommission" runat="server" ControlToValidate="txtCommission" Type="Double" MinimumValue="0" MaximumValue="999999999999" ErrorMessage="佣金必须是金额！" />
委托对象 <asp:TextBox ID="txtConsignToUser" runat="server" />
<asp:Label ID="Label21" runat="server" />
</form>
</body>
</html>
