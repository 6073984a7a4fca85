<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.ProjectSetting.HouseMaintenance.UCParkingDetail" %>
<asp:TextBox ID="txtnParkingID" runat="server" />
<asp:TextBox ID="txtnAllotTypeID" runat="server" />
<asp:TextBox ID="txtdlArea" runat="server" />
<asp:TextBox ID="txtdlUnitPrice" runat="server" />
<asp:TextBox ID="txttdlTotalPrice" runat="server" />
<asp:TextBox ID="txtsParkingCode" runat="server" />
<asp:DropDownList ID="ddlParkingType" runat="server" />
<asp:TextBox ID="txtnEntityID" runat="server" />
<asp:Label ID="lblEntityName" runat="server" />
<asp:TextBox ID="txtSaveStatus" runat="server" />
<asp:TextBox ID="txtsCurrencySystem" runat="server" />
<asp:TextBox ID="txtsSaleStatusName" runat="server" />
<asp:RangeValidator ID="rgvArea" runat="server" ControlToValidate="txtdlArea" Type="Double" MinimumValue="0" MaximumValue="999999999999" ErrorMessage="面积必须是数字！" />
<asp:RangeValidator ID="rgvTotalPrice" runat="server" ControlToValidate="txttdlTotalPrice" Type="Double" MinimumValue="0" MaximumValue="999999999999" ErrorMessage="总价必须是金额！" />
<asp:RangeValidator ID="rgvUnitPrice" runat="server" ControlToValidate="txtdlUnitPrice" Type="Double" MinimumValue="0" MaximumValue="999999999999" ErrorMessage="单价必须是金额！" />
<asp:ValidationSummary ID="vds" runat="server" />
<asp:TextBox ID="txtnProjectID" runat="server" />
<asp:TextBox ID="txtnRegionID" runat="server" />
<asp:TextBox ID="txtnBuildingID" runat="server" />
<asp:TextBox ID="txtsDescription" runat="server" />
<asp:RequiredFieldValidator ID="rfvParkingCode" runat="server" ControlToValidate="txtsParkingCode" />
