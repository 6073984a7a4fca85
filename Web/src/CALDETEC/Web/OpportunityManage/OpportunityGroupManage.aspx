<%@ Page Language="C#" AutoEventWireup="false" ClassName="OpportunityGroupManage_aspx" Inherits="CALDETEC.Web.OpportunityManage.OpportunityGroupManage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Image ID="Image5" runat="server" />
<asp:ImageButton ID="btnPage1" runat="server" AlternateText="机会组资料" />
<asp:Panel ID="pnlGroupData" runat="server" />
<asp:Panel ID="pnlGroupCust" runat="server" />
<asp:Panel ID="pnlGroupAct" runat="server" />
<asp:ImageButton ID="ibtSave" runat="server" AlternateText="保存" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="取消" />
<asp:Label ID="lblsGroupName" runat="server" />
机会组名称 <asp:TextBox ID="txtsGroupName" runat="server" />
<asp:Label ID="Label6" runat="server" />
<asp:Label ID="lblMarketAct" runat="server" />
营销活动 <asp:DropDownList ID="ddlMarketing" DataTextField="sMarkingActivityTopic" DataValueField="nMarkingActivityID" runat="server" />
<asp:Label ID="lbldtPlanBeginDate" runat="server" />
计划开始日期 <asp:TextBox ID="txtdtPlanBeginDate" runat="server" />
<asp:Label ID="lbldtPlanFinishDate" runat="server" />
计划完成日期 <asp:TextBox ID="txtdtPlanFinishDate" runat="server" />
<asp:Label ID="lblsGroupDescription" runat="server" />
机会组描述 <asp:TextBox ID="txtsGroupDescription" runat="server" />
<asp:Label ID="Label3" runat="server" />
<asp:TextBox ID="txtnFinishStatus" style="display:none" runat="server" />
<asp:Label ID="Label1" runat="server" />
客户描述 <asp:TextBox ID="txtsCustDescription" runat="server" />
<asp:Label ID="Label2" runat="server" />
机会总结 <asp:TextBox ID="txtsGroupSumUP" runat="server" />
<asp:DataGrid ID="dgdGroupCust" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nCustomerID" /><asp:BoundColumn DataField="sName" /><asp:TemplateColumn><ItemTemplate>选择客户 <asp:CheckBox ID="chkData2" runat="server" /></ItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="sFirstTelephone" /></Columns></asp:DataGrid>
<asp:ImageButton ID="ibtCustomerData2" runat="server" AlternateText="客户资料" />
<asp:ImageButton ID="ibtCustomerConnection2" runat="server" AlternateText="联系方式" />
<asp:ImageButton ID="ibtCustomerEvent2" runat="server" AlternateText="客户事件" />
<asp:ImageButton ID="ibtCustomerAction2" runat="server" AlternateText="客户行动" />
<asp:ImageButton ID="ibtCustomerFamily2" runat="server" AlternateText="家庭结构" />
<asp:ImageButton ID="ibtCustomerProfession2" runat="server" AlternateText="职业信息" />
<asp:ImageButton ID="ibtCustomerCognition2" runat="server" AlternateText="认知途径" />
<asp:ImageButton ID="ibtCustomerPurchase2" runat="server" AlternateText="购房偏好" />
<asp:ImageButton ID="ibtCustomerQuestionnaire2" runat="server" AlternateText="问卷调查" />
<asp:ImageButton ID="ibtCustomerOpportunityInfo2" runat="server" AlternateText="机会信息" />
<asp:ImageButton ID="ibtElse" runat="server" AlternateText="其他" />
<asp:Label ID="lblListFrame2" runat="server" />
<asp:ImageButton ID="ibtAddCust" runat="server" AlternateText="添加客户" />
<asp:ImageButton ID="ibtDelCust" runat="server" AlternateText="删除客户" />
<asp:DataGrid ID="dgdOpptAction" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nActionTemplateID" /><asp:BoundColumn DataField="sActionName" /><asp:TemplateColumn><ItemTemplate>选择行动 <asp:CheckBox ID="chkData" runat="server" /></ItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="sActionTopic" /></Columns></asp:DataGrid>
<asp:TextBox ID="txtnCurUserID" style="display:none" runat="server" />
<asp:TextBox ID="txtnCurDependID" style="display:none" runat="server" />
<asp:TextBox ID="txtnCurCompanyID" style="display:none" runat="server" />
<asp:TextBox ID="txtnCurProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtnGroupID" style="display:none" runat="server" />
<asp:TextBox ID="txtCurURL" style="display:none" runat="server" />
<asp:TextBox ID="txtOldURL" style="display:none" runat="server" />
<asp:TextBox ID="txtnPageType" style="display:none" runat="server" />
<asp:TextBox ID="txtnTemplateID" style="display:none" runat="server" />
<asp:ImageButton ID="btnPage2" runat="server" AlternateText="机会组客户" />
<asp:ImageButton ID="btnPage3" runat="server" AlternateText="机会组行动" />
<asp:ImageButton ID="btnPage4" runat="server" AlternateText="机会组评估" />
已选客户 <asp:ListBox ID="lstCust" runat="server" />
<asp:RequiredFieldValidator ID="rfvActionName" runat="server" Visible="false" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
已选行动 <asp:ListBox ID="lstAct" runat="server" />
<asp:TextBox ID="txtnCustomerID" style="display:none" runat="server" />
<asp:TextBox ID="txtnCurCustID" style="display:none" runat="server" />
<asp:LinkButton ID="lnkPageGroupData" runat="server" Text="机会组资料" />
<asp:LinkButton ID="lnkPageGroupCust" runat="server" Text="机会组客户" />
<asp:LinkButton ID="lnkPageGroupAct" runat="server" Text="机会组行动" />
<asp:TextBox ID="txtQryStatus" style="display:none" runat="server" />
<asp:Image ID="Image1" runat="server" />
<asp:Image ID="Image2" runat="server" />
<asp:Image ID="Image3" runat="server" />
<asp:TextBox ID="txtReturnType" style="display:none" runat="server" />
<asp:LinkButton ID="lnkbtnGroup" runat="server" Text="机会组" />
<asp:Label ID="Label4" runat="server" />
关联营销活动 <asp:CheckBox ID="chkMarketAct" runat="server" AutoPostBack="true" />
<asp:TextBox ID="txtsCurNo" style="display:none" runat="server" />
<asp:TextBox ID="txtSpell2" style="display:none" runat="server" />
</form>
</body>
</html>
