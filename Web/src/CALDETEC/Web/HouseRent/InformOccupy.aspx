<%@ Page Language="C#" AutoEventWireup="false" ClassName="InformOccupy_aspx" Inherits="CALDETEC.Web.InformOccupy" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblHouse" runat="server" />
<asp:Image ID="Image2" runat="server" />
<asp:Label ID="Label3" runat="server" />
<asp:ImageButton ID="ibtCustomerOpen" runat="server" AlternateText="客户信息" />
<asp:Label ID="lblHouseName" runat="server" />
<div id="Div2" runat="server"></div>
使用预定金 <asp:CheckBox ID="chkPre" runat="server" />
<asp:TextBox ID="txtPrecedencyID" style="display:none" runat="server" />
预定金 <asp:TextBox ID="txtPrecedencyMoney" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:Label ID="lblTotalArea" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:Label ID="Label9" runat="server" />
<asp:Label ID="Label10" runat="server" />
<asp:DataGrid ID="dgdHouseMes" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nHouseID" /><asp:BoundColumn DataField="sBuildingName" /><asp:BoundColumn DataField="sHouseNo" /><asp:BoundColumn DataField="dlBuildArea" /><asp:BoundColumn DataField="dlHouseRentPrice" /></Columns></asp:DataGrid>
<asp:Label ID="lblHouseRentPrice" runat="server" />
<asp:Label ID="lblHouseRentTotalPrice" runat="server" />
<asp:Panel ID="pnlCustomerData" runat="server" />
<asp:DataGrid ID="dgdH2C" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nCustomerID" /><asp:BoundColumn DataField="sName" /><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="sFirstTelephone" /><asp:BoundColumn DataField="sRegisteredAddress" /><asp:BoundColumn DataField="nOperatorID" /></Columns></asp:DataGrid>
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
<asp:Image ID="Image3" runat="server" />
<asp:Label ID="Label4" runat="server" />
<asp:ImageButton ID="ibtContractOpen" runat="server" AlternateText="合同信息" />
<asp:Panel ID="pnlContractData" runat="server" />
<asp:TextBox ID="txtContractID" style="display:none" runat="server" />
<asp:TextBox ID="txtHouseID" style="display:none" runat="server" />
<asp:TextBox ID="txtEditType" style="display:none" runat="server" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="取消" />
<asp:Label ID="lblRentBeginDate" runat="server" />
<asp:Label ID="lblFitmentBeginDate" runat="server" />
<asp:Label ID="lblRentEndDate" runat="server" />
<asp:Label ID="lblFitmentFinishDate" runat="server" />
<asp:ImageButton ID="ibtSaveContract" runat="server" AlternateText="保存合同" />
<asp:ImageButton ID="ibtPrint" runat="server" AlternateText="打印" />
广告位说明 <asp:TextBox ID="txtAdvertisementplaceDec" runat="server" />
车位说明 <asp:TextBox ID="txtMobilePlace" runat="server" />
电话说明 <asp:TextBox ID="txtTelephoneDec" runat="server" />
免租期 <asp:TextBox ID="txtNoRentCourse" runat="server" />
租期 <asp:TextBox ID="txtRentCourse" runat="server" />
<asp:TextBox ID="txtExpenseOperate" style="display:none" runat="server" />
其他说明 <asp:TextBox ID="txtOtherDec" runat="server" />
<asp:TextBox ID="txtSysOperate" style="display:none" runat="server" />
<asp:Image ID="Image5" runat="server" />
<asp:ImageButton ID="ibtHandBackOpen" runat="server" AlternateText="退租信息" />
<asp:Panel ID="pnlHandBack" runat="server" />
<div id="Font3" runat="server"></div>
<asp:TextBox ID="txtOldContractID" style="display:none" runat="server" />
</form>
</body>
</html>
