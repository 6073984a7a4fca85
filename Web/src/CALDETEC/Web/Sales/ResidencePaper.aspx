<%@ Page Language="C#" AutoEventWireup="false" ClassName="ResidencePaper_aspx" Inherits="CALDETEC.Web.Sales.ResidencePaper" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
<asp:Image ID="Image2" runat="server" />
<asp:ImageButton ID="ImgBtnClose" runat="server" AlternateText="关闭" />
<asp:TextBox ID="txtHouseID" style="display:none" runat="server" />
<asp:TextBox ID="txtContractID" style="display:none" runat="server" />
<asp:Label ID="lblnResidenceNum" runat="server" />
<asp:TextBox ID="txtProcessID" style="display:none" runat="server" />
<div id="Div2" runat="server"></div>
<asp:DataGrid ID="dgdResidencePaper" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nResidentID" /><asp:BoundColumn DataField="sCustomerName" /><asp:BoundColumn DataField="dtApplyDate" /><asp:BoundColumn DataField="dtSendCheckDate" /><asp:BoundColumn DataField="dtPassDate" /><asp:BoundColumn DataField="dtPayFeeDate" /><asp:BoundColumn DataField="sRemark" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
<asp:TextBox ID="txtStatus" style="display:none" runat="server" />
客户名称 <asp:TextBox ID="txtsCustomerName" runat="server" />
申请日期 <asp:TextBox ID="txtdtApplyDate" runat="server" />
送审日期 <asp:TextBox ID="txtdtSendCheckDate" runat="server" />
通过日期 <asp:TextBox ID="txtdtPassDate" runat="server" />
缴费日期 <asp:TextBox ID="txtdtPayFeeDate" runat="server" />
备注 <asp:TextBox ID="txtsRemark" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="txtdtApplyDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="申请日期不是有效的日期！" />
<asp:RangeValidator ID="RangeValidator2" runat="server" ControlToValidate="txtdtSendCheckDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="送审日期不是有效的日期！" />
<asp:RangeValidator ID="RangeValidator3" runat="server" ControlToValidate="txtdtPassDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="通过日期不是有效的日期！" />
<asp:RangeValidator ID="RangeValidator4" runat="server" ControlToValidate="txtdtPayFeeDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="缴费日期不是有效的日期！" />
</form>
</body>
</html>
