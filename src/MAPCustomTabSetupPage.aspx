<%@ Page Language="C#" %>
<html><head><title>MAP Custom Tab Setup</title></head><body></body></html>
