<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.OpportunityManage.OpportunityEvaluateCtrl" %>
<asp:ImageButton ID="ImageButton1" runat="server" AlternateText="保存" />
机会组状态 <asp:RadioButtonList ID="RblGroupState" runat="server"><asp:ListItem Value="3">执行中</asp:ListItem><asp:ListItem Value="10">已完成</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="Label1" runat="server" />
机会总结 <asp:TextBox ID="TextBox1" runat="server" />
<asp:Panel ID="Panel6" runat="server" />
