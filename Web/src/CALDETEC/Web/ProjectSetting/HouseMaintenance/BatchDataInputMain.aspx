<%@ Page Language="C#" AutoEventWireup="false" ClassName="BatchDataInputMain_aspx" Inherits="CALDETEC.Web.ProjectSetting.HouseMaintenance.BatchDataInputMain" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
房间 <asp:TextBox ID="txtProductIDSerial" runat="server" />
<asp:TextBox ID="txtnProductType" style="display:none" runat="server" />
<asp:RequiredFieldValidator ID="rfvHouse" runat="server" ControlToValidate="txtProductIDSerial" ErrorMessage="请选择房间！" />
参数名称 <asp:DropDownList ID="ddlInputName" runat="server" AutoPostBack="true" />
<asp:Label ID="Label1" runat="server" />
输入值 <asp:TextBox ID="txtInputValue" runat="server" />
结果 <asp:TextBox ID="txtSuccess" runat="server" />
<asp:ImageButton ID="btnChecked" runat="server" AlternateText="确定" />
<asp:ImageButton ID="btnCancel" runat="server" AlternateText="取消" />
<asp:ValidationSummary ID="vdsBatchDataInput" runat="server" />
<asp:RangeValidator ID="rgvDateTime" runat="server" ControlToValidate="txtInputValue" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="请输入有效的日期！" />
<asp:RangeValidator ID="rgvInteger" runat="server" ControlToValidate="txtInputValue" Type="Integer" MinimumValue="0" MaximumValue="2147483647" ErrorMessage="请输入整数！" />
<asp:RangeValidator ID="rgvMoney" runat="server" ControlToValidate="txtInputValue" Type="Currency" MinimumValue="0" MaximumValue="999999999999" ErrorMessage="请输入金额！" />
<asp:RangeValidator ID="rgvNumernic" runat="server" ControlToValidate="txtInputValue" Type="Double" MinimumValue="0" MaximumValue="999999999999" ErrorMessage="请输入数字！" />
选择值 <asp:DropDownList ID="ddlInputValue" runat="server" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<asp:RequiredFieldValidator ID="rfv" runat="server" ControlToValidate="txtInputValue" ErrorMessage="请输入数据！" />
</form>
</body>
</html>
