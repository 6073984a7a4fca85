<%@ Page Language="C#" AutoEventWireup="false" ClassName="DocumentSet_aspx" Inherits="CALDETEC.Web.PrintTemplate.DocumentSet" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Panel ID="pnlTemplate" runat="server" />
<asp:ValidationSummary ID="ValidationSummary5" runat="server" />
<asp:TextBox ID="fixedtxtProperty" style="display:none" runat="server" />
<asp:Label ID="Label14" runat="server" />
<asp:DataGrid ID="dgField" runat="server" AutoGenerateColumns="false"><Columns><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="sTableFieldName" /><asp:BoundColumn DataField="sObjectName" /><asp:BoundColumn DataField="nShowType" /><asp:BoundColumn DataField="nLeftSite" /><asp:BoundColumn DataField="nTopSite" /><asp:BoundColumn DataField="nShowWidth" /><asp:BoundColumn DataField="nShowHeight" /><asp:BoundColumn DataField="nDocumentStructureID" /><asp:BoundColumn DataField="sDefaultValue" /></Columns></asp:DataGrid>
<asp:Label ID="Label8" runat="server" />
<asp:Label ID="Label5" runat="server" />
默认值 <asp:TextBox ID="txtDefault" runat="server" />
表格字段 <asp:CheckBox ID="fixedchkTableField" runat="server" />
文本框 <asp:CheckBox ID="chkTextBox" runat="server" />
<asp:ImageButton ID="ibtControlInsert" runat="server" AlternateText="新增字段" />
<asp:ImageButton ID="ibtControlUpdate" runat="server" AlternateText="修改字段" />
<asp:ImageButton ID="ibtControlDelete" runat="server" AlternateText="删除字段" />
<asp:ImageButton ID="ibtControlSave" runat="server" AlternateText="保存字段" />
<asp:ImageButton ID="ibtControlCancel" runat="server" AlternateText="取消字段" />
<asp:DataGrid ID="dgFieldList" runat="server" AutoGenerateColumns="false"><Columns><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="sFieldName" /><asp:BoundColumn DataField="sFieldNameCHN" /></Columns></asp:DataGrid>
<asp:TextBox ID="fixedDocType" style="display:none" runat="server" />
<asp:TextBox ID="fixedtxtPage" style="display:none" runat="server" Text="1" />
<asp:TextBox ID="txtEditStatus" style="display:none" runat="server" />
<asp:TextBox ID="txtControlEditStatus" style="display:none" runat="server" />
<asp:TextBox ID="txtCurrentObject" style="display:none" runat="server" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="取消" />
<asp:ImageButton ID="ibtSave" runat="server" AlternateText="保存页" />
<asp:ImageButton ID="ibtDelete" runat="server" AlternateText="删除页" />
<asp:ImageButton ID="ibtUpdate" runat="server" AlternateText="修改页" />
<asp:ImageButton ID="ibtInsert" runat="server" AlternateText="新增页" />
上边距 <asp:TextBox ID="txtTopMargin" runat="server" />
<asp:Label ID="Label9" runat="server" />
左边距 <asp:TextBox ID="txtLeftMargin" runat="server" />
<asp:Label ID="Label10" runat="server" />
页数 <asp:TextBox ID="txtPageNum" runat="server" />
<asp:Label ID="Label12" runat="server" />
<asp:Label ID="Label13" runat="server" />
<asp:DataGrid ID="dgPage" runat="server" AutoGenerateColumns="false"><Columns><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="nDocumentPageNum" /><asp:BoundColumn DataField="sBackImage" /><asp:BoundColumn DataField="nLeftMargin" /><asp:BoundColumn DataField="nTopMargin" /><asp:BoundColumn DataField="nID" /></Columns></asp:DataGrid>
<asp:LinkButton ID="lbtUpLoad" runat="server" />
<asp:Label ID="Label6" runat="server" />
<asp:ImageButton ID="ibtUpPic" runat="server" AlternateText="上传" />
<asp:ImageButton ID="ibtCnlPic" runat="server" AlternateText="取消上传" />
<asp:Panel ID="pnlSelPic" runat="server" />
文件路径 <asp:TextBox ID="txtFilePath" runat="server" />
字段 <asp:TextBox ID="txtField" runat="server" />
文字字段 <asp:TextBox ID="txtWordField" runat="server" />
<asp:TextBox ID="txtLocation" style="display:none" runat="server" />
</form>
</body>
</html>
