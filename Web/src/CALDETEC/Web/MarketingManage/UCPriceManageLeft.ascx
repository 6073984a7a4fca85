<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.MarketingManage.UCPriceManageLeft" %>
<asp:HyperLink ID="hpl1" runat="server" Text="房价计算" />
<asp:HyperLink ID="hpl2" runat="server" Text="项目价格统计" />
<asp:HyperLink ID="hpl3" runat="server" Text="楼栋价格统计" />
<asp:ImageButton ID="ibtPre" runat="server" AlternateText="上一步" />
<asp:ImageButton ID="ibtApply" runat="server" AlternateText="应用方案" />
<asp:ImageButton ID="ibtOther" runat="server" AlternateText="其他方案" />
<asp:ImageButton ID="ibtSave" runat="server" AlternateText="保存方案" />
<asp:TextBox ID="txtnFixPricePlanID" style="display:none" runat="server" />
<asp:Panel ID="pnl1" runat="server" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<asp:DataGrid ID="dgdHousePricePlan" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nFixPricePlanMasterID" /><asp:BoundColumn DataField="nAllotEntityID" /><asp:BoundColumn DataField="sFixPricePlanMasterName" /><asp:BoundColumn DataField="dlBasePrice" /><asp:BoundColumn DataField="nActivityStatus" /><asp:BoundColumn DataField="dtUpdateDate" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
<asp:LinkButton ID="lbtClose" runat="server" Text="关闭" />
<asp:TextBox ID="txtnBuidingID" style="display:none" runat="server" />
<div id="Div1" runat="server"></div>
<asp:HyperLink ID="hpl4" runat="server" Text="房价表说明" />
<asp:TextBox ID="txtrReturn" style="display:none" runat="server" />
<asp:Panel ID="pnl2" runat="server" />
<div id="Div2" runat="server"></div>
定价方案名称 <asp:TextBox ID="txtsFixPriceName" runat="server" />
<asp:ImageButton ID="ibtSubmit" runat="server" AlternateText="确定" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="取消" />
<asp:RequiredFieldValidator ID="rfvFixPricePlanName" runat="server" ControlToValidate="txtsFixPriceName" ErrorMessage="定价方案名称不能为空！" />
<asp:ValidationSummary ID="vds1" runat="server" />
