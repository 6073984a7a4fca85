<%@ Page Language="C#" AutoEventWireup="false" ClassName="MarketingSalesActDiscount_aspx" Inherits="CALDETEC.Web.MarketingManage.MarketingSalesActDiscount" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:LinkButton ID="lbtGeneralDis" runat="server" Text="常规折扣" />
<asp:LinkButton ID="lbtIdentityDis" runat="server" Text="身份折扣" />
<asp:LinkButton ID="lbtSalesActDis" runat="server" Text="促销折扣" />
<asp:Image ID="imgGeneral" runat="server" />
<asp:Label ID="lblDate" runat="server" />
<asp:Label ID="lblDiscount" runat="server" />
<asp:Image ID="imgSalesAct" runat="server" />
<asp:ImageButton ID="ibtAddRoon" runat="server" AlternateText="添加房间" />
<asp:ImageButton ID="ibtDelRoom" runat="server" AlternateText="删除房间" />
<asp:Panel ID="Panel1" runat="server" />
<asp:Panel ID="Panel2" runat="server" />
<asp:Panel ID="Panel3" runat="server" />
<asp:Image ID="imgIdentity" runat="server" />
<asp:ImageButton ID="ibtRoom" runat="server" AlternateText="房间折扣" />
<asp:ImageButton ID="ibtIdentity" runat="server" AlternateText="身份折扣" />
<asp:ImageButton ID="ibtPayment" runat="server" AlternateText="付款方式折扣" />
客户身份 <asp:CheckBoxList ID="cklstIdentity" DataValueField="nID" DataTextField="sParameterValue" runat="server" />
付款方式 <asp:CheckBoxList ID="cklstPayment" DataValueField="nTemplateID" DataTextField="sTemplateName" runat="server" />
结束日期 <asp:TextBox ID="txtEndDate" runat="server" />
开始日期 <asp:TextBox ID="txtStartDate" runat="server" />
折扣 <asp:TextBox ID="txtDiscount" runat="server" />
<asp:TextBox ID="txtnDiscountID" style="display:none" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:RangeValidator ID="vranStartDate" runat="server" ControlToValidate="txtStartDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="开始日期不是有效的日期！" />
<asp:RangeValidator ID="vranEndDate" runat="server" ControlToValidate="txtEndDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="结束日期不是有效的日期！" />
<asp:RegularExpressionValidator ID="vnumDiscount" runat="server" ControlToValidate="txtDiscount" ValidationExpression="\d+(\.\d+)?" ErrorMessage="折扣必须是数字！" />
<asp:TextBox ID="txtNewIdenlst" style="display:none" runat="server" />
<asp:TextBox ID="txtOldIdenlst" style="display:none" runat="server" />
<asp:TextBox ID="txtIDIdenlst" style="display:none" runat="server" />
<asp:ImageButton ID="ibtSaveIdenEntity" runat="server" AlternateText="保存身份折扣" />
<asp:ImageButton ID="ibtSavePmtEntity" runat="server" AlternateText="保存付款方式折扣" />
<asp:TextBox ID="txtNewPmtlst" style="display:none" runat="server" />
<asp:TextBox ID="txtOldPmtlst" style="display:none" runat="server" />
<asp:TextBox ID="txtIDPmtlst" style="display:none" runat="server" />
<asp:Panel ID="pnlRoom" runat="server" />
<asp:Panel ID="pnlIden" runat="server" />
<asp:Panel ID="pnlPayment" runat="server" />
<asp:DataGrid ID="dgdRoom" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nID" /><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="sDiscountEntityTypeName" /><asp:BoundColumn DataField="sDiscountEntityName" /></Columns></asp:DataGrid>
<asp:Label ID="Label1" runat="server" />
<asp:Label ID="Label2" runat="server" />
<asp:Label ID="Label3" runat="server" />
<asp:Label ID="Label4" runat="server" />
<asp:Label ID="Label6" runat="server" />
启用 <asp:RadioButton ID="rbUse" runat="server" />
不启用 <asp:RadioButton ID="rbNo" runat="server" />
<asp:Label ID="Label5" runat="server" />
销售活动 <asp:DropDownList ID="ddlSalesAct" DataValueField="nMarkingActivityID" DataTextField="sMarkingActivityTopic" runat="server" />
标题 <asp:TextBox ID="txtTitle" runat="server" />
原因 <asp:TextBox ID="txtReson" runat="server" />
备注 <asp:TextBox ID="txtRemark" runat="server" />
<asp:DataGrid ID="dgdSalesActDis" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nDiscountID" /><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="sDiscountName" /><asp:BoundColumn DataField="dlDiscount" /><asp:BoundColumn DataField="dtStartTime" /><asp:BoundColumn DataField="dtFinishTime" /></Columns></asp:DataGrid>
项目 <asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
公司 <asp:DropDownList ID="ddlCompany" runat="server" AutoPostBack="true" />
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<uc1:UCButtonList ID="MyUCButtonList" runat="server" />
</form>
</body>
</html>
