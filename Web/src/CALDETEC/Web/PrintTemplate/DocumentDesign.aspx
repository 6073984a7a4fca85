<%@ Page Language="C#" AutoEventWireup="false" ClassName="DocumentDesign_aspx" Inherits="CALDETEC.Web.PrintTemplate.DocumentDesign" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Button ID="btnSelectPic" runat="server" Text="选择图片" />
<asp:ImageButton ID="btnSaveLocation" runat="server" AlternateText="保存位置" />
<asp:ImageButton ID="btnChoose" runat="server" AlternateText="确定" />
<asp:DataGrid ID="dgFieldList" runat="server" AutoGenerateColumns="false"><Columns><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="sFieldName" /><asp:BoundColumn DataField="sFieldNameCHN" /><asp:BoundColumn DataField="sType" /></Columns></asp:DataGrid>
<asp:DataGrid ID="dgField" runat="server" AutoGenerateColumns="false"><Columns><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="sObjectName" /><asp:BoundColumn DataField="sTableFieldName" /><asp:BoundColumn DataField="nShowType" /><asp:BoundColumn DataField="nShowWidth" /><asp:BoundColumn DataField="nShowHeight" /><asp:BoundColumn DataField="nLeftSite" /><asp:BoundColumn DataField="nTopSite" /><asp:BoundColumn DataField="nDocumentStructureID" /><asp:BoundColumn DataField="sDefaultValue" /></Columns></asp:DataGrid>
<asp:DataGrid ID="dgPage" runat="server" AutoGenerateColumns="false"><Columns><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="nDocumentPageNum" /><asp:BoundColumn DataField="sBackImage" /><asp:BoundColumn DataField="nLeftMargin" /><asp:BoundColumn DataField="nTopMargin" /><asp:BoundColumn DataField="nID" /></Columns></asp:DataGrid>
表格字段 <asp:CheckBox ID="fixedchkTableField" runat="server" />
<asp:TextBox ID="fixedDocType" style="display:none" runat="server" />
<asp:Image ID="fixedimgBack" runat="server" />
<asp:Panel ID="pnlTemplate" runat="server" />
<asp:TextBox ID="fixedtxtHeight" style="display:none" runat="server" />
<asp:TextBox ID="fixedtxtLeft" style="display:none" runat="server" />
<asp:TextBox ID="fixedtxtPage" style="display:none" runat="server" Text="1" />
<asp:TextBox ID="fixedtxtProperty" style="display:none" runat="server" />
<asp:TextBox ID="fixedtxtTop" style="display:none" runat="server" />
<asp:TextBox ID="fixedtxtWidth" style="display:none" runat="server" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="取消" />
<asp:ImageButton ID="ibtControlDelete" runat="server" AlternateText="删除字段" />
<asp:ImageButton ID="ibtControlCancel" runat="server" AlternateText="取消字段" />
<asp:ImageButton ID="ibtControlInsert" runat="server" AlternateText="新增字段" />
<asp:ImageButton ID="ibtControlSave" runat="server" AlternateText="保存字段" />
<asp:ImageButton ID="ibtControlUpdate" runat="server" AlternateText="修改字段" />
<asp:ImageButton ID="ibtDelete" runat="server" AlternateText="删除页" />
<asp:ImageButton ID="ibtInsert" runat="server" AlternateText="新增页" />
<asp:ImageButton ID="ibtSave" runat="server" AlternateText="保存页" />
<asp:ImageButton ID="ibtUpdate" runat="server" AlternateText="修改页" />
<asp:Image ID="ImagePreview" runat="server" />
<asp:ImageButton ID="ImageButton3" runat="server" AlternateText="关闭" />
<asp:Label ID="Label10" runat="server" />
<asp:Label ID="Label11" runat="server" />
<asp:Label ID="Label12" runat="server" />
<asp:Label ID="Label13" runat="server" />
<asp:Label ID="Label14" runat="server" />
<asp:Label ID="Label7" runat="server" />
<asp:Label ID="Label8" runat="server" />
<asp:Label ID="Label9" runat="server" />
<asp:Label ID="Label6" runat="server" />
<asp:Label ID="Label5" runat="server" />
<asp:Label ID="Label4" runat="server" />
<asp:Label ID="Label3" runat="server" />
<asp:Label ID="Label2" runat="server" />
<asp:Label ID="Label1" runat="server" />
文件 <asp:ListBox ID="lbFiles" runat="server" AutoPostBack="true" />
<asp:Panel ID="pnlfile" runat="server" />
<asp:RangeValidator ID="RangeValidator3" runat="server" Visible="false" />
<asp:RangeValidator ID="RangeValidator1" runat="server" Visible="false" />
<asp:RangeValidator ID="RangeValidator2" runat="server" Visible="false" />
<asp:RangeValidator ID="RangeValidator4" runat="server" Visible="false" />
<asp:RangeValidator ID="RangeValidator5" runat="server" Visible="false" />
<asp:RangeValidator ID="RangeValidator6" runat="server" Visible="false" />
<asp:RangeValidator ID="RangeValidator7" runat="server" Visible="false" />
<asp:TextBox ID="txtControlEditStatus" style="display:none" runat="server" />
左边距 <asp:TextBox ID="txtLeftMargin" runat="server" />
背景 <asp:TextBox ID="txtBack" runat="server" />
<asp:TextBox ID="txtCurrentObject" style="display:none" runat="server" />
默认值 <asp:TextBox ID="txtDefault" runat="server" />
<asp:TextBox ID="txtEditStatus" style="display:none" runat="server" />
页数 <asp:TextBox ID="txtPageNum" runat="server" />
上边距 <asp:TextBox ID="txtTopMargin" runat="server" />
文本框 <asp:CheckBox ID="chkTextBox" runat="server" />
<asp:ValidationSummary ID="ValidationSummary5" runat="server" />
</form>
</body>
</html>
