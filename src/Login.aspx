<%-- Stand-in for the product's sign-in, which is not part of this code: an employee code in,
     Session["UserId"], ["EmpCode"] and ["LevelId"] set from that employee's row. --%>
<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Login.aspx.cs" Inherits="Login" %>
<!DOCTYPE html>
<html>
<head><title>Sign in</title></head>
<body>
    <form method="post" action="Login.aspx?ReturnUrl=<%= HttpUtility.UrlEncode(ReturnUrl) %>">
        Employee code: <input type="text" name="code" autofocus="autofocus" />
        <input type="submit" value="Sign in" />
        <span style="color:red"><%= HttpUtility.HtmlEncode(Message) %></span>
    </form>
</body>
</html>
