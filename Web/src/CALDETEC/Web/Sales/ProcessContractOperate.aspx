<%@ Page Language="C#" AutoEventWireup="false" ClassName="ProcessContractOperate_aspx" Inherits="CALDETEC.Web.ProcessContractOperate" %>
<%@ Register Src="~/CALDETEC/Web/Sales/UCSalesFlow.ascx" TagName="UCSalesFlow" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblHouse" runat="server" />
<asp:Panel ID="pnlCustomer" runat="server" />
<asp:DataGrid ID="dgdCustomer" runat="server" />
<asp:ImageButton ID="ImageButton1" runat="server" AlternateText="刷新" />
查找客户 <asp:TextBox ID="txtName" runat="server" />
<asp:ImageButton ID="ibtSearch" runat="server" AlternateText="查询" />
查询方式 <asp:RadioButtonList ID="rblCustomerName" runat="server" />
<asp:ImageButton ID="ibtCancelSearch" runat="server" AlternateText="取消选择" />
<asp:Image ID="Image1" runat="server" />
<asp:Label ID="Label2" runat="server" />
<asp:Image ID="Image2" runat="server" />
<asp:Label ID="Label3" runat="server" />
<asp:Image ID="Image3" runat="server" />
<asp:Label ID="Label4" runat="server" />
<asp:Image ID="Image4" runat="server" />
<asp:Panel ID="pnlHouseData" runat="server" />
<asp:Label ID="txtHouseType" runat="server" />
<asp:Label ID="txtBuildArea" runat="server" />
<asp:Label ID="txtUnitPrice" runat="server" />
<asp:Label ID="txtGardenArea" runat="server" />
<asp:Label ID="txtTotalPrices" runat="server" />
<asp:Label ID="txtUseArea" runat="server" />
<asp:Label ID="txtPublicArea" runat="server" />
<asp:Panel ID="pnlCustomerData" runat="server" />
<asp:Panel ID="pnlContractData" runat="server" />
<asp:ImageButton ID="ibtHouseOpen" runat="server" AlternateText="房屋信息" />
<asp:ImageButton ID="ibtCustomerOpen" runat="server" AlternateText="客户信息" />
<asp:ImageButton ID="ibtContractOpen" runat="server" AlternateText="合同信息" />
<asp:Panel ID="pnlProcessData" runat="server" />
<asp:Label ID="lblHouseName" runat="server" />
<asp:Panel ID="pnlUCSaleTempProcessDetail" runat="server" />
<asp:LinkButton ID="lbtSelectCustomer" runat="server" Text="选择客户" />
<asp:LinkButton ID="lbtStart" runat="server" Text="开始" />
<asp:LinkButton ID="lbtAdjuestProcess" runat="server" Text="调整进程" />
<asp:DataGrid ID="dgdH2C" runat="server" SelectedIndex="0" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nCustomerID" /><asp:BoundColumn DataField="sName" /><asp:BoundColumn DataField="sFirstTelephone" /><asp:BoundColumn DataField="sRegisteredAddress" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
<asp:TextBox ID="txtHouseID" style="display:none" runat="server" />
<asp:TextBox ID="txtContractID" style="display:none" runat="server" />
<asp:TextBox ID="txtProcessID" style="display:none" runat="server" />
<asp:Label ID="lblCustomerName" runat="server" />
<asp:Label ID="lblSaleDate" runat="server" />
<asp:Label ID="lblPaymentName" runat="server" />
<asp:Label ID="lblDiscount" runat="server" />
<asp:Label ID="lblSaleUnitPrice" runat="server" />
<asp:Label ID="lblSaleTotalPrice" runat="server" />
<asp:Label ID="lblSaleArea" runat="server" />
<asp:Label ID="lblMorg" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:Label ID="lblShowIframe" runat="server" />
<div id="Div2" runat="server"></div>
<asp:Label ID="lblMorgatPrecent" runat="server" />
客户名称 <asp:TextBox ID="txtCustomerName" runat="server" />
性别 <asp:DropDownList ID="ddlCustomerSex" runat="server"><asp:ListItem Value="男">男</asp:ListItem><asp:ListItem Value="女">女</asp:ListItem></asp:DropDownList>
联系电话 <asp:TextBox ID="txtFirstPhone" runat="server" />
客户类型 <asp:DropDownList ID="ddlCustomerType" runat="server" AutoPostBack="true"><asp:ListItem Value="1">个人</asp:ListItem><asp:ListItem Value="2">公司</asp:ListItem></asp:DropDownList>
<asp:Panel ID="pnlPublic" runat="server" />
名称拼音 <asp:TextBox ID="txtNameSpell_com" runat="server" />
法人代表 <asp:TextBox ID="txtIncorporator_com" runat="server" />
单位名称 <asp:TextBox ID="txtName_com" runat="server" />
法人国籍 <asp:TextBox ID="txtCountry_com" runat="server" />
注册日期 <asp:TextBox ID="txtRegisterTime_com" runat="server" />
单位性质 <asp:TextBox ID="txtType_Com" runat="server" />
注册地址 <asp:TextBox ID="txtRegisterAddress_com" runat="server" />
营业执照号 <asp:TextBox ID="txtBusinessLicenseNo_com" runat="server" />
单位手机 <asp:TextBox ID="txtMobile_com" runat="server" />
法人证件名称 <asp:TextBox ID="txtIDName_Com" runat="server" />
法人证件号码 <asp:TextBox ID="txtIDCode_Com" runat="server" />
<asp:Panel ID="pnlCompany" runat="server" />
姓名拼音 <asp:TextBox ID="txtNameSpell" runat="server" />
国籍 <asp:TextBox ID="txtCountry" runat="server" />
居住地址 <asp:TextBox ID="txtResidence" runat="server" />
出生日期 <asp:TextBox ID="txtBirth" runat="server" />
学历 <asp:TextBox ID="txtGraduate" runat="server" />
登记日期 <asp:TextBox ID="txtRegisterTime" runat="server" />
证件名称 <asp:TextBox ID="txtIDName" runat="server" />
证件号码 <asp:TextBox ID="txtIDCode" runat="server" />
第二证件名称 <asp:TextBox ID="txtIDName2" runat="server" />
第二证件号码 <asp:TextBox ID="txtIDCode2" runat="server" />
家庭电话 <asp:TextBox ID="txtTel" runat="server" />
工作单位 <asp:TextBox ID="txtCompanyName" runat="server" />
手机 <asp:TextBox ID="txtMobile" runat="server" />
户口地址 <asp:TextBox ID="txtRegisterAddress" runat="server" />
<asp:Panel ID="pnlPersonal" runat="server" />
<asp:Label ID="lblSubNo" runat="server" />
<asp:Label ID="Label5" runat="server" />
<asp:ImageButton ID="ibtPark_fitment" runat="server" AlternateText="车位装修" />
<asp:Panel ID="pnlPark_Fitment" runat="server" />
<asp:Label ID="txtBuildArea1" runat="server" />
<asp:Label ID="txtPublicArea1" runat="server" />
<asp:Label ID="txtUseArea1" runat="server" />
<asp:Label ID="txtClosed" runat="server" />
<asp:Label ID="txtHouseName" runat="server" />
<asp:DataGrid ID="dgdParking" runat="server" />
<asp:ImageButton ID="ibtAddParking" runat="server" AlternateText="新增车位" />
<asp:ImageButton ID="ibtDelParking" runat="server" AlternateText="删除车位" />
装修标准 <asp:DropDownList ID="dgdFitment" runat="server" />
装修款 <asp:TextBox ID="txtFitmentMenoy" runat="server" />
装修合并 <asp:CheckBox ID="cboFitmentJoin" runat="server" />
<uc1:UCSalesFlow ID="UCSalesFlow1" runat="server" />
</form>
</body>
</html>
