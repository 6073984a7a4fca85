<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.OpportunityManage.CustomerEvaluateCtrl" %>
<asp:ImageButton ID="Imagebutton2" runat="server" />
<asp:CheckBoxList ID="ChlPara" runat="server" AutoPostBack="true" />
<asp:Image ID="Image1" runat="server" />
<asp:ImageButton ID="ImageButton1" runat="server" />
<asp:DataList ID="DataList1" runat="server" />
