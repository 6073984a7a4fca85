<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.MarketingManage.UCPriceManageLeft" %>
<asp:HyperLink ID="hpl1" runat="server" />
<asp:HyperLink ID="hpl2" runat="server" />
<asp:HyperLink ID="hpl3" runat="server" />
<asp:ImageButton ID="ibtPre" runat="server" />
<asp:ImageButton ID="ibtApply" runat="server" />
<asp:ImageButton ID="ibtOther" runat="server" />
<asp:ImageButton ID="ibtSave" runat="server" />
<asp:TextBox ID="txtnFixPricePlanID" runat="server" />
<asp:Panel ID="pnl1" runat="server" />
<asp:TextBox ID="txtnProjectID" runat="server" />
<asp:DataGrid ID="dgdHousePricePlan" runat="server" />
<asp:LinkButton ID="lbtClose" runat="server" />
<asp:TextBox ID="txtnBuidingID" runat="server" />
<div id="Div1" runat="server"></div>
<asp:HyperLink ID="hpl4" runat="server" />
<asp:TextBox ID="txtrReturn" runat="server" />
<asp:Panel ID="pnl2" runat="server" />
<div id="Div2" runat="server"></div>
<asp:TextBox ID="txtsFixPriceName" runat="server" />
<asp:ImageButton ID="ibtSubmit" runat="server" />
<asp:ImageButton ID="ibtCancel" runat="server" />
<asp:RequiredFieldValidator ID="rfvFixPricePlanName" runat="server" Visible="false" />
<asp:ValidationSummary ID="vds1" runat="server" />
