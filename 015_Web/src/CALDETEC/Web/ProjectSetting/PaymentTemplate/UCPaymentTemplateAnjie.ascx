<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.ProjectSetting.PaymentTemplate.UCPaymentTemplateAnjie" %>
银行 <asp:DropDownList ID="ddlBank" runat="server" />
按首期比例 <asp:RadioButton ID="rbtFirstPeriodRatio" runat="server" AutoPostBack="true" />
首期比例 <asp:DropDownList ID="ddlFirstPeriodRatio" runat="server" />
按首期金额 <asp:RadioButton ID="rbtFirstPeriodMoney" runat="server" AutoPostBack="true" />
首期金额 <asp:TextBox ID="txtdlFirstPeriodMoney" runat="server" />
按年限 <asp:RadioButton ID="rbtYear" runat="server" AutoPostBack="true" />
按期数 <asp:RadioButton ID="rbtPeriod" runat="server" AutoPostBack="true" />
银行按揭成数 <asp:DropDownList ID="ddlBankTakeRatio" runat="server" />
银行按揭期数 <asp:DropDownList ID="ddlPeriod" runat="server" />
银行按揭月利率 <asp:TextBox ID="txtdlBankTakeMonthInterestRate" runat="server" />
内部按揭年限 <asp:DropDownList ID="ddlYear1" runat="server" />
内部按揭期数 <asp:DropDownList ID="ddlPeriod1" runat="server" />
内部按揭月利率 <asp:TextBox ID="txtdlInnerTakeMonthInterestRate" runat="server" />
计算方式 <asp:RadioButtonList ID="rblCountMethod" runat="server" />
月份 <asp:DropDownList ID="ddlMonthsOfYear" runat="server" />
金额精度 <asp:TextBox ID="txtdlMoneyPrecision" runat="server" />
<asp:RangeValidator ID="rgvMoneyPrecision" runat="server" ControlToValidate="txtdlMoneyPrecision" Type="Integer" MinimumValue="0" MaximumValue="2147483647" ErrorMessage="金额精度必须是整数！" />
<asp:TextBox ID="txtnTemplateID" style="display:none" runat="server" />
<asp:TextBox ID="txtsTemplateType" style="display:none" runat="server" />
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
模板名称 <asp:TextBox ID="txtsTemplateName" runat="server" />
内部按揭成数 <asp:DropDownList ID="ddlInnerTakeRatio" runat="server" />
<asp:TextBox ID="txtSaveStatus" style="display:none" runat="server" />
银行按揭年限 <asp:DropDownList ID="ddlYear" runat="server" />
