<%@ Page Language="C#" AutoEventWireup="false" ClassName="OpportunityActionManage_aspx" Inherits="CALDETEC.Web.OpportunityManage.OpportunityActionManage" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<uc1:UCButtonList ID="MyUCButtonList" runat="server" />
<asp:DataGrid ID="dgdOpptAction" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nActionTemplateID" /><asp:BoundColumn DataField="sActionName" /><asp:BoundColumn DataField="sActionTopic" /><asp:ButtonColumn CommandName="Select" Text="Select" /></Columns></asp:DataGrid>
行动名称 <asp:TextBox ID="txtsActionName" runat="server" />
<asp:TextBox ID="txtsStatus" style="display:none" runat="server" />
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<asp:TextBox ID="txtnUserID" style="display:none" runat="server" />
<asp:TextBox ID="txtnTemplateID" style="display:none" runat="server" />
<asp:TextBox ID="txtnTemplateUserID" style="display:none" runat="server" />
<asp:TextBox ID="txtnDependenceID" style="display:none" runat="server" />
<asp:Label ID="lblsActionTopic" runat="server" />
行动主题 <asp:TextBox ID="txtsActionTopic" runat="server" />
<asp:Label ID="lblsActionDescription" runat="server" />
行动描述 <asp:TextBox ID="txtsActionDescription" runat="server" />
<asp:Label ID="lblsActionScript" runat="server" />
行动脚本 <asp:TextBox ID="txtsActionScript" runat="server" />
历史案例 <asp:TextBox ID="txtsHistoryCase" runat="server" />
创建日期 <asp:TextBox ID="txtdtCreateDate" runat="server" />
<asp:Label ID="Label6" runat="server" />
<asp:TextBox ID="txtnCurDenType" style="display:none" runat="server" />
<asp:TextBox ID="txtnCurDenpendID" style="display:none" runat="server" />
<asp:TextBox ID="txtnActivitySatus" style="display:none" runat="server" />
<asp:TextBox ID="txtnDependenceTypeID" style="display:none" runat="server" />
<asp:Label ID="lblTotalAmount" runat="server" />
<asp:Label ID="lblCurAmount" runat="server" />
标题 <asp:TextBox ID="txtTitle" runat="server" />
<asp:ImageButton ID="ibtQuery" runat="server" AlternateText="查询" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:RequiredFieldValidator ID="vreqTitle" runat="server" ControlToValidate="txtTitle" />
<asp:Label ID="lblActType" runat="server" />
行动类型 <asp:DropDownList ID="ddlActType" DataTextField="sParameterValue" DataValueField="nID" runat="server" />
<asp:TextBox ID="txtOldURL" style="display:none" runat="server" />
<asp:TextBox ID="txtCurURL" style="display:none" runat="server" />
<asp:Image ID="Image5" runat="server" />
<asp:ImageButton ID="btnPage1" runat="server" AlternateText="机会阶段" />
<asp:Image ID="Image1" runat="server" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="返回" />
<asp:RequiredFieldValidator ID="vTitle" runat="server" ControlToValidate="txtTitle" />
</form>
</body>
</html>
