<%@ Page Language="C#" AutoEventWireup="false" ClassName="PaymentListTemplate_aspx" Inherits="CALDETEC.Web.ProjectSetting.PaymentTemplate.PaymentListTemplate" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtSaveStatus" style="display:none" runat="server" />
开始方式 <asp:RadioButtonList ID="rblStartType" runat="server" AutoPostBack="true"><asp:ListItem Value="0" Selected="True">签约后</asp:ListItem><asp:ListItem Value="1">其他环节完成后</asp:ListItem><asp:ListItem Value="2">指定日期</asp:ListItem></asp:RadioButtonList>
起始编号 <asp:DropDownList ID="ddlStartID" runat="server" />
时间间隔 <asp:TextBox ID="txtnTimeInterval" runat="server" />
时间间隔单位 <asp:RadioButtonList ID="rblTimeIntervalUnit" runat="server"><asp:ListItem Value="1" Selected="True">天</asp:ListItem><asp:ListItem Value="2">月</asp:ListItem></asp:RadioButtonList>
付款方式 <asp:DropDownList ID="ddlPaymentType" runat="server" AutoPostBack="true" />
付款设置方式 <asp:RadioButtonList ID="rblPaymentSetType" runat="server" AutoPostBack="true"><asp:ListItem Value="0">按金额</asp:ListItem><asp:ListItem Value="1" Selected="True">按比例</asp:ListItem></asp:RadioButtonList>
付款比例 <asp:TextBox ID="txtdlPaymentRatio" runat="server" />
付款金额 <asp:TextBox ID="txtdlPaymentMoney" runat="server" />
付款房屋类型 <asp:DropDownList ID="ddlPaymentHouseType" runat="server" />
特殊事件 <asp:CheckBox ID="chkSpecialEvent" runat="server" AutoPostBack="true" />
特别调整 <asp:TextBox ID="txtdlAdjustSpecially" runat="server" />
描述 <asp:TextBox ID="txtsDescription" runat="server" />
房间状态 <asp:DropDownList ID="ddlHouseStatus" runat="server" />
<asp:TextBox ID="txtnTemplateItemID" style="display:none" runat="server" />
<asp:TextBox ID="txtnTemplateID" style="display:none" runat="server" />
调整原因 <asp:TextBox ID="txtsAdjustReason" runat="server" />
<asp:Label ID="lblSpecialEvent" runat="server" />
<asp:Label ID="lblPaymentType" runat="server" />
<div id="Div1" runat="server"></div>
<asp:Label ID="lblAdjustReason" runat="server" />
开始时间 <asp:TextBox ID="txtdtStartTime" runat="server" />
系统操作 <asp:DropDownList ID="ddlSystemOperateID" runat="server" />
金额精度 <asp:TextBox ID="txtnMoneyPrecision" runat="server" />
<asp:RangeValidator ID="rgvMoneyPrecision" runat="server" ControlToValidate="txtnMoneyPrecision" Type="Integer" MinimumValue="0" MaximumValue="2147483647" ErrorMessage="金额精度必须是整数！" />
<asp:RequiredFieldValidator ID="rfvMoneyPrecision" runat="server" ControlToValidate="txtnMoneyPrecision" />
<asp:ValidationSummary ID="vds" runat="server" />
<asp:RangeValidator ID="rgvTimeInterval" runat="server" ControlToValidate="txtnTimeInterval" Type="Integer" MinimumValue="0" MaximumValue="2147483647" ErrorMessage="时间间隔必须是整数！" />
<asp:RangeValidator ID="rgvPaymentRatio" runat="server" ControlToValidate="txtdlPaymentRatio" Type="Double" MinimumValue="0" MaximumValue="100" ErrorMessage="付款比例应在0到100之间！" />
<asp:RangeValidator ID="rgvPaymentMoney" runat="server" ControlToValidate="txtdlPaymentMoney" Type="Double" MinimumValue="0" MaximumValue="999999999999" ErrorMessage="付款金额必须是金额！" />
<asp:Label ID="lblListName" runat="server" />
<asp:Label ID="lblTemplateName" runat="server" />
项目名称 <asp:TextBox ID="txtItemName" runat="server" />
其他收款 <asp:DropDownList ID="ddlMoneyInElse" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList>
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
