<%@ Page Language="C#" AutoEventWireup="false" ClassName="HouseRename_aspx" Inherits="CALDETEC.Web.Sales.SalesSpecial.HouseRename" %>
<%@ Register Src="~/CALDETEC/Web/PublicPage/County.ascx" TagName="County" TagPrefix="uc1" %>
<html>
<head><title></title><script src="../../Include/Common.js"></script></head>
<body>
<form id="HouseChange" runat="server">
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:TextBox ID="txtNewHouseID" style="display:none" runat="server" />
<asp:TextBox ID="txtProcessID" style="display:none" runat="server" />
<asp:TextBox ID="txtHouseID" style="display:none" runat="server" />
<asp:LinkButton ID="lbtPoundage" runat="server" Text="手续费" />
<asp:Image ID="imgPoungage" runat="server" />
<asp:LinkButton ID="lbtApply" runat="server" Text="申请信息" />
<asp:Image ID="imgApply" runat="server" />
<asp:LinkButton ID="lbtNewHouse" runat="server" Text="更名信息" />
<asp:LinkButton ID="lbtHouse" runat="server" Text="房屋信息" />
<asp:Image ID="imgHouse" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:ImageButton ID="ImageButton1" runat="server" AlternateText="刷新" />
<asp:Label ID="lblHouseName" runat="server" />
<div id="Div2" runat="server"></div>
<asp:Image ID="Image1" runat="server" />
<asp:Label ID="Label6" runat="server" />
<asp:ImageButton ID="ibtHouseOpen" runat="server" AlternateText="房屋信息" />
<asp:Panel ID="pnlHouseInfo" runat="server" />
<asp:Label ID="lblCustomerName" runat="server" />
<asp:Label ID="lblDate" runat="server" />
<asp:Label ID="lblPaymentType" runat="server" />
<asp:Label ID="lblCurrency" runat="server" />
<asp:Label ID="lblUnitPrice" runat="server" />
<asp:Label ID="lblTotalPrice" runat="server" />
<asp:Label ID="lblDiscount" runat="server" />
<asp:Label ID="lblStatue" runat="server" />
<asp:Label ID="lblSales" runat="server" />
<asp:Image ID="Image2" runat="server" />
<asp:Label ID="Label7" runat="server" />
<asp:ImageButton ID="ibtApplyOpen" runat="server" AlternateText="申请信息" />
<asp:Panel ID="pnlApplyInfo" runat="server" />
申请日期 <asp:TextBox ID="txtApplyDate" runat="server" />
原因 <asp:TextBox ID="txtReason" runat="server" />
<asp:ImageButton ID="ibtNextApply" runat="server" AlternateText="下一步（更名信息）" />
<asp:Image ID="Image5" runat="server" />
<asp:Label ID="Label3" runat="server" />
<asp:Image ID="Image6" runat="server" />
<asp:Label ID="Label4" runat="server" />
<asp:ImageButton ID="ibtPoundageOpen" runat="server" AlternateText="手续费" />
<asp:Panel ID="pnlPoundageInfo" runat="server" />
<asp:ImageButton ID="ibtFinish" runat="server" AlternateText="完成" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="取消" />
<asp:ImageButton ID="ibtAddName" runat="server" AlternateText="添加客户" />
<asp:ImageButton ID="ibtDelName" runat="server" AlternateText="移除客户" />
<asp:ImageButton ID="ibtRenameOpen" runat="server" AlternateText="更名信息" />
<asp:Image ID="imgRename" runat="server" />
<asp:ImageButton ID="ibtPreRename" runat="server" AlternateText="上一步（申请信息）" />
<asp:ImageButton ID="ibtNextRename" runat="server" AlternateText="下一步（手续费）" />
<asp:RangeValidator ID="rgvApplyDate" runat="server" ControlToValidate="txtApplyDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="申请日期不是有效的日期！" />
<asp:DataGrid ID="dgdH2C" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nCustomerID" /><asp:BoundColumn DataField="sName" /><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="sFirstTelephone" /><asp:BoundColumn DataField="sRegisteredAddress" /><asp:BoundColumn DataField="nOperatorID" /></Columns></asp:DataGrid>
<asp:Panel ID="pnlRenameInfo" runat="server" />
<asp:TextBox ID="txtOldContractID" style="display:none" runat="server" />
<asp:TextBox ID="txtNewContractID" style="display:none" runat="server" />
<asp:TextBox ID="txtIsQuery" style="display:none" runat="server" />
<asp:RangeValidator ID="rgvPoundage" runat="server" ControlToValidate="txtPoundage" Type="Double" MinimumValue="0" MaximumValue="999999999999" EnableClientScript="false" ErrorMessage="手续费必须是金额！" />
经办人 <asp:TextBox ID="txtSales" runat="server" />
手续费 <asp:TextBox ID="txtPoundage" runat="server" />
<asp:TextBox ID="TextBox25" style="display:none" runat="server" />
<asp:ImageButton ID="ibtPrePoundage" runat="server" AlternateText="上一步（更名信息）" />
<asp:Label ID="lblDemo" runat="server" />
<asp:ImageButton ID="ibtNewCustomer" runat="server" AlternateText="新增客户" />
客户名称 <asp:TextBox ID="txtCustomerName" runat="server" />
<asp:Label ID="lblSex" runat="server" />
<asp:DropDownList ID="ddlCustomerSex" runat="server"><asp:ListItem Value="男">男</asp:ListItem><asp:ListItem Value="女">女</asp:ListItem></asp:DropDownList>
客户业务员 <asp:DropDownList ID="ddlOperator" DataTextField="sUserName" DataValueField="nUserID" runat="server" />
联系电话 <asp:TextBox ID="txtFirstPhone" runat="server" />
客户类型 <asp:DropDownList ID="ddlCustomerType" runat="server" AutoPostBack="true"><asp:ListItem Value="1">个人</asp:ListItem><asp:ListItem Value="2">公司</asp:ListItem></asp:DropDownList>
单位手机 <asp:TextBox ID="txtMobile_com" runat="server" />
单位地址 <asp:TextBox ID="txtAddress" runat="server" />
营业执照号 <asp:TextBox ID="txtBusinessLicenseNo_com" runat="server" />
法人国籍 <asp:DropDownList ID="ddlIncorporatorNational" runat="server" />
单位邮编 <asp:TextBox ID="txtEPostNo" runat="server" />
法人代表 <asp:TextBox ID="txtIncorporator_com" runat="server" />
名称拼音 <asp:TextBox ID="txtNameSpell_com" runat="server" />
注册地 <asp:DropDownList ID="ddlRegisteredAddress_Com" runat="server" />
注册日期 <asp:Label ID="lblRegisterTime_com" runat="server" />
<asp:Panel ID="pnlCompany" runat="server" />
通信地址 <asp:TextBox ID="txtPAddress" runat="server" />
工作单位 <asp:TextBox ID="txtCompanyName" runat="server" />
证件号码 <asp:TextBox ID="txtIDCode" runat="server" />
手机 <asp:TextBox ID="txtMobile" runat="server" />
证件名称 <asp:DropDownList ID="ddlCertificationName" runat="server" />
邮编 <asp:TextBox ID="txtPPostNo" runat="server" />
<asp:Label ID="Label2" runat="server" />
国籍 <asp:DropDownList ID="ddlNational" runat="server" />
姓名拼音 <asp:TextBox ID="txtNameSpell" runat="server" />
户口所在地 <asp:DropDownList ID="ddlRegisteredAddress" runat="server" />
登记日期 <asp:Label ID="lblRegisterTime" runat="server" />
<asp:Panel ID="pnlPersonal" runat="server" />
<asp:ImageButton ID="ibtSaveCustomerData" runat="server" AlternateText="保存客户" />
<asp:TextBox ID="txtScript" style="display:none" runat="server" />
<uc1:County ID="UCCounty" runat="server" />
<asp:TextBox ID="txtEditType" style="display:none" runat="server" />
查询方式 <asp:RadioButtonList ID="rblCustomerName" runat="server"><asp:ListItem Value="0" Selected="True">拼音</asp:ListItem><asp:ListItem Value="1">姓名</asp:ListItem></asp:RadioButtonList>
查找客户 <asp:TextBox ID="txtName" runat="server" />
<asp:ImageButton ID="ibtSearch" runat="server" AlternateText="查询" />
<asp:DataGrid ID="dgdCustomer" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nCustomerID" /><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="sName" /><asp:BoundColumn DataField="sFirstTelephone" /><asp:BoundColumn DataField="sIDCard" /></Columns></asp:DataGrid>
<asp:ImageButton ID="ImageButton2" runat="server" AlternateText="确定选择" />
<asp:ImageButton ID="ibtCancelSearch" runat="server" AlternateText="取消选择" />
<asp:Panel ID="pnlCustomer" runat="server" />
</form>
</body>
</html>
