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
<asp:CheckBox ID="chkPre" runat="server" />
<asp:TextBox ID="txtPrecedencyID" runat="server" />
<asp:TextBox ID="txtPrecedencyMoney" runat="server" />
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
<asp:TextBox ID="txtCustomerName" runat="server" />
<asp:Label ID="lblSex" runat="server" />
<asp:DropDownList ID="ddlCustomerSex" runat="server"><asp:ListItem Value="男">男</asp:ListItem><asp:ListItem Value="女">女</asp:ListItem></asp:DropDownList>
<asp:DropDownList ID="ddlOperator" DataTextField="sUserName" DataValueField="nUserID" runat="server" />
<asp:TextBox ID="txtFirstPhone" runat="server" />
<asp:DropDownList ID="ddlCustomerType" runat="server" AutoPostBack="true"><asp:ListItem Value="1">个人</asp:ListItem><asp:ListItem Value="2">公司</asp:ListItem></asp:DropDownList>
<asp:Panel ID="pnlCompany" runat="server" />
<asp:TextBox ID="txtNameSpell_com" runat="server" />
<asp:TextBox ID="txtIncorporator_com" runat="server" />
<asp:TextBox ID="txtName_com" runat="server" />
<asp:TextBox ID="txtCountry_com" runat="server" />
<asp:TextBox ID="txtRegisterTime_com" runat="server" />
<asp:Label ID="Label7" runat="server" />
<asp:TextBox ID="txtEPostNo" runat="server" />
<asp:TextBox ID="txtRegisterAddress_com" runat="server" />
<asp:TextBox ID="txtAddress" runat="server" />
<asp:TextBox ID="txtBusinessLicenseNo_com" runat="server" />
<asp:TextBox ID="txtMobile_com" runat="server" />
<asp:Panel ID="pnlPersonal" runat="server" />
<asp:TextBox ID="txtNameSpell" runat="server" />
<asp:TextBox ID="txtCountry" runat="server" />
<asp:TextBox ID="txtRegisterTime" runat="server" />
<asp:TextBox ID="txtResidence" runat="server" />
<asp:TextBox ID="txtRegisterAddress" runat="server" />
<asp:TextBox ID="txtPAddress" runat="server" />
<asp:TextBox ID="txtIDName" runat="server" />
<asp:TextBox ID="txtIDCode" runat="server" />
<asp:TextBox ID="txtCompanyName" runat="server" />
<asp:TextBox ID="txtMobile" runat="server" />
<asp:Label ID="Label6" runat="server" />
<asp:TextBox ID="txtPPostNo" runat="server" />
<asp:Image ID="Image3" runat="server" />
<asp:Label ID="Label4" runat="server" />
<asp:ImageButton ID="ibtContractOpen" runat="server" AlternateText="合同信息" />
<asp:Panel ID="pnlContractData" runat="server" />
<asp:TextBox ID="txtContractID" runat="server" />
<asp:TextBox ID="txtHouseID" runat="server" />
<asp:TextBox ID="txtEditType" runat="server" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="取消" />
<asp:Label ID="lblRentBeginDate" runat="server" />
<asp:Label ID="lblFitmentBeginDate" runat="server" />
<asp:Label ID="lblRentEndDate" runat="server" />
<asp:Label ID="lblFitmentFinishDate" runat="server" />
<asp:ImageButton ID="ibtSaveContract" runat="server" AlternateText="保存合同" />
<asp:ImageButton ID="ibtPrint" runat="server" AlternateText="打印" />
<asp:TextBox ID="txtAdvertisementplaceDec" runat="server" />
<asp:TextBox ID="txtMobilePlace" runat="server" />
<asp:TextBox ID="txtTelephoneDec" runat="server" />
<asp:TextBox ID="txtNoRentCourse" runat="server" />
<asp:TextBox ID="txtRentCourse" runat="server" />
<asp:TextBox ID="txtExpenseOperate" runat="server" />
<asp:TextBox ID="txtOtherDec" runat="server" />
<asp:TextBox ID="txtSysOperate" runat="server" />
<asp:Image ID="Image5" runat="server" />
<asp:ImageButton ID="ibtHandBackOpen" runat="server" AlternateText="退租信息" />
<asp:Panel ID="pnlHandBack" runat="server" />
<div id="Font3" runat="server"></div>
<asp:TextBox ID="txtOldContractID" runat="server" />
</form>
</body>
</html>
