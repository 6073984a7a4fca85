// The account typed fills its hospitals, the hospital its departments (AjaxPro: "id,name|id,name"; the departments then "#" and the worker's own).
var f = document.getElementById("logon").elements;
function fill(list, text) { list.options.length = 0; if (text) text.split("|").forEach(function (item) { var p = item.split(","); list.add(new Option(p[1], p[0])); }); }
function loadDept() {
    Web.zksignin.GetUserAsDept(f["ID"].value, f["drpHospitalID"].value, function (r) {
        var parts = (r.value || "").split("#"), list = f["ddl_Dept"];
        fill(list, parts[0]);
        for (var i = 0; i < list.options.length; i++) if (list.options[i].value == (parts[1] || "").split(",")[0]) list.selectedIndex = i;
    });
}
f["ID"].onchange = function () { Web.zksignin.GetUserAsHospital(f["ID"].value, function (r) { fill(f["drpHospitalID"], r.value); loadDept(); }); };
f["drpHospitalID"].onchange = loadDept;
