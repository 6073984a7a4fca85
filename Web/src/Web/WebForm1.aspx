<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.WebForm1" %>
<html>
<head><title></title>
<script type="text/javascript">
// The input checks the page's code joins to its boxes: max is the most characters a box takes (a Chinese one counts two).
function fnLength(s) { return s.replace(/[^\x00-\xff]/g, 'xx').length; }
function fnPress(box, max, e, allowed) {
    var c = String.fromCharCode(e.charCode || e.keyCode);
    if (e.ctrlKey || e.altKey || c < ' ') return true;
    var kept = box.value.substring(0, box.selectionStart) + box.value.substring(box.selectionEnd);
    return allowed(c, kept) && fnLength(kept + c) <= max;
}
function fnEnglishPress(box, max, e) { return fnPress(box, max, e, function (c) { return /[A-Za-z ]/.test(c); }); }
function fnChinesePress(box, max, e) { return fnPress(box, max, e, function () { return true; }); }
function fnNumberPress(box, max, e) { return fnPress(box, max, e, function (c, kept) { return /[0-9]/.test(c) || (c == '.' && kept.indexOf('.') < 0); }); }
function fnNumberBlur(box, max) {
    if (box.value != '' && !/^[0-9]+(\.[0-9]+)?$/.test(box.value) || box.value.length > max) { alert('请输入数字!'); return false; }
    return true;
}
// An amount is shown with thousands separators and two decimals, and edited without them.
function fnMoneyFocus(box) { box.value = box.value.replace(/,/g, ''); return true; }
function fnMoneyBlur(box, max) {
    var v = box.value.replace(/,/g, '');
    if (v == '') return true;
    if (!fnNumberBlur({ value: v }, max)) return false;
    var parts = Number(v).toFixed(2).split('.');
    box.value = parts[0].replace(/\B(?=(\d{3})+$)/g, ',') + '.' + parts[1];
    return true;
}
// Before the form goes: every box filled, and the number boxes' own checks passed.
function checkInput(form) {
    var boxes = form.querySelectorAll('input[type=text]');
    for (var i = 0; i < boxes.length; i++) {
        if (boxes[i].value.replace(/\s/g, '') == '') { alert('请输入完整的信息!'); boxes[i].focus(); return false; }
        if (boxes[i].onblur && boxes[i].onblur() === false) { boxes[i].focus(); return false; }
    }
    return true;
}
</script>
</head>
<body>
<form id="Form1" runat="server">
英文 <asp:TextBox ID="txtyw" runat="server" />
中文 <asp:TextBox ID="txtzw" runat="server" />
数字 <asp:TextBox ID="txtsz" runat="server" />
金额 <asp:TextBox ID="txtje" runat="server" />
数量 <asp:TextBox ID="txtsl" runat="server" />
<asp:Button ID="btnsubmint" runat="server" Text="提交" />
</form>
</body>
</html>
