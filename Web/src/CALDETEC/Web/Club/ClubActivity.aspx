<%@ Page Language="C#" AutoEventWireup="false" ClassName="ClubActivity_aspx" Inherits="CALDETEC.Web.Club.ClubActivity" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Image ID="Image5" runat="server" />
<asp:Image ID="Image1" runat="server" />
<asp:Image ID="Image2" runat="server" />
<asp:TextBox ID="txtMemberActivityID" style="display:none" runat="server" />
<asp:Label ID="lblMemberActivityName" runat="server" />
活动名称 <asp:TextBox ID="txtMemberActivityName" runat="server" />
<asp:Label ID="lblTopicDescription" runat="server" />
活动主题 <asp:TextBox ID="txtTopicDescription" runat="server" />
<asp:Label ID="lblClubEventTypeID" runat="server" />
<asp:Label ID="lblActivityStatus" runat="server" />
<asp:Label ID="lblCustomerRange" runat="server" />
客户范围 <asp:TextBox ID="txtCustomerRange" runat="server" />
<asp:Label ID="lblActivityCost" runat="server" />
活动费用 <asp:TextBox ID="txtActivityCost" runat="server" />
<asp:Label ID="lblMasterTransact" runat="server" />
主办人 <asp:TextBox ID="txtMasterTransact" runat="server" />
<asp:Label ID="lblAssistTransact" runat="server" />
协办人 <asp:TextBox ID="txtAssistTransact" runat="server" />
<asp:Label ID="lblActivityAddress" runat="server" />
活动地点 <asp:TextBox ID="txtActivityAddress" runat="server" />
<asp:Label ID="lblPlanEndDate" runat="server" />
计划结束日期 <asp:TextBox ID="txtPlanEndDate" runat="server" />
<asp:Label ID="lblBeginDate" runat="server" />
开始日期 <asp:TextBox ID="txtBeginDate" runat="server" />
<asp:Label ID="lblEndDate" runat="server" />
<asp:DataGrid ID="dgdAct" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nMemberActivityID" /><asp:BoundColumn DataField="sMemberActivityName" /><asp:BoundColumn DataField="dtBeginDate" /><asp:BoundColumn DataField="dtEndDate" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
结束日期 <asp:TextBox ID="txtEndDate" runat="server" />
活动类型 <asp:DropDownList ID="ddlClubEventTypeID" runat="server" />
活动状态 <asp:DropDownList ID="ddlActivityStatus" runat="server"><asp:ListItem Value="0">计划</asp:ListItem><asp:ListItem Value="3">实施</asp:ListItem></asp:DropDownList>
<asp:TextBox ID="txtAMID" style="display:none" runat="server" />
<asp:TextBox ID="txtMasterCustomerID" style="display:none" runat="server" />
<asp:TextBox ID="Textbox1" style="display:none" runat="server" />
<asp:Label ID="lblAttend" runat="server" />
<asp:Label ID="lblContact" runat="server" />
<asp:Label ID="lblAddPo" runat="server" />
<asp:Panel ID="pnlActData" runat="server" />
<asp:Panel ID="pnlMemo" runat="server" />
<asp:Panel ID="pnlActMember" runat="server" />
<asp:DataGrid ID="Datagrid1" runat="server" />
<asp:ImageButton ID="ibtPageMemo" runat="server" AlternateText="备注" />
<asp:ImageButton ID="ibtPageMember" runat="server" AlternateText="参与会员" />
<asp:ImageButton ID="ibtPageActData" runat="server" AlternateText="活动资料" />
<asp:ImageButton ID="ibtSelMember" runat="server" AlternateText="选择会员" />
<asp:TextBox ID="txtMemberStr" style="display:none" runat="server" />
<asp:DataGrid ID="dgdActMember" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nMasterCustomerID" /><asp:BoundColumn DataField="sName" /><asp:BoundColumn DataField="sTelephone" /><asp:BoundColumn DataField="sClubNo" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
是否参加 <asp:RadioButtonList ID="rbgAttend" runat="server"><asp:ListItem Value="0">未参加</asp:ListItem><asp:ListItem Value="1">参加</asp:ListItem></asp:RadioButtonList>
<asp:ImageButton ID="ibtComfirmAttend" runat="server" AlternateText="确认参与" />
积分 <asp:TextBox ID="txtAddPoint" runat="server" />
<asp:ImageButton ID="ibtSelCust" runat="server" AlternateText="选择客户" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="取消" />
已选客户 <asp:ListBox ID="lstCust" runat="server" />
<asp:ImageButton ID="ibtDelMember" runat="server" AlternateText="删除会员" />
备注 <asp:TextBox ID="txtRemark" runat="server" />
<asp:ImageButton ID="ibtSaveRemark" runat="server" AlternateText="保存备注" />
<asp:ImageButton ID="ibtCancelRemark" runat="server" AlternateText="取消修改" />
<asp:TextBox ID="TextBox2" style="display:none" runat="server" />
是否联系 <asp:RadioButtonList ID="rbgContact" runat="server"><asp:ListItem Value="0">未联系</asp:ListItem><asp:ListItem Value="1">已联系</asp:ListItem></asp:RadioButtonList>
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:RegularExpressionValidator ID="rngClubPoint" runat="server" ControlToValidate="txtAddPoint" ValidationExpression="\d+" ErrorMessage="积分必须是整数！" />
<asp:RequiredFieldValidator ID="rfvName" runat="server" ControlToValidate="txtMemberActivityName" ErrorMessage="活动名称不能为空！" />
<asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="txtPlanEndDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="计划结束日期不是有效的日期！" />
<asp:RangeValidator ID="RangeValidator2" runat="server" ControlToValidate="txtBeginDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="开始日期不是有效的日期！" />
<asp:RangeValidator ID="RangeValidator3" runat="server" ControlToValidate="txtEndDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="结束日期不是有效的日期！" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtActivityCost" ValidationExpression="\d+(\.\d+)?" ErrorMessage="活动费用必须是数字！" />
状态 <asp:RadioButtonList ID="rbgStatus" runat="server" AutoPostBack="true"><asp:ListItem Value="0" Selected="True">计划</asp:ListItem><asp:ListItem Value="1">实施</asp:ListItem></asp:RadioButtonList>
<uc1:UCButtonList ID="MyUCButtonList" runat="server" />
</form>
</body>
</html>
