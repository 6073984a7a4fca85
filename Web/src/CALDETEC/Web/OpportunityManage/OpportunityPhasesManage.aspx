<%@ Page Language="C#" AutoEventWireup="false" ClassName="OpportunityPhasesManage_aspx" Inherits="CALDETEC.Web.OpportunityManage.OpportunityPhasesManage" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtnOpportunityPhaseID" style="display:none" runat="server" />
阶段名称 <asp:TextBox ID="txtsPhaseName" runat="server" />
阶段顺序 <asp:TextBox ID="txtnPhaseOrder" runat="server" />
阶段概率 <asp:TextBox ID="txtdlPhaseRate" runat="server" />
阶段描述 <asp:TextBox ID="txtsPhaseDescription" runat="server" />
<asp:TextBox ID="txtsStatus" style="display:none" runat="server" />
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<asp:TextBox ID="txtnUserID" style="display:none" runat="server" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtnOperator" style="display:none" runat="server" />
<uc1:UCButtonList ID="MyUCButtonList" runat="server" />
<div id="Div1" runat="server"></div>
创建日期 <asp:TextBox ID="txtdtCreateDate" runat="server" />
活动状态 <asp:TextBox ID="txtnActivityStatus" runat="server" />
<asp:TextBox ID="txtnCurProjectID" style="display:none" runat="server" />
<asp:Label ID="Label21" runat="server" />
<asp:Label ID="lblsPhaseName" runat="server" />
<asp:Label ID="lbldlPhaseRate" runat="server" />
<asp:Table ID="tblComment" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:Label ID="Label6" runat="server" />
<asp:RegularExpressionValidator ID="revSubrate" runat="server" ControlToValidate="txtdlPhaseRate" ValidationExpression="\d+(\.\d+)?" ErrorMessage="阶段概率必须是数字！" />
<asp:RequiredFieldValidator ID="vreqPhaseName" runat="server" ControlToValidate="txtsPhaseName" />
<asp:TextBox ID="txtOldURL" style="display:none" runat="server" />
<asp:TextBox ID="txtCurURL" style="display:none" runat="server" />
<asp:RangeValidator ID="vrngPhaseRate" runat="server" ControlToValidate="txtdlPhaseRate" Type="Double" MinimumValue="0" MaximumValue="100" ErrorMessage="阶段概率应在0到100之间！" />
<asp:Image ID="Image5" runat="server" />
<asp:ImageButton ID="btnPage1" runat="server" AlternateText="行动模板" />
<asp:Image ID="Image1" runat="server" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="行动模板" />
<asp:DataGrid ID="dgdOpportunity" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nOpportunityPhaseID" /><asp:BoundColumn DataField="sPhaseName" /><asp:BoundColumn DataField="dlPhaseRate" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
</form>
</body>
</html>
