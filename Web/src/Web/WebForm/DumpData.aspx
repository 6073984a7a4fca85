<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.WebForm.DumpData" %>
<html>
<head><title></title>
<script type="text/javascript">
// Before importing: a file chosen, and an .xml one (the page's own messages).
function checkIsNull() {
    var file = document.getElementsByName('dataFile')[0].value;
    if (file == '') { alert('请选择要导入的数据文件。'); return false; }
    if (!/\.xml$/.test(file)) { alert('请选择xml文件进行数据导入。'); return false; }
    return true;
}
</script>
</head>
<body>
<form runat="server" enctype="multipart/form-data">
<asp:Literal ID="LScript" runat="server" />
<asp:Label ID="lblErr" runat="server" />
数据文件 <input type="file" name="dataFile" />
<asp:Button ID="btnDump" runat="server" Text="导入" />
</form>
</body>
</html>
