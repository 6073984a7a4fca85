<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.ClassBase.SearchData" %>
<%@ Register TagPrefix="yyc" Namespace="YYControls" Assembly="Stubs.WebControls" %>
<html>
<head><title></title>
<script type="text/javascript">
// The grid's rows carry their index as id: a click marks the row, a double click hands its cells (the text of each,
// joined by ",") back as the dialog's returnValue and closes it, or hides the frame that holds it.
function ClickRowCss(i) {
    var rows = document.getElementById('ItemGridView').rows;
    for (var r = 0; r < rows.length; r++) rows[r].style.backgroundColor = rows[r].id == String(i) ? '#C0DCF0' : '';
}
function GridView_ondblClick(i) {
    ClickRowCss(i);
    var cells = document.getElementById(String(i)).cells, values = [];
    for (var c = 0; c < cells.length; c++) values.push(cells[c].textContent.trim());
    window.returnValue = values.join(',');
    if (window.frameElement) window.frameElement.style.display = 'none'; else window.close();
}
</script>
</head>
<body>
<form id="form1" runat="server">
<asp:Label ID="TestRuslt" runat="server" />
<yyc:SmartGridView ID="ItemGridView" runat="server" DataSourceID="objSrcGridView" AutoGenerateColumns="false" AllowSorting="true" AllowPaging="true" OnPageIndexChanging="ItemGridView_PageIndexChanging" OnSorted="ItemGridView_Sorted" OnSorting="ItemGridView_Sorting" OnRowDataBound="ItemGridView_RowDataBound" />
<asp:ObjectDataSource ID="objSrcGridView" runat="server" TypeName="BLL.DBSelect" />
</form>
</body>
</html>
