<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.OpportunityManage.InstanceEvaluate" %>
<asp:ImageButton ID="ImageButton1" runat="server" AlternateText="评估" />
参量 <asp:CheckBoxList ID="ChlPara" runat="server" AutoPostBack="true" />
<asp:DataList ID="DataList1" runat="server" />
<asp:Panel ID="Panel1" runat="server" />
<asp:LinkButton ID="lbtreturn" runat="server" Text="返回上级" />
