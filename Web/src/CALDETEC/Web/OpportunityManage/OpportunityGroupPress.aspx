<%@ Page Language="C#" AutoEventWireup="false" ClassName="OpportunityGroupPress_aspx" Inherits="CALDETEC.Web.OpportunityManage.OpportunityGroupPress" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtnActionProcessID" style="display:none" runat="server" />
<asp:TextBox ID="txtCurProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtO2CID" style="display:none" runat="server" />
<asp:TextBox ID="txtGroupID" style="display:none" runat="server" />
<asp:TextBox ID="txtCustomerID" style="display:none" runat="server" />
<asp:TextBox ID="txtCurGroupID" style="display:none" runat="server" />
<asp:TextBox ID="txtCurURL" style="display:none" runat="server" />
<asp:TextBox ID="txtOldURL" style="display:none" runat="server" />
<asp:DataGrid ID="dgdActProcess" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nCustomerID" /><asp:BoundColumn DataField="sCustomerName" /><asp:BoundColumn DataField="sTelephone" /><asp:BoundColumn DataField="dtContactDate" /><asp:BoundColumn DataField="sCustomerOpportynityName" /><asp:BoundColumn DataField="dlSubjectiveRate" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
<asp:Label ID="lbldlSubjectiveRate" runat="server" />
主观概率 <asp:TextBox ID="txtdlSubjectiveRate" runat="server" />
<asp:RegularExpressionValidator ID="revSubrate" runat="server" ControlToValidate="txtdlSubjectiveRate" ValidationExpression="\d+(\.\d+)?" ErrorMessage="主观概率必须是数字！" />
<asp:Label ID="lblnPhaseStatus" runat="server" />
机会阶段 <asp:DropDownList ID="ddlPhaseID" DataTextField="sPhaseName" DataValueField="nOpportunityPhaseID" runat="server" />
<asp:Label ID="lblTitle" runat="server" />
<asp:Table ID="tblComment" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:ImageButton ID="ibtMantance" runat="server" AlternateText="维护机会组" />
<asp:Label ID="lblsFeedbackMind" runat="server" />
反馈意见 <asp:TextBox ID="txtsFeedbackMind" runat="server" />
<asp:Label ID="lblSuceed" runat="server" />
联系未成功 <asp:RadioButton ID="rbSucno" GroupName="Succeed" runat="server" />
联系成功 <asp:RadioButton ID="rbSuced" GroupName="Succeed" runat="server" />
<asp:Label ID="Label1" runat="server" />
继续执行 <asp:RadioButton ID="rbtContinue" GroupName="Finish" runat="server" />
已完成 <asp:RadioButton ID="rbtFinished" GroupName="Finish" runat="server" />
<asp:Label ID="Label2" runat="server" />
推进未成功 <asp:RadioButton ID="rbtprsno" GroupName="Press" runat="server" />
推进成功 <asp:RadioButton ID="rbtprssuc" GroupName="Press" runat="server" />
<asp:ImageButton ID="ibtConfirm" runat="server" AlternateText="确定" />
<asp:Panel ID="pnlGroupCust" runat="server" />
<asp:Label ID="Label4" runat="server" />
<asp:Panel ID="pnlGroupData" runat="server" />
<asp:ImageButton ID="ibtCustomerData" runat="server" AlternateText="客户资料" />
<asp:ImageButton ID="ibtCustomerConnection" runat="server" AlternateText="联系方式" />
<asp:ImageButton ID="ibtCustomerEvent" runat="server" AlternateText="客户事件" />
<asp:ImageButton ID="ibtCustomerAction" runat="server" AlternateText="客户行动" />
<asp:ImageButton ID="ibtCustomerFamily" runat="server" AlternateText="家庭结构" />
<asp:ImageButton ID="ibtCustomerProfession" runat="server" AlternateText="职业信息" />
<asp:ImageButton ID="ibtCustomerCognition" runat="server" AlternateText="认知途径" />
<asp:ImageButton ID="ibtCustomerPurchase" runat="server" AlternateText="购房偏好" />
<asp:ImageButton ID="ibtCustomerQuestionnaire" runat="server" AlternateText="问卷调查" />
<asp:ImageButton ID="ibtCustomerOpportunityInfo" runat="server" AlternateText="机会信息" />
<asp:ImageButton ID="ibtElse" runat="server" AlternateText="其他" />
<asp:Label ID="lblListFrame" runat="server" />
<asp:TextBox ID="txtnCurCompanyID" style="display:none" runat="server" />
<asp:TextBox ID="txtnCurProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtnCurCustID" style="display:none" runat="server" />
<asp:ImageButton ID="ibtProcess" runat="server" AlternateText="机会组资料" />
<asp:ImageButton ID="ibtCust" runat="server" AlternateText="机会组客户" />
<asp:Panel ID="pnlButton" runat="server" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="刷新" />
<asp:TextBox ID="txtsCurNo" style="display:none" runat="server" />
<asp:DataGrid ID="dgdCustomerAct" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nActionProcessID" /><asp:BoundColumn DataField="sActionTemplateName" /><asp:BoundColumn DataField="sGroupName" /><asp:BoundColumn DataField="sActionTemplateType" /><asp:BoundColumn DataField="sActionName" /><asp:BoundColumn DataField="nSuccessContact" /><asp:BoundColumn DataField="nFinishStatus" /><asp:BoundColumn DataField="nActionTemplateID" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
</form>
</body>
</html>
