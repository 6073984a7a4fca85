<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.ProjectSetting.PaymentTemplate.UCPaymentTemplateAnjie" %>
<asp:DropDownList ID="ddlBank" runat="server" />
<asp:RadioButton ID="rbtFirstPeriodRatio" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="ddlFirstPeriodRatio" runat="server" />
<asp:RadioButton ID="rbtFirstPeriodMoney" runat="server" AutoPostBack="true" />
<asp:TextBox ID="txtdlFirstPeriodMoney" runat="server" />
<asp:RadioButton ID="rbtYear" runat="server" AutoPostBack="true" />
<asp:RadioButton ID="rbtPeriod" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="ddlBankTakeRatio" runat="server" />
<asp:DropDownList ID="ddlPeriod" runat="server" />
<asp:TextBox ID="txtdlBankTakeMonthInterestRate" runat="server" />
<asp:DropDownList ID="ddlYear1" runat="server" />
<asp:DropDownList ID="ddlPeriod1" runat="server" />
<asp:TextBox ID="txtdlInnerTakeMonthInterestRate" runat="server" />
<asp:RadioButtonList ID="rblCountMethod" runat="server" />
<asp:DropDownList ID="ddlMonthsOfYear" runat="server" />
<asp:TextBox ID="txtdlMoneyPrecision" runat="server" />
<asp:RangeValidator ID="rgvMoneyPrecision" runat="server" ControlToValidate="txtdlMoneyPrecision" Type="Integer" MinimumValue="0" MaximumValue="2147483647" ErrorMessage="金额精度必须是整数！" />
<asp:TextBox ID="txtnTemplateID" runat="server" />
<asp:TextBox ID="txtsTemplateType" runat="server" />
<asp:TextBox ID="txtnCompanyID" runat="server" />
<asp:TextBox ID="txtnProjectID" runat="server" />
<asp:TextBox ID="txtsTemplateName" runat="server" />
<asp:DropDownList ID="ddlInnerTakeRatio" runat="server" />
<asp:TextBox ID="txtSaveStatus" runat="server" />
<asp:DropDownList ID="ddlYear" runat="server" />
