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
<asp:DataGrid ID="dgdHousePricePlan" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nFixPricePlanMasterID" /><asp:BoundColumn DataField="nAllotEntityID" /><asp:BoundColumn DataField="sFixPricePlanMasterName" /><asp:BoundColumn DataField="dlBasePrice" /><asp:BoundColumn DataField="nActivityStatus" /><asp:BoundColumn DataField="dtUpdateDate" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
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
<asp:RequiredFieldValidator ID="rfvFixPricePlanName" runat="server" ControlToValidate="txtsFixPriceName" ErrorMessage="定价方案名称不能为空！" />
<asp:ValidationSummary ID="vds1" runat="server" />
