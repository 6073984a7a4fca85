<%@ Page Language="C#" AutoEventWireup="false" ClassName="OpportunityActionManage_aspx" Inherits="CALDETEC.Web.OpportunityManage.OpportunityActionManage" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<uc1:UCButtonList ID="MyUCButtonList" runat="server" />
<asp:DataGrid ID="dgdOpptAction" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nActionTemplateID" /><asp:BoundColumn DataField="sActionName" /><asp:BoundColumn DataField="sActionTopic" /><asp:ButtonColumn CommandName="Select" Text="Select" /></Columns></asp:DataGrid>
<asp:TextBox ID="txtsActionName" runat="server" />
<asp:TextBox ID="txtsStatus" runat="server" />
<asp:TextBox ID="txtnCompanyID" runat="server" />
<asp:TextBox ID="txtnUserID" runat="server" />
<asp:TextBox ID="txtnTemplateID" runat="server" />
<asp:TextBox ID="txtnTemplateUserID" runat="server" />
<asp:TextBox ID="txtnDependenceID" runat="server" />
<asp:Label ID="lblsActionTopic" runat="server" />
<asp:TextBox ID="txtsActionTopic" runat="server" />
<asp:Label ID="lblsActionDescription" runat="server" />
<asp:TextBox ID="txtsActionDescription" runat="server" />
<asp:Label ID="lblsActionScript" runat="server" />
<asp:TextBox ID="txtsActionScript" runat="server" />
<asp:TextBox ID="txtsHistoryCase" runat="server" />
<asp:TextBox ID="txtdtCreateDate" runat="server" />
<asp:Label ID="Label6" runat="server" />
<asp:TextBox ID="txtnCurDenType" runat="server" />
<asp:TextBox ID="txtnCurDenpendID" runat="server" />
<asp:TextBox ID="txtnActivitySatus" runat="server" />
<asp:TextBox ID="txtnDependenceTypeID" runat="server" />
<asp:Label ID="lblTotalAmount" runat="server" />
<asp:Label ID="lblCurAmount" runat="server" />
<asp:TextBox ID="txtTitle" runat="server" />
<asp:ImageButton ID="ibtQuery" runat="server" AlternateText="查询" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:RequiredFieldValidator ID="vreqTitle" runat="server" ControlToValidate="txtTitle" />
<asp:Label ID="lblActType" runat="server" />
<asp:DropDownList ID="ddlActType" DataTextField="sParameterValue" DataValueField="nID" runat="server" />
<asp:TextBox ID="txtOldURL" runat="server" />
<asp:TextBox ID="txtCurURL" runat="server" />
<asp:Image ID="Image5" runat="server" />
<asp:ImageButton ID="btnPage1" runat="server" AlternateText="机会阶段" />
<asp:Image ID="Image1" runat="server" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="返回" />
<asp:RequiredFieldValidator ID="vTitle" runat="server" ControlToValidate="txtTitle" />
</form>
</body>
</html>
