<%@ Page Language="C#" AutoEventWireup="false" ClassName="QuestionnaireCreate_aspx" Inherits="CALDETEC.Web.MarketingManage.QuestionnaireCreate" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblBusinessType" runat="server" />
业务类型 <asp:DropDownList ID="ddlBusinessType" runat="server" />
<asp:Label ID="lblCreateDateRange" runat="server" />
<asp:Label ID="lblCreateDateStart" runat="server" />
<asp:Label ID="lblCreateDateEnd" runat="server" />
<asp:ImageButton ID="ibtSearch" runat="server" AlternateText="查询" />
<asp:ValidationSummary ID="vds" runat="server" />
<asp:TextBox ID="txtBusinessType" style="display:none" runat="server" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<asp:ImageButton ID="ibtInsert" runat="server" AlternateText="新增" />
<asp:ImageButton ID="ibtModify" runat="server" AlternateText="修改" />
<asp:ImageButton ID="ibtSave" runat="server" AlternateText="保存" />
<asp:ImageButton ID="ibtDelete" runat="server" AlternateText="删除" />
<div id="Div2" runat="server"></div>
<asp:HyperLink ID="hplQuestionnaireManage" runat="server" Text="题目管理" />
<asp:Label ID="lblProject" runat="server" />
项目 <asp:DropDownList ID="ddlProject" runat="server" />
创建开始日期 <asp:TextBox ID="txtCreateDateStart" runat="server" />
创建结束日期 <asp:TextBox ID="txtCreateDateEnd" runat="server" />
<asp:Panel ID="pnlQustion" runat="server" />
<asp:TextBox ID="txtnQuestionSheetID" style="display:none" runat="server" />
<asp:TextBox ID="txtSaveStatus" style="display:none" runat="server" />
<asp:Label ID="lblQuestionText" runat="server" />
试卷主题 <asp:TextBox ID="txtSheetSubject" runat="server" />
<asp:RequiredFieldValidator ID="rfvQuextionText" runat="server" ControlToValidate="txtSheetSubject" ErrorMessage="试卷主题不能为空！" />
<asp:Label ID="lblDateCreate" runat="server" />
创建日期 <asp:TextBox ID="txtDateCreate" runat="server" />
<asp:RangeValidator ID="rgvCreateDate" runat="server" ControlToValidate="txtDateCreate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="创建日期不是有效的日期！" />
<asp:Label ID="lblDefaultUsing" runat="server" />
默认使用 <asp:CheckBox ID="chkDefaultUsing" runat="server" />
<asp:Label ID="lblDescription" runat="server" />
描述 <asp:TextBox ID="txtDescription" runat="server" />
<asp:Panel ID="pnlAnswerOption" runat="server" />
<asp:DataGrid ID="dgdQuestion" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nQuestionID" /><asp:BoundColumn DataField="sQuestionText" /><asp:BoundColumn DataField="nQuestionType" /><asp:TemplateColumn><ItemTemplate><asp:LinkButton runat="server" CommandName="Delete" Text="删除" CausesValidation="false" /></ItemTemplate></asp:TemplateColumn></Columns></asp:DataGrid>
<asp:LinkButton ID="lbtInsert" runat="server" Text="添加题目" />
<div id="Div1" runat="server"></div>
<asp:Panel ID="pnlQuestionSelect" runat="server" />
<asp:DataGrid ID="dgdQuestionSelect" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nQuestionID" /><asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkData" runat="server" /></ItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="sQuestionText" /><asp:BoundColumn DataField="dtCreateDate" /></Columns></asp:DataGrid>
<asp:ImageButton ID="ibtQuerySubmit" runat="server" AlternateText="确定" />
<div id="Div3" runat="server"></div>
全选 <asp:CheckBox ID="chkSelectAll" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="取消" />
<asp:ImageButton ID="ibtCancelSearch" runat="server" AlternateText="关闭" />
问题 <asp:RadioButtonList ID="rblQuestion" runat="server" AutoPostBack="true"><asp:ListItem Value="0">题目维护</asp:ListItem><asp:ListItem Selected="True" Value="1">问卷生成</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="labQuestionKind" runat="server" />
问题类别 <asp:DropDownList ID="ddlQuestionKind" runat="server" />
<asp:Label ID="labQuestionType" runat="server" />
问题类型 <asp:DropDownList ID="ddlQuestionType" runat="server"><asp:ListItem Value="1">单选</asp:ListItem><asp:ListItem Value="2">多选</asp:ListItem></asp:DropDownList>
<asp:Label ID="Label1" runat="server" />
<asp:Label ID="Label2" runat="server" />
<asp:Label ID="Label3" runat="server" />
<asp:ImageButton ID="ibtSearchQuestion" runat="server" AlternateText="查询题目" />
开始日期 <asp:TextBox ID="txtStartDatetime" runat="server" />
结束日期 <asp:TextBox ID="txtEndDatetime" runat="server" />
<asp:DataGrid ID="dgdQuestionSheet" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nQuestionSheetID" /><asp:BoundColumn DataField="sSheetSubject" /><asp:BoundColumn DataField="dtDateCreated" /><asp:BoundColumn DataField="sDescription" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
</form>
</body>
</html>
