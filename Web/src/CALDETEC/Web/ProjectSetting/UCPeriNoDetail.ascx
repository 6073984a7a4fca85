<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.ProjectSetting.UCPeriNoDetail" %>
<asp:Label ID="lblnID" runat="server" />
<asp:TextBox ID="txtnID" style="display:none" runat="server" />
<asp:Label ID="lblsPeriodName" runat="server" />
期数名称 <asp:TextBox ID="txtsPeriodName" runat="server" />
<asp:Label ID="lblsPeriodCode" runat="server" />
期数编码 <asp:TextBox ID="txtsPeriodCode" runat="server" />
<asp:Label ID="lblsRemark" runat="server" />
备注 <asp:TextBox ID="txtsRemark" runat="server" />
<asp:TextBox ID="txtnHouseID" style="display:none" runat="server" />
<asp:TextBox ID="txtProjectID" style="display:none" runat="server" />
项目名称 <asp:TextBox ID="txtProjectName" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:Label ID="Label3" runat="server" />
<asp:RequiredFieldValidator ID="rfvRegionCode" runat="server" ControlToValidate="txtsPeriodCode" ErrorMessage="期数编码不能为空！" />
<asp:RequiredFieldValidator ID="rfvReginName" runat="server" ControlToValidate="txtsPeriodName" ErrorMessage="期数名称不能为空！" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:TextBox ID="txtsStatus" style="display:none" runat="server" />
