<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.ProjectSetting.HouseMaintenance.UCParkingDetail" %>
<asp:TextBox ID="txtnParkingID" style="display:none" runat="server" />
<asp:TextBox ID="txtnAllotTypeID" style="display:none" runat="server" />
面积 <asp:TextBox ID="txtdlArea" runat="server" />
单价 <asp:TextBox ID="txtdlUnitPrice" runat="server" />
总价 <asp:TextBox ID="txttdlTotalPrice" runat="server" />
车位编码 <asp:TextBox ID="txtsParkingCode" runat="server" />
车位类型 <asp:DropDownList ID="ddlParkingType" runat="server" />
<asp:TextBox ID="txtnEntityID" style="display:none" runat="server" />
<asp:Label ID="lblEntityName" runat="server" />
<asp:TextBox ID="txtSaveStatus" style="display:none" runat="server" />
币种 <asp:TextBox ID="txtsCurrencySystem" runat="server" />
销售状态名称 <asp:TextBox ID="txtsSaleStatusName" runat="server" />
<asp:RangeValidator ID="rgvArea" runat="server" ControlToValidate="txtdlArea" Type="Double" MinimumValue="0" MaximumValue="999999999999" ErrorMessage="面积必须是数字！" />
<asp:RangeValidator ID="rgvTotalPrice" runat="server" ControlToValidate="txttdlTotalPrice" Type="Double" MinimumValue="0" MaximumValue="999999999999" ErrorMessage="总价必须是金额！" />
<asp:RangeValidator ID="rgvUnitPrice" runat="server" ControlToValidate="txtdlUnitPrice" Type="Double" MinimumValue="0" MaximumValue="999999999999" ErrorMessage="单价必须是金额！" />
<asp:ValidationSummary ID="vds" runat="server" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtnRegionID" style="display:none" runat="server" />
<asp:TextBox ID="txtnBuildingID" style="display:none" runat="server" />
描述 <asp:TextBox ID="txtsDescription" runat="server" />
<asp:RequiredFieldValidator ID="rfvParkingCode" runat="server" ControlToValidate="txtsParkingCode" />
