<%@ Page Language="C#" AutoEventWireup="false" ClassName="BatchDataInputMain_aspx" Inherits="CALDETEC.Web.ProjectSetting.HouseMaintenance.BatchDataInputMain" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtProductIDSerial" runat="server" />
<asp:TextBox ID="txtnProductType" runat="server" />
<asp:RequiredFieldValidator ID="rfvHouse" runat="server" Visible="false" />
<asp:DropDownList ID="ddlInputName" runat="server" AutoPostBack="true" />
<asp:Label ID="Label1" runat="server" />
<asp:TextBox ID="txtInputValue" runat="server" />
<asp:TextBox ID="txtSuccess" runat="server" />
<asp:ImageButton ID="btnChecked" runat="server" />
<asp:ImageButton ID="btnCancel" runat="server" />
<asp:ValidationSummary ID="vdsBatchDataInput" runat="server" />
<asp:RangeValidator ID="rgvDateTime" runat="server" Visible="false" />
<asp:RangeValidator ID="rgvInteger" runat="server" Visible="false" />
<asp:RangeValidator ID="rgvMoney" runat="server" Visible="false" />
<asp:RangeValidator ID="rgvNumernic" runat="server" Visible="false" />
<asp:DropDownList ID="ddlInputValue" runat="server" />
<asp:TextBox ID="txtnProjectID" runat="server" />
<asp:RequiredFieldValidator ID="rfv" runat="server" Visible="false" />
</form>
</body>
</html>
