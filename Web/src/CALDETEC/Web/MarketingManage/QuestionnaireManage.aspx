<%@ Page Language="C#" AutoEventWireup="false" ClassName="QuestionnaireManage_aspx" Inherits="CALDETEC.Web.MarketingManage.QuestionnaireManage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="ibtInsert" runat="server" AlternateText="新增" />
<asp:ImageButton ID="ibtCopy" runat="server" AlternateText="复制" />
<asp:ImageButton ID="ibtModify" runat="server" AlternateText="修改" />
<asp:ImageButton ID="ibtDelete" runat="server" AlternateText="删除" />
<div id="Div1" runat="server"></div>
<asp:Label ID="lblBusinessType" runat="server" />
<asp:Label ID="lblQuestionType" runat="server" />
创建开始日期 <asp:TextBox ID="txtCreateDateStart" runat="server" />
创建结束日期 <asp:TextBox ID="txtCreateDateEnd" runat="server" />
业务类型 <asp:DropDownList ID="ddlBusinessType" runat="server" />
问题类型 <asp:DropDownList ID="ddlQuestionType" runat="server"><asp:ListItem Value="1">单选</asp:ListItem><asp:ListItem Value="2">多选</asp:ListItem></asp:DropDownList>
<asp:Label ID="lblCreateDateStart" runat="server" />
<asp:Label ID="lblCreateDateEnd" runat="server" />
<asp:ImageButton ID="ibtSearch" runat="server" AlternateText="查询" />
<asp:DataGrid ID="dgdQuestions" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nQuestionID" /><asp:ButtonColumn CommandName="Select" DataTextField="sQuestionText" /><asp:BoundColumn DataField="nOrderNo" /><asp:BoundColumn DataField="dtCreateDate" /></Columns></asp:DataGrid>
<asp:ValidationSummary ID="vds" runat="server" />
<asp:TextBox ID="txtnQuestionID" style="display:none" runat="server" />
<asp:Label ID="lblQuestionText" runat="server" />
<asp:Label ID="lblCreateDateRange" runat="server" />
<asp:Label ID="lblCreateDate" runat="server" />
<asp:TextBox ID="txtQuestionType" style="display:none" runat="server" />
<asp:TextBox ID="txtBusinessType" style="display:none" runat="server" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<asp:Label ID="lblOrderNo" runat="server" />
序号 <asp:TextBox ID="txtOrderNo" runat="server" />
创建日期 <asp:TextBox ID="txtCreateDate" runat="server" />
问题内容 <asp:TextBox ID="txtQuextionText" runat="server" />
<asp:Panel ID="pnlQustion" runat="server" />
<asp:ImageButton ID="ibtSave" runat="server" AlternateText="保存" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="取消" />
<asp:TextBox ID="txtSaveStatus" style="display:none" runat="server" />
<asp:RequiredFieldValidator ID="rfvQuextionText" runat="server" ControlToValidate="txtQuextionText" />
<asp:RangeValidator ID="rgvOrderNO" runat="server" ControlToValidate="txtOrderNo" Type="Integer" MinimumValue="0" MaximumValue="2147483647" ErrorMessage="序号必须是整数！" />
<asp:RangeValidator ID="rgvCreateDate" runat="server" ControlToValidate="txtCreateDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="创建日期不是有效的日期！" />
<asp:Panel ID="pnlAnswerOption" runat="server">
<asp:DataGrid ID="dgdAnswerOption" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nOptionID" ReadOnly="true" /><asp:BoundColumn DataField="sOptionText" /><asp:TemplateColumn><ItemTemplate>选中 <asp:CheckBox ID="chkChecked" runat="server" /></ItemTemplate></asp:TemplateColumn><asp:EditCommandColumn EditText="编辑" UpdateText="保存" CancelText="取消" /><asp:TemplateColumn><ItemTemplate><asp:LinkButton runat="server" CommandName="Delete" Text="删除" CausesValidation="false" /></ItemTemplate></asp:TemplateColumn></Columns></asp:DataGrid>
<asp:LinkButton ID="lbtInsert" runat="server" Text="添加选项" />
选择 <asp:CheckBox ID="chkData" runat="server" />
选项内容 <asp:TextBox ID="txtsOptionText" runat="server" />
<asp:RequiredFieldValidator ID="rfvOptionText" runat="server" ControlToValidate="txtsOptionText" />
</asp:Panel>
<asp:HyperLink ID="hplQuestionnaireCreate" runat="server" Text="问卷管理" />
问题 <asp:RadioButtonList ID="rblQuestion" runat="server" AutoPostBack="true"><asp:ListItem Selected="True" Value="0">题目维护</asp:ListItem><asp:ListItem Value="1">问卷生成</asp:ListItem></asp:RadioButtonList>
<div id="Div2" runat="server"></div>
</form>
</body>
</html>
