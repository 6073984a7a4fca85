<%@ Page Language="C#" AutoEventWireup="false" ClassName="ParkingRename_aspx" Inherits="CALDETEC.Web.Sales.Parking.ParkingRename" %>
<html>
<head><title></title></head>
<body>
<form id="HouseChange" runat="server">
<asp:RangeValidator ID="rgvPoundage" runat="server" ControlToValidate="txtPoundage" Type="Double" MinimumValue="0" MaximumValue="999999999999" EnableClientScript="false" ErrorMessage="手续费必须是金额！" />
<asp:ImageButton ID="ibtCancelSearch" runat="server" AlternateText="取消选择" />
<asp:ImageButton ID="ImageButton2" runat="server" AlternateText="确定选择" />
<asp:DataGrid ID="dgdCustomer" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nCustomerID" /><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="sName" /><asp:BoundColumn DataField="sFirstTelephone" /><asp:BoundColumn DataField="sIDCard" /></Columns></asp:DataGrid>
<asp:ImageButton ID="ibtSearch" runat="server" AlternateText="查询" />
查找客户 <asp:TextBox ID="txtName" runat="server" />
查询方式 <asp:RadioButtonList ID="rblCustomerName" runat="server"><asp:ListItem Value="0" Selected="True">拼音</asp:ListItem><asp:ListItem Value="1">姓名</asp:ListItem></asp:RadioButtonList>
<asp:Panel ID="pnlCustomer" runat="server" />
<asp:RangeValidator ID="rgvApplyDate" runat="server" ControlToValidate="txtApplyDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="申请日期不是有效的日期！" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="取消" />
<asp:ImageButton ID="ibtFinish" runat="server" AlternateText="完成" />
<asp:ImageButton ID="ibtPrePoundage" runat="server" AlternateText="上一步（更名信息）" />
手续费 <asp:TextBox ID="txtPoundage" runat="server" />
经办人 <asp:TextBox ID="txtSales" runat="server" />
<asp:Panel ID="pnlPoundageInfo" runat="server" />
<asp:ImageButton ID="ibtPoundageOpen" runat="server" AlternateText="手续费" />
<asp:Label ID="Label4" runat="server" />
<asp:Image ID="Image6" runat="server" />
<asp:ImageButton ID="ibtNextRename" runat="server" AlternateText="下一步（手续费）" />
<asp:ImageButton ID="ibtPreRename" runat="server" AlternateText="上一步（申请信息）" />
<asp:ImageButton ID="ibtDelName" runat="server" AlternateText="移除客户" />
<asp:ImageButton ID="ibtAddName" runat="server" AlternateText="添加客户" />
<asp:DataGrid ID="dgdH2C" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nCustomerID" /><asp:BoundColumn DataField="sName" /><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="sFirstTelephone" /><asp:BoundColumn DataField="sRegisteredAddress" /></Columns></asp:DataGrid>
<asp:Panel ID="pnlRenameInfo" runat="server" />
<asp:ImageButton ID="ibtRenameOpen" runat="server" AlternateText="更名信息" />
<asp:Label ID="Label3" runat="server" />
<asp:Image ID="Image5" runat="server" />
<asp:ImageButton ID="ibtNextApply" runat="server" AlternateText="下一步（更名信息）" />
原因 <asp:TextBox ID="txtReason" runat="server" />
申请日期 <asp:TextBox ID="txtApplyDate" runat="server" />
<asp:Panel ID="pnlApplyInfo" runat="server" />
<asp:ImageButton ID="ibtApplyOpen" runat="server" AlternateText="申请信息" />
<asp:Label ID="Label7" runat="server" />
<asp:Image ID="Image2" runat="server" />
<asp:Label ID="lblSales" runat="server" />
<asp:Label ID="lblStatue" runat="server" />
<asp:Label ID="lblDiscount" runat="server" />
<asp:Label ID="lblTotalPrice" runat="server" />
<asp:Label ID="lblUnitPrice" runat="server" />
<asp:Label ID="lblCurrency" runat="server" />
<asp:Label ID="lblPaymentType" runat="server" />
<asp:Label ID="lblDate" runat="server" />
<asp:Label ID="lblCustomerName" runat="server" />
<asp:Label ID="Label6" runat="server" />
<asp:Image ID="Image1" runat="server" />
<asp:TextBox ID="txtIsQuery" style="display:none" runat="server" />
<asp:LinkButton ID="lbtPoundage" runat="server" Text="手续费" />
<asp:Image ID="imgPoungage" runat="server" />
<asp:Image ID="imgRename" runat="server" />
<asp:LinkButton ID="lbtApply" runat="server" Text="申请信息" />
<asp:Image ID="imgApply" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:ImageButton ID="ImageButton1" runat="server" AlternateText="刷新" />
<div id="Div2" runat="server"></div>
<asp:Label ID="lblParkingName" runat="server" />
<asp:Image ID="imgParking" runat="server" />
<asp:LinkButton ID="lbtParking" runat="server" Text="车位信息" />
<asp:LinkButton ID="lbtNewParking" runat="server" Text="新车位" />
<asp:TextBox ID="txtParkingID" style="display:none" runat="server" />
<asp:ImageButton ID="ibtParkingOpen" runat="server" AlternateText="车位信息" />
<asp:Panel ID="pnlParkingInfo" runat="server" />
<asp:TextBox ID="txtOldParkingContractID" style="display:none" runat="server" />
<asp:TextBox ID="txtNewParkingContractID" style="display:none" runat="server" />
<asp:TextBox ID="txtContractID" style="display:none" runat="server" />
备注 <asp:TextBox ID="txtRemark" runat="server" />
</form>
</body>
</html>
