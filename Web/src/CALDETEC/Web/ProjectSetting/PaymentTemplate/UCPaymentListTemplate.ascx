<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.ProjectSetting.PaymentTemplate.UCPaymentListTemplate" %>
<asp:TextBox ID="txtnTemplateID" style="display:none" runat="server" />
<asp:DataGrid ID="dgdPaymentListTemplate" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nTemplateItemID" /><asp:BoundColumn DataField="nTemplateID" /><asp:BoundColumn DataField="sItemName" /><asp:BoundColumn DataField="dlPaymentRatio" /><asp:BoundColumn DataField="dlPaymentMoney" /><asp:ButtonColumn CommandName="Select" Text="Select" /></Columns></asp:DataGrid>
