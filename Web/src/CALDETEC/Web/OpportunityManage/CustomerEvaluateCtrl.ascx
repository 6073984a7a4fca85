<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.OpportunityManage.CustomerEvaluateCtrl" %>
<asp:ImageButton ID="Imagebutton2" runat="server" AlternateText="客户属性" />
参量 <asp:CheckBoxList ID="ChlPara" runat="server" AutoPostBack="true" />
<asp:Image ID="Image1" runat="server" />
<asp:ImageButton ID="ImageButton1" runat="server" AlternateText="评估" />
<asp:DataList ID="DataList1" runat="server" />
