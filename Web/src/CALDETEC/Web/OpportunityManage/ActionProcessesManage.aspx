<%@ Page Language="C#" AutoEventWireup="false" ClassName="ActionProcessesManage_aspx" Inherits="CALDETEC.Web.OpportunityManage.ActionProcessesManage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblsFeedbackMind" runat="server" />
反馈意见 <asp:TextBox ID="txtsFeedbackMind" runat="server" />
<asp:Label ID="lbldlSubjectiveRate" runat="server" />
主观概率 <asp:TextBox ID="txtdlSubjectiveRate" runat="server" />
<asp:Label ID="lblnPhaseStatus" runat="server" />
<asp:DataGrid ID="dgdCustomerAct" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nActionProcessID" /><asp:BoundColumn DataField="sActionTemplateName" /><asp:BoundColumn DataField="sGroupName" /><asp:BoundColumn DataField="sActionTemplateType" /><asp:BoundColumn DataField="sActionName" /><asp:BoundColumn DataField="nSuccessContact" /><asp:BoundColumn DataField="nFinishStatus" /><asp:BoundColumn DataField="nActionTemplateID" /><asp:ButtonColumn CommandName="Select" Text="Select" /></Columns></asp:DataGrid>
<asp:TextBox ID="txtStatus" style="display:none" runat="server" />
<asp:Button ID="btnCancel" runat="server" Text="取消" />
机会阶段 <asp:DropDownList ID="ddlPhaseID" DataTextField="sPhaseName" DataValueField="nOpportunityPhaseID" runat="server" />
<asp:TextBox ID="Textbox5" style="display:none" runat="server" />
<asp:Label ID="lblTitle" runat="server" />
<asp:Table ID="tblComment" runat="server" />
<asp:ImageButton ID="ibtMantance" runat="server" AlternateText="维护客户" />
<asp:ImageButton ID="ibtConfirm" runat="server" AlternateText="确定" />
<asp:Label ID="Label1" runat="server" />
继续执行 <asp:RadioButton ID="rbtContinue" GroupName="Finish" runat="server" />
已完成 <asp:RadioButton ID="rbtFinished" GroupName="Finish" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:RegularExpressionValidator ID="revSubrate" runat="server" ControlToValidate="txtdlSubjectiveRate" ValidationExpression="\d+(\.\d+)?" ErrorMessage="主观概率必须是数字！" />
<asp:Label ID="lblSuceed" runat="server" />
联系未成功 <asp:RadioButton ID="rbSucno" GroupName="Succeed" runat="server" />
联系成功 <asp:RadioButton ID="rbSuced" GroupName="Succeed" runat="server" />
<asp:Button ID="Button1" runat="server" Text="刷新" />
<asp:HyperLink ID="lbtReturn" runat="server" Text="返回" />
<asp:Label ID="Label2" runat="server" />
推进未成功 <asp:RadioButton ID="rbtprsno" GroupName="Press" runat="server" />
推进成功 <asp:RadioButton ID="rbtprssuc" GroupName="Press" runat="server" />
<asp:TextBox ID="txtnActionProcessID" style="display:none" runat="server" />
<asp:TextBox ID="txtCurProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtO2CID" style="display:none" runat="server" />
<asp:TextBox ID="txtGroupID" style="display:none" runat="server" />
<asp:TextBox ID="txtCustomerID" style="display:none" runat="server" />
<asp:TextBox ID="txtCurGroupID" style="display:none" runat="server" />
<asp:TextBox ID="txtCurURL" style="display:none" runat="server" />
<asp:TextBox ID="txtOldURL" style="display:none" runat="server" />
总结 <asp:TextBox ID="txtSumUp" runat="server" />
<asp:ImageButton ID="ibtSaveSumup" runat="server" AlternateText="保存总结" />
<asp:Label ID="lblSumup" runat="server" />
机会组状态 <asp:RadioButtonList ID="RblGroupState" runat="server"><asp:ListItem Value="3">执行中</asp:ListItem><asp:ListItem Value="10">已完成</asp:ListItem></asp:RadioButtonList>
<asp:DataGrid ID="dgdActProcess" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nCustomerID" /><asp:BoundColumn DataField="sCustomerName" /><asp:BoundColumn DataField="dlSubjectiveRate" /><asp:ButtonColumn CommandName="Select" Text="Select" /></Columns></asp:DataGrid>
<asp:Button ID="Button2" runat="server" Text="刷新" />
</form>
</body>
</html>
