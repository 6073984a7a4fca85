<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.MarketingManage.UCMArkrtingActivity" %>
<asp:Label ID="lblMarkingActivityTopic" runat="server" />
<asp:Label ID="lblMarkingActivityTypeID" runat="server" />
活动类型 <asp:DropDownList ID="ddlMarkingActivityTypeID" runat="server" />
参与部门 <asp:TextBox ID="txtsAttendDepartment" runat="server" />
活动主题 <asp:TextBox ID="txtsMarkingActivityTopic" runat="server" />
开始日期 <asp:TextBox ID="txtdtBeginDate" runat="server" />
结束日期 <asp:TextBox ID="txtdtEndDate" runat="server" />
预算费用 <asp:TextBox ID="txtdlBudgetCost" runat="server" />
有效天数 <asp:TextBox ID="txtnEffectDays" runat="server" />
<asp:Label ID="lblAttendDescription" runat="server" />
参与说明 <asp:TextBox ID="txtsAttendDescription" runat="server" />
<asp:Label ID="lbldtBeginDate" runat="server" />
<asp:Label ID="lbldtEndDate" runat="server" />
<asp:Label ID="lblnEffectDays" runat="server" />
<asp:Label ID="lblAttendDepartment" runat="server" />
<asp:Label ID="lblDescription" runat="server" />
<asp:Panel ID="pnlMakting" runat="server" />
备注 <asp:TextBox ID="txtsDescription" runat="server" />
<asp:RequiredFieldValidator ID="revsMarkingActivityTopic" runat="server" ControlToValidate="txtsMarkingActivityTopic" />
<asp:RangeValidator ID="rgvBeginDate" runat="server" ControlToValidate="txtdtBeginDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="开始日期不是有效的日期！" />
<asp:RangeValidator ID="rgvEndDate" runat="server" ControlToValidate="txtdtEndDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="结束日期不是有效的日期！" />
<asp:RangeValidator ID="rgvBudgetCost" runat="server" ControlToValidate="txtdlBudgetCost" Type="Double" MinimumValue="0" MaximumValue="999999999999" ErrorMessage="预算费用必须是金额！" />
<asp:ValidationSummary ID="vdsMarkerting" runat="server" />
<asp:Label ID="lblActivityCost" runat="server" />
活动费用 <asp:TextBox ID="txtdlActivityCost" runat="server" />
<asp:RangeValidator ID="rgvActivityCost" runat="server" ControlToValidate="txtdlActivityCost" Type="Double" MinimumValue="0" MaximumValue="999999999999" ErrorMessage="活动费用必须是金额！" />
<asp:RangeValidator ID="rgvEffectDays" runat="server" ControlToValidate="txtnEffectDays" Type="Integer" MinimumValue="0" MaximumValue="2147483647" ErrorMessage="有效天数必须是整数！" />
<asp:Label ID="lblEntittyName" runat="server" />
<asp:TextBox ID="txtSaveStatus" style="display:none" runat="server" />
<asp:TextBox ID="txtnMarkingActivityID" style="display:none" runat="server" />
<asp:TextBox ID="txtnEntityID" style="display:none" runat="server" />
<asp:TextBox ID="txtnEntityName" style="display:none" runat="server" />
<asp:TextBox ID="txtnEntityType" style="display:none" runat="server" />
<asp:Label ID="lblBudgetCost" runat="server" />
<asp:Label ID="lblsCustomerIDSerial" runat="server" />
<asp:TextBox ID="txtsCustomerIDSerial" style="display:none" runat="server" />
<asp:TextBox ID="txtsCustomerJoinStatus" style="display:none" runat="server" />
<asp:LinkButton ID="lbtSelectCustomer" runat="server" Text="选择客户" />
参与客户 <asp:TextBox ID="txtsCustomerNameSerial" runat="server" />
特征描述 <asp:TextBox ID="txtsCharacterDescript" runat="server" />
<asp:TextBox ID="txtnAllotTypeID" style="display:none" runat="server" />
