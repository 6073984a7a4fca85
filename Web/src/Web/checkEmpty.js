// The shop's forms (Login, Register, Customer/update_pwd, Admin/AddTopNews): a box left empty stops the click.
function checkEmpty(box) { if (box.value.replace(/\s/g, '') == '') { alert('请输入'); box.focus(); return false; } return true; }
