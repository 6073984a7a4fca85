<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.ProjectSetting.PaymentTemplate.UCPaymentListTemplate" %>
<asp:TextBox ID="txtnTemplateID" runat="server" />
<asp:DataGrid ID="dgdPaymentListTemplate" runat="server" />
