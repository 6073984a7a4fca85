<%@ Page Language="C#" AutoEventWireup="true" Inherits="register" %>
<html>
<head><title></title>
<script type="text/javascript">
// The cities of the chosen province (Ajax_GetCity.aspx answers "&name&name..."); a city's value is its number, the province's times 100 plus its place.
function GetCity(v) {
    var p = document.getElementById('ddlProvince').value, c = document.getElementById('ddlCity');
    var x = new XMLHttpRequest();
    x.open('POST', 'Ajax_GetCity.aspx', false);
    x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
    x.send('pro=' + p);
    c.options.length = 0;
    var names = x.responseText.split('&');
    for (var i = 1; i < names.length; i++) c.options.add(new Option(names[i], p * 100 + i));
}
// An address another member has is refused before the form goes (Ajax_MemberOp.aspx op=1 answers 1 for it).
function checkEmail() {
    var x = new XMLHttpRequest();
    x.open('GET', 'Ajax_MemberOp.aspx?op=1&email=' + encodeURIComponent(document.getElementById('email').value.trim()), false);
    x.send();
    if (x.responseText == '1') { alert('邮箱已存在!'); return false; }
    return true;
}
</script>
</head>
<body>
<form id="frmReg" runat="server" onsubmit="return checkEmail();">
<p>用户名 <input type="text" id="username" runat="server" /></p>
<p>昵称 <input type="text" id="usernick" runat="server" /></p>
<p>密码 <input type="password" name="password_cnf" /></p>
<p>性别 <input type="radio" id="radiobutton1" name="sex" runat="server" />女 <input type="radio" id="radiobutton0" name="sex" runat="server" />男</p>
<p>生日 <select id="year" runat="server"><option>1970</option><option>1971</option><option>1972</option><option>1973</option><option>1974</option><option>1975</option><option>1976</option><option>1977</option><option>1978</option><option>1979</option><option>1980</option><option>1981</option><option>1982</option><option>1983</option><option>1984</option><option>1985</option><option>1986</option><option>1987</option><option>1988</option><option>1989</option><option>1990</option><option>1991</option><option>1992</option><option>1993</option><option>1994</option><option>1995</option><option>1996</option><option>1997</option><option>1998</option><option>1999</option><option>2000</option></select>月 <select id="month" runat="server"><option>01</option><option>02</option><option>03</option><option>04</option><option>05</option><option>06</option><option>07</option><option>08</option><option>09</option><option>10</option><option>11</option><option>12</option></select>日 <select id="day" runat="server"><option>01</option><option>02</option><option>03</option><option>04</option><option>05</option><option>06</option><option>07</option><option>08</option><option>09</option><option>10</option><option>11</option><option>12</option><option>13</option><option>14</option><option>15</option><option>16</option><option>17</option><option>18</option><option>19</option><option>20</option><option>21</option><option>22</option><option>23</option><option>24</option><option>25</option><option>26</option><option>27</option><option>28</option><option>29</option><option>30</option><option>31</option></select></p>
<p>地区 <asp:DropDownList ID="ddlProvince" runat="server" /> 城市 <select id="ddlCity" name="ddlCity"></select></p>
<p>Email <input type="text" id="email" runat="server" /></p>
<p>验证码 <input type="text" id="txtchecknum" runat="server" /><asp:Image ID="Image1" runat="server" /></p>
<input type="submit" value="注册" />
</form>
</body>
</html>
