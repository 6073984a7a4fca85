// AddTopNews and AddOther: ImageButton1 opens the picture upload named by its data-dialog (updown.aspx, updown1.aspx);
// the picture's address it hands back as it closes (window.returnValue) goes into the content TextBox2 as an <img>.
function btnOpen_Click() {
    var w = window.open(document.getElementById('ImageButton1').getAttribute('data-dialog'), 'updown', 'width=500,height=400');
    var url = null;
    var timer = setInterval(function () {
        try { if (w.returnValue !== undefined) url = w.returnValue; } catch (e) { }
        if (!w.closed) return;
        clearInterval(timer);
        if (url) document.getElementById('TextBox2').value += '<img src="' + url + '">';
    }, 20);
    return false;
}
